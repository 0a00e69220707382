/*
 * Keeps the mail inbox in step with the server. SettingMenu starts a full sync coroutine, and each
 * server reply (sync, take or delete) arrives in a delegate. The delegate fills in missing text on
 * each returned post, rebuilds mlst_Post and the reusable scroller from that list, and updates the
 * count label and notify icon. GetMailBtn decides for each post whether to take its attachment or
 * delete it. Taking a post also adds each reward item to the inventory and opens one of two reward
 * displays, chosen by the post's form number.
 */
using UnityEngine;
using System.Collections.Generic;
using PostSystem;

public class MailMenu : UIMenu
{
    /// <summary>
    /// Holds the same posts as mlst_Post, added in the same order; every delegate clears both
    /// together or adds to both together.
    /// </summary>
    public ReuseableScroller m_ReuseableScroller;
    public MailTabBtn[] tabBtn;

    /// <summary>
    /// Shows a translated label, the current post count and the fixed inbox maximum.
    /// </summary>
    public LocalizedText mailCount;

    private int mi_Count = 10;
    private MailType_E mailType;

    /// <summary>
    /// Local copy of the inbox as the server last reported it, after text defaults are applied.
    /// </summary>
    public List<Post> mlst_Post = new List<Post>();

    public void HideMenu()
    {
        UIManager.s_Instance.HideMenu(MENUNAME_E.MailMenu);
    }

    /// <summary>
    /// The count label is reset to zero before the sync. With no connection, no request is sent and
    /// the list and scroller are left as they were.
    /// </summary>
    public void SettingMenu()
    {
        mailCount.text = string.Format("{0} {1}/{2}",Translation.GetStr(4194),0,Const.c_iMaxMailInven);

        if (NetworkMgr.IsConnected())
        {
            // Both are cleared here because getPostListOPRDelegate only appends; without this,
            // opening the menu a second time would list every post twice.
            mlst_Post.Clear();
            m_ReuseableScroller.Clear();
            // AllSync asks for the whole inbox, and the reply goes to getPostListOPRDelegate.
            StartCoroutine(PostMgr.s_Instance.postSyncOPR(eSyncReqType.AllSync, getPostListOPRDelegate));
        }
    }

    public void MailInitSetting(MailType_E mi)
    {
           
    }
    /// <summary>
    /// Handles the full-sync reply. A return code of zero means success; any other code goes to the
    /// shared error check. On success each post is normalized and appended, the count shows
    /// postList.Count, the notify icon is hidden when the inbox is empty, and the scroller focuses
    /// its first entry. The logs at the end report a negative updateCnt or deleteCnt as a sync
    /// failure.
    /// </summary>
    public void getPostListOPRDelegate(sbyte returnCode, List<Post> postList, int updateCnt, int deleteCnt)
    {
        if (returnCode == 0)
        {

            DBG.Log("[getPostListOPR] Success ");
            DBG.Log("[getPostListOPR] PostResult Total Count : " + postList.Count);
            for(int i = 0; i < postList.Count ; i++)
            {
                // A post with a positive formNo that is found in the form table takes its sender,
                // title and body from that form entry, replacing what the server sent. Any other
                // post keeps its own text. In both cases, null or empty text then falls back to
                // "GM" for the sender and "None" for the title and body.
                if (postList[i].formNo > 0)
                {
                    if (EpicTales.s_Instance.m_protoDataMgr.formListElementDic.ContainsKey(postList[i].formNo))
                    {
                        postList[i].sName = EpicTales.s_Instance.m_protoDataMgr.formListElementDic[postList[i].formNo].SenderName;
                        postList[i].title = EpicTales.s_Instance.m_protoDataMgr.formListElementDic[postList[i].formNo].Title;
                        // A positive formParam1 is put into the form body as argument {0}; for
                        // example, a body containing {0} with formParam1 = 5 shows 5 in that
                        // place. A zero or negative value leaves the body unformatted, so any {0}
                        // stays as literal text.
                        if (postList[i].formParam1 > 0)
                            postList[i].body = string.Format(EpicTales.s_Instance.m_protoDataMgr.formListElementDic[postList[i].formNo].Body, postList[i].formParam1);
                        else
                            postList[i].body = EpicTales.s_Instance.m_protoDataMgr.formListElementDic[postList[i].formNo].Body;

                        // The fallbacks run after the form copy, so an empty field in the form
                        // entry also ends up with the default.
                        if (string.IsNullOrEmpty(postList[i].sName))
                            postList[i].sName = "GM";
                        if (string.IsNullOrEmpty(postList[i].title))
                            postList[i].title = "None";
                        if (string.IsNullOrEmpty(postList[i].body))
                            postList[i].body = "None";
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(postList[i].sName))
                            postList[i].sName = "GM";
                        if (string.IsNullOrEmpty(postList[i].title))
                            postList[i].title = "None";
                        if (string.IsNullOrEmpty(postList[i].body))
                            postList[i].body = "None";
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(postList[i].sName))
                        postList[i].sName = "GM";
                    if (string.IsNullOrEmpty(postList[i].title))
                        postList[i].title = "None";
                    if (string.IsNullOrEmpty(postList[i].body))
                        postList[i].body = "None";
                }
                mlst_Post.Add(postList[i]);
                m_ReuseableScroller.Add(postList[i]);
            }
            // The count comes from postList.Count, the number of posts in this reply.
            mailCount.text = string.Format("{0} {1}/{2}",Translation.GetStr(4194),postList.Count,Const.c_iMaxMailInven);
            // The header mail notify icon is only ever switched off here, never on, and only when
            // that canvas exists.
            if (postList.Count == 0 && GoodsCanvas.s_Instance != null)
                GoodsCanvas.s_Instance.mg_MailNotifyIcon.SetActive(false);

            // A fresh load focuses index 0, while the take and delete replies call RefreshAll
            // instead.
            m_ReuseableScroller.FocusIndex(0);
        }
        else
        {
            EpicTales.s_Instance.PostErrorCheck(returnCode);
            DBG.Log("[getPostListOPR] response FAIL. returnCode : " + (PostErrorCode)returnCode);
        }

        // Runs on both success and failure; these branches only log.
        if (updateCnt < 0)
        {
            DBG.Log(string.Format("(SyncFail:{0})", (PostErrorCode)returnCode));
        }
        else
        {
            DBG.Log(string.Format("(UpdateCnt:{0} / {1})", updateCnt, postList.Count));
        }

        if (deleteCnt < 0)
        {
            DBG.Log(string.Format("(DeleteSyncFail:{0})", (PostErrorCode)returnCode));
        }
        else
        {
            DBG.Log(string.Format("(DeleteCnt:{0} / {1})", deleteCnt, postList.Count));
        }

        if (postList == null)
        {
            DBG.Log("[getPostListOPR] PostResult is NULL");
        }
        else
        {
            DBG.Log("[getPostListOPR] PostResult Total Count : " + postList.Count);

        }
    }

    /// <summary>
    /// A post with bTakeAttach set is deleted; otherwise its attachment is taken. The reply goes to
    /// deletePostOPRDelegate or to takePostOPRDelegate.
    /// </summary>
    public void GetMailBtn(Post nowPost)
    {
        if (nowPost.bTakeAttach == true)
            StartCoroutine(PostMgr.s_Instance.deletePostOPR(nowPost.postNo, deletePostOPRDelegate)); 
        else
            StartCoroutine(PostMgr.s_Instance.takePostOPR(nowPost.postNo, takePostOPRDelegate));
    }

    /// <summary>
    /// Handles the take reply. On success the inbox is rebuilt from postList with the same text
    /// normalization as a full sync, and the scroller refreshes in place. When postTaken is
    /// present, its rewards are processed and the detail popup is closed. On failure only the error
    /// check runs and the popup stays open.
    /// </summary>
    public void takePostOPRDelegate(sbyte returnCode, Post postTaken, List<Post> postList, List<SvrRewardItem> itemList)
    {
        if (returnCode == 0)
        {
            DBG.Log("[takePostOPR] Success! ");
            DBG.Log("[takePostListOPR] PostResult Total Count : " + postList.Count);
            // Cleared here because the inbox is rebuilt entirely from the list in this reply.
            mlst_Post.Clear();
            m_ReuseableScroller.Clear();

            for (int i = 0; i < postList.Count; i++)
            {
                if (postList[i].formNo > 0)
                {
                    if (EpicTales.s_Instance.m_protoDataMgr.formListElementDic.ContainsKey(postList[i].formNo))
                    {
                        postList[i].sName = EpicTales.s_Instance.m_protoDataMgr.formListElementDic[postList[i].formNo].SenderName;
                        postList[i].title = EpicTales.s_Instance.m_protoDataMgr.formListElementDic[postList[i].formNo].Title;
                        if (postList[i].formParam1 > 0)
                            postList[i].body = string.Format(EpicTales.s_Instance.m_protoDataMgr.formListElementDic[postList[i].formNo].Body, postList[i].formParam1);
                        else
                            postList[i].body = EpicTales.s_Instance.m_protoDataMgr.formListElementDic[postList[i].formNo].Body;

                        if (string.IsNullOrEmpty(postList[i].sName))
                            postList[i].sName = "GM";
                        if (string.IsNullOrEmpty(postList[i].title))
                            postList[i].title = "None";
                        if (string.IsNullOrEmpty(postList[i].body))
                            postList[i].body = "None";
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(postList[i].sName))
                            postList[i].sName = "GM";
                        if (string.IsNullOrEmpty(postList[i].title))
                            postList[i].title = "None";
                        if (string.IsNullOrEmpty(postList[i].body))
                            postList[i].body = "None";
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(postList[i].sName))
                        postList[i].sName = "GM";
                    if (string.IsNullOrEmpty(postList[i].title))
                        postList[i].title = "None";
                    if (string.IsNullOrEmpty(postList[i].body))
                        postList[i].body = "None";
                }
                mlst_Post.Add(postList[i]);
                m_ReuseableScroller.Add(postList[i]);
            }
            mailCount.text = string.Format("{0} {1}/{2}",Translation.GetStr(4194),postList.Count,Const.c_iMaxMailInven);
            if (postList.Count == 0 && GoodsCanvas.s_Instance != null)
                GoodsCanvas.s_Instance.mg_MailNotifyIcon.SetActive(false);

            m_ReuseableScroller.RefreshAll();

            // Posts with formNo from 25 to 28 inclusive skip hero handling and go to
            // MailSteelIslandReward. All other posts collect hero rewards into tempRewardList and
            // open the achievement reward popup. In every case, each item in itemList is added to
            // the inventory.
            if (postTaken != null)
            {
                List<ShopReward> tempRewardList = new List<ShopReward>();

                for (int i = 0; i < itemList.Count; i++)
                {
                    // The test sits inside the loop but depends only on postTaken, so for forms 25
                    // to 28 no ShopReward is built for any item.
                    if (postTaken.formNo < 25 || postTaken.formNo > 28)
                    {
                        ShopReward tempRewardData = new ShopReward();
                        tempRewardData.Vnum = itemList[i].Vnum;
                        tempRewardData.Cnt = itemList[i].Cnt;
                        // Only hero items get a ShopReward entry; other kinds are only added to
                        // the inventory below.
                        eItemKind type = TYPE_COMMON.FindType(tempRewardData.Vnum);

                        if (type == eItemKind.Hero)
                        {
                            // startGrade serves as the piece multiplier: a hero counted as owned
                            // converts to startGrade * 7 pieces, so startGrade 3 gives HeroPiece
                            // 21.
                            int tempHeroConvertPieceCount = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[tempRewardData.Vnum].startGrade;

                            // baseObjDic is read before this item is added to the inventory,
                            // though items earlier in itemList have already been added. A hero
                            // with grade at least startGrade, and grade or soul stones above zero,
                            // counts as owned. Otherwise it counts as owned only when the same
                            // Vnum already appears earlier in tempRewardList.
                            if (EpicTales.s_Instance.baseObjDic[tempRewardData.Vnum].m_iGrade > 0 || EpicTales.s_Instance.baseObjDic[tempRewardData.Vnum].m_iSoulStone > 0)
                            {
                                if (EpicTales.s_Instance.baseObjDic[tempRewardData.Vnum].m_iGrade < tempHeroConvertPieceCount)
                                {
                                    tempRewardData.bHaveHero = false;
                                    tempRewardData.HeroPiece = 0;

                                    for (int j = 0; j < tempRewardList.Count; j++)
                                    {
                                        if (tempRewardList[j].Vnum == tempRewardData.Vnum)
                                        {
                                            tempRewardData.bHaveHero = true;
                                            tempRewardData.HeroPiece = tempHeroConvertPieceCount * 7;
                                            // Worked case: startGrade 3 with 5 soul stones held
                                            // gives HeroPiece 21 and TotalHeroPiece 26.
                                            tempRewardData.TotalHeroPiece = EpicTales.s_Instance.baseObjDic[tempRewardData.Vnum].m_iSoulStone + tempRewardData.HeroPiece;
                                        }
                                    }
                                }
                                else
                                {
                                    tempRewardData.bHaveHero = true;
                                    tempRewardData.HeroPiece = tempHeroConvertPieceCount * 7;
                                    tempRewardData.TotalHeroPiece = EpicTales.s_Instance.baseObjDic[tempRewardData.Vnum].m_iSoulStone + tempRewardData.HeroPiece;
                                }
                            }
                            else
                            {
                                tempRewardData.bHaveHero = false;
                                tempRewardData.HeroPiece = 0;

                                for (int j = 0; j < tempRewardList.Count; j++)
                                {
                                    if (tempRewardList[j].Vnum == tempRewardData.Vnum)
                                    {
                                        tempRewardData.bHaveHero = true;
                                        tempRewardData.HeroPiece = tempHeroConvertPieceCount * 7;
                                        tempRewardData.TotalHeroPiece = EpicTales.s_Instance.baseObjDic[tempRewardData.Vnum].m_iSoulStone + tempRewardData.HeroPiece;
                                    }
                                }
                            }

                            tempRewardList.Add(tempRewardData);
                        }
                    }

                    // Runs for every item, whatever its kind or the form number, after that item's
                    // hero check.
                    EpicTales.s_Instance.AddRewardItemToInven(itemList[i], false);
                    DBG.Log("TakePost Vnum : " + itemList[i].Vnum);
                }

                // Notifications are recalculated once, after all items are added.
                EpicTales.s_Instance.m_InfoNotifyData.setNotify();

                UIManager.s_Instance.HidePopup(POPUPNAME_E.MailDetailPopup);

                if (postTaken.formNo < 25 || postTaken.formNo > 28)
                {
                    if (tempRewardList.Count > 0)
                    {
                        // MailRandomHero is called only when at least one hero was rewarded, and
                        // before the achievement popup opens.
                        UIManager.s_Instance.MailRandomHero(tempRewardList);
                    }

                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.AchievementRewardPopup);
                    UIManager.s_Instance.m_AchievementRewardPopup.SettingPopup(itemList, true);
                }
                else
                {
                    // The copy is a new List holding the same items, so adding or removing entries
                    // in one list does not change the other.
                    List<SvrRewardItem> tempList = new List<SvrRewardItem>(itemList);
                    UIManager.s_Instance.MailSteelIslandReward(tempList, itemList);
                }
            }
        }
        else
        {
            EpicTales.s_Instance.PostErrorCheck(returnCode);
            DBG.Log("[takePostOPR] response FAIL. returnCode : " + (PostErrorCode)returnCode);
        }

        // Logs the outcome whatever the return code.
        if (postTaken == null)
        {
            DBG.Log("[takePostOPR] Result is NULL");
        }
        else
        {
            DBG.Log("[takePostOPR] TakePost Success. takenPost Id : " + postTaken.postNo);
        }
    }

    /// <summary>
    /// Handles the delete reply like the take reply, rebuilding the inbox from postList and
    /// refreshing in place, but with no reward handling. The detail popup is closed at the end
    /// whatever the return code.
    /// </summary>
    public void deletePostOPRDelegate(sbyte returnCode, Post post, List<Post> postList)
    {
        if (returnCode == 0)
        {
            DBG.Log("[deletePostOPR] Success! ");
            DBG.Log("[deletePostListOPR] PostResult Total Count : " + postList.Count);
            mlst_Post.Clear();
            m_ReuseableScroller.Clear();

            for (int i = 0; i < postList.Count; i++)
            {
                if (postList[i].formNo > 0)
                {
                    if (EpicTales.s_Instance.m_protoDataMgr.formListElementDic.ContainsKey(postList[i].formNo))
                    {
                        postList[i].sName = EpicTales.s_Instance.m_protoDataMgr.formListElementDic[postList[i].formNo].SenderName;
                        postList[i].title = EpicTales.s_Instance.m_protoDataMgr.formListElementDic[postList[i].formNo].Title;
                        if (postList[i].formParam1 > 0)
                            postList[i].body = string.Format(EpicTales.s_Instance.m_protoDataMgr.formListElementDic[postList[i].formNo].Body, postList[i].formParam1);
                        else
                            postList[i].body = EpicTales.s_Instance.m_protoDataMgr.formListElementDic[postList[i].formNo].Body;

                        if (string.IsNullOrEmpty(postList[i].sName))
                            postList[i].sName = "GM";
                        if (string.IsNullOrEmpty(postList[i].title))
                            postList[i].title = "None";
                        if (string.IsNullOrEmpty(postList[i].body))
                            postList[i].body = "None";
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(postList[i].sName))
                            postList[i].sName = "GM";
                        if (string.IsNullOrEmpty(postList[i].title))
                            postList[i].title = "None";
                        if (string.IsNullOrEmpty(postList[i].body))
                            postList[i].body = "None";
                    }

                }
                else
                {
                    if (string.IsNullOrEmpty(postList[i].sName))
                        postList[i].sName = "GM";
                    if (string.IsNullOrEmpty(postList[i].title))
                        postList[i].title = "None";
                    if (string.IsNullOrEmpty(postList[i].body))
                        postList[i].body = "None";
                }
                mlst_Post.Add(postList[i]);
                m_ReuseableScroller.Add(postList[i]);
            }
            mailCount.text = string.Format("{0} {1}/{2}",Translation.GetStr(4194),postList.Count,Const.c_iMaxMailInven);
            if (postList.Count == 0 && GoodsCanvas.s_Instance != null)
                GoodsCanvas.s_Instance.mg_MailNotifyIcon.SetActive(false);

            m_ReuseableScroller.RefreshAll();
        }
        else
        {
            EpicTales.s_Instance.PostErrorCheck(returnCode);
            DBG.Log("[deletePostOPR] response FAIL. returnCode : " + (ErrorCode)returnCode);
        }

        if (post == null)
        {
            DBG.Log("[deletePostOPR] Result is NULL");
        }
        else
        {
            DBG.Log("[deletePostOPR] Success. delete Id : " + post.postNo);
        }
        UIManager.s_Instance.HidePopup(POPUPNAME_E.MailDetailPopup);

    }

}

/*
 * Recruitment tab with two lists: receiveScroll holds incoming friend requests and recommendScroll
 * holds suggestions or a search result. SettingMenu clears the request notice and, when connected,
 * empties both lists and starts FriendMgr coroutines. Their delegate callbacks refill the lists.
 * Row buttons call SendAccept, SendReject and SendRequest, and the matching callbacks rebuild or
 * prune a list from the server reply. InsertFriendName checks a typed name before CoSearchFriend
 * replaces the suggestions with one result. selectId links SendRequest to its callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class RecruitmentMenu : MonoBehaviour 
{
	/// <summary>
	/// ReSearch disables this button, and only a successful recommendation load enables it again.
	/// </summary>
	public ButtonSound      researchBtn;
	public ReuseableScroller receiveScroll;
    public ReuseableScroller recommendScroll;
    public InputField       inputField;

    /// <summary>
    /// Only the most recent SendRequest id is kept; requestFriendOPRDelegate uses it to find the
    /// row to drop.
    /// </summary>
    private long            selectId;

    void OnEnable()
    {
        // The search box is emptied every time the panel is shown.
        inputField.text = string.Empty;
    }

    /// <summary>
    /// Clears the incoming-request flag and hides the icon outright. CooperativeMenu's OffNoti
    /// instead leaves the icon following this flag.
    /// </summary>
    void OffNoti()
    {
        EpicTales.s_Instance.bReqFriend                                                 = false;
        MainMenuLowBtnManager.sInstance.mg_CooperativeNotifyIcon.SetActive(false);
    }

    public void SettingMenu()
    {
        OffNoti();

        if(NetworkMgr.IsConnected())
        {
            // Lists are cleared before the loads start because getReqFriendListOPRDelegate and
            // getRecommandListOPRDelegate only append rows.
            receiveScroll.Clear();
            StartCoroutine(FriendMgr.s_Instance.reqFriendSyncOPR(eSyncReqType.AllSync, getReqFriendListOPRDelegate));

            recommendScroll.Clear();
            StartCoroutine(FriendMgr.s_Instance.getRecommandListOPR(getRecommandListOPRDelegate));
        }
    }

    public void ReSearch()
    {
        if(NetworkMgr.IsConnected())
        {
            researchBtn.interactable = false;
            recommendScroll.Clear();
            StartCoroutine(FriendMgr.s_Instance.getRecommandListOPR(getRecommandListOPRDelegate));
        }
    }

    public void SendReject(long id)
    {
        if(NetworkMgr.IsConnected())
        {
            long rejectId = (long)id;
            StartCoroutine(FriendMgr.s_Instance.rejectFriendOPR(rejectId, rejectFriendOPRDelegate));
        }
    }

    public void SendAccept(long id)
    {
        if(NetworkMgr.IsConnected())
        {
            long acceptId = (long)id;
            StartCoroutine(FriendMgr.s_Instance.acceptFriendOPR(acceptId, acceptFriendOPRDelegate));
        }
    }
    
    public void SendRequest(long id)
    {
       if(NetworkMgr.IsConnected())
        {
            long requestId = (long)id;
            // Stored before the coroutine starts so the callback can match the reply to a row.
            selectId = id;
            StartCoroutine(FriendMgr.s_Instance.requestFriendOPR(requestId, requestFriendOPRDelegate));
        }
    }   

    public void SendTestRequest(long id)
    {
        if(NetworkMgr.IsConnected())
        {
            // Sends a test request using the player's own m_Id, then immediately clears and
            // re-syncs the received list without waiting for that request to finish.
            StartCoroutine(FriendMgr.s_Instance.requestFriendOPRTEST(id, EpicTales.s_Instance.m_Id));
            receiveScroll.Clear();
            StartCoroutine(FriendMgr.s_Instance.reqFriendSyncOPR(eSyncReqType.AllSync, getReqFriendListOPRDelegate));
        }
    }

    public void requestFriendOPRDelegate(sbyte returnCode)
    {
        // On success, and on return codes 1 or 12, the first suggestion whose fId equals selectId
        // is removed and the list redrawn. Other failures leave the list unchanged.
        if(EpicTales.s_Instance.FriendErrorCheck(returnCode) == true)
        {
            for(int i = 0; i < recommendScroll.Count; i++)
            {
                CooperativeRecruitmentCellInfo cellInfo = (CooperativeRecruitmentCellInfo)recommendScroll[i];
                if(cellInfo.reqFriend.fId == selectId)
                {
                    recommendScroll.RemoveAt(i);
                    break;
                }
            }
            recommendScroll.RefreshAll();
            DBG.Log("[requestFriendOPR] Success! ");
        }
        else
        {
            DBG.Log("[requestFriendOPR] response FAIL. returnCode : " + returnCode);
            if(returnCode == 1 || returnCode == 12)
            {
                for(int i = 0; i < recommendScroll.Count; i++)
                {
                    CooperativeRecruitmentCellInfo cellInfo = (CooperativeRecruitmentCellInfo)recommendScroll[i];
                    if(cellInfo.reqFriend.fId == selectId)
                    {
                        recommendScroll.RemoveAt(i);
                        break;
                    }
                }
                recommendScroll.RefreshAll();
            }
        }
    }

    public void acceptFriendOPRDelegate(sbyte returnCode, FriendSystem.MyFriend friend, List<FriendSystem.ReqFriend> reqFriendList, List<FriendSystem.MyFriend> myFriendList)
    {
        // On success the received list is rebuilt from the reqFriendList the server returns. The
        // accepted friend is only logged.
        if(EpicTales.s_Instance.FriendErrorCheck(returnCode) == true)
        {
            DBG.Log("[acceptFriendOPR] Success! ");
            receiveScroll.Clear();
            for(int i = 0; i < reqFriendList.Count; i++)
            {
                CooperativeRecruitmentCellInfo info = new CooperativeRecruitmentCellInfo();
                info.reqFriend = (FriendSystem.ReqFriend)reqFriendList[i];
                receiveScroll.Add(info);
            }
        }
        else
        {
            DBG.Log("[acceptFriendOPR] response FAIL. returnCode : " + returnCode);
        }

        if (friend == null)
        {
            DBG.Log("[acceptFriendOPR] Result is NULL");
        }
        else
        {                
            DBG.Log("[acceptFriendOPR] Success. accept Id : " + friend.fId);
        }
    }

    public void rejectFriendOPRDelegate(sbyte returnCode, FriendSystem.ReqFriend friend, List<FriendSystem.ReqFriend> reqFriendList)
    {
        // Same rebuild as acceptance, with each row marked as a received request so it shows
        // accept and delete.
        if(EpicTales.s_Instance.FriendErrorCheck(returnCode) == true)
        {
            DBG.Log("[rejectFriendOPR] Success! ");
            receiveScroll.Clear();
            for(int i = 0; i < reqFriendList.Count; i++)
            {
                CooperativeRecruitmentCellInfo info = new CooperativeRecruitmentCellInfo();
                info.reqFriend = (FriendSystem.ReqFriend)reqFriendList[i];
                info.bRecomCell = false;
                receiveScroll.Add(info);
            }
        }
        else
        {
            DBG.Log("[rejectFriendOPR] response FAIL. returnCode : " + returnCode);
        }

        if (friend == null)
        {
            DBG.Log("[rejectFriendOPR] Result is NULL");
        }
        else
        {                
            DBG.Log("[rejectFriendOPR] Success. reject Id : " + friend.fId);
        }
    }

    public void getReqFriendListOPRDelegate(sbyte returnCode, List<FriendSystem.ReqFriend> friendList, int updateCnt)
    {
        if(EpicTales.s_Instance.FriendErrorCheck(returnCode) == true)
        {
            DBG.Log("[getReqFriendListOPR] Success! ");

            // Appends to receiveScroll; callers clear it before starting the sync.
            for(int i = 0; i < friendList.Count; i++)
            {
                CooperativeRecruitmentCellInfo info = new CooperativeRecruitmentCellInfo();
                info.reqFriend = friendList[i];
                info.bRecomCell = false;        
                receiveScroll.Add(info);
            }
            receiveScroll.FocusIndex(0);
        }
        else
        {
            DBG.Log("[getReqFriendListOPR] response FAIL. returnCode : " + returnCode);
        }

        // A negative updateCnt is logged as a failed sync; otherwise the updated count is logged
        // against the list size.
        if(updateCnt < 0)
        {
            DBG.Log(string.Format("(SyncFail:{0})", returnCode.ToString()));
        }
        else
        {
            DBG.Log(string.Format("(UpdateCnt:{0} / {1})", updateCnt, friendList.Count));
        }

        if (friendList == null)
        {
            DBG.Log("[getReqFriendListOPR] ReqFriendResult is NULL");
        }
        else
        {                
            DBG.Log("[getReqFriendListOPR] ReqFriendResult Total Count : " + friendList.Count);
        }
    }

    public void getRecommandListOPRDelegate(sbyte returnCode, List<FriendSystem.ReqFriend> friendList)
    {
        if(EpicTales.s_Instance.FriendErrorCheck(returnCode) == true)
        {
            DBG.Log("[getRecommandListOPR] Success! ");

            // Suggestions already in the member menu's friend list are skipped. For example,
            // friends {10, 20} and suggestions {20, 30} add only 30.
            for(int i = 0; i < friendList.Count; i++)
            {
                bool isFriend = false;
                for(int j = 0; j < UIManager.s_Instance.m_CooperativeMenu.cooperativeMemberMenu.friendListScroller.Count; j++)
                {
                    CooperativeMemberCellInfo memberInfo = (CooperativeMemberCellInfo)UIManager.s_Instance.m_CooperativeMenu.cooperativeMemberMenu.friendListScroller[j];
                    if(memberInfo.myFriend.fId == friendList[i].fId)
                    {
                        isFriend = true;
                        break;
                    }
                }
                if(isFriend)
                {
                    continue;
                }

                CooperativeRecruitmentCellInfo info = new CooperativeRecruitmentCellInfo();
                info.reqFriend = friendList[i];
                info.bRecomCell = true;
                recommendScroll.Add(info);
            }
            recommendScroll.FocusIndex(0);
            // Re-enabled only on this success path, after the list is filled.
            researchBtn.interactable = true;
        }
        else
        {
            DBG.Log("[getRecommandListOPR] response FAIL. returnCode : " + returnCode);
        }

        if (friendList == null)
        {
            DBG.Log("[getRecommandListOPR] RecommandResult is NULL");
        }
        else
        {                
            DBG.Log("[getRecommandListOPR] RecommandResult Total Count : " + friendList.Count);
        }
    }

    public void InsertFriendName()
    {
        // The name is trimmed before both checks and the search, so surrounding spaces are
        // ignored.
        string friendName = inputField.text.Trim();

        // The player's own name is rejected first (notice 4211), then a length NameChecker rejects
        // (notice 6074). Only a name that passes both is searched, and only while connected.
        if(friendName == EpicTales.s_Instance.m_playerName)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4211));
        }
        else if(NameChecker.IsInvalidLength(friendName))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6074));
        }
        else
        {
            if(NetworkMgr.IsConnected())
            {
                StartCoroutine(CoSearchFriend(friendName));
            }
        }
    }

    public IEnumerator CoSearchFriend(string playerName)
    {
        Locus.NetMessage.Response<FriendSystem.ReqFriend> response = NetworkMgr.GameServer.SendOPREncrypted<FriendSystem.ReqFriend>("sendSearchFriendInfoOPR", playerName);

        yield return response.WaitUntilDoneWithLoadingBar();

        // On success the suggestions are replaced by the single player found, marked as a
        // recommendation so the row shows add-friend. On failure only the code is logged and the
        // list stays.
        if(EpicTales.s_Instance.FriendErrorCheck(response.ReturnCode) == true)
        {
            FriendSystem.ReqFriend friend = response.Result;
            recommendScroll.Clear();

            CooperativeRecruitmentCellInfo info = new CooperativeRecruitmentCellInfo();
            info.reqFriend = friend;
            info.bRecomCell = true;
            recommendScroll.Add(info);

            recommendScroll.FocusIndex(0);
        }
        else
        {
            DBG.Log(response.ReturnCode);
        }
    }
}

/*
 * Shows one attendance reward tier. The tier's index fixes how many guild attendances it needs.
 * The cell switches between a claimed title, a claimable highlight or neither by comparing that
 * need with the player's claimed progress and the guild's attend count. A click checks the guild
 * count, then the player's attend state, then whether this tier is exactly the next one after the
 * claimed progress, and only then requests the reward. A successful reply stores the new progress,
 * adds the item to the inventory, refreshes the marks and plays a fly-out animation on a copy of
 * the item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GuildSystem;
using System.Collections.Generic;

public class ManaSpringRewardItem : MonoBehaviour
{
    public Image activeImage;
	public Text manaNumText;
    public AchievementRewardItem rewardItem;
    public AchievementRewardItem animItem;
    public PositionAnimation posAnim;
    public Image getTitle;

    private int			myIdx;
	private int			myAttendNum;

    void Awake()
    {
        animItem.gameObject.SetActive(false);
    }

    public void SettingCell(int idx, int vNum, int cnt)
	{
        // The animated copy is hidden on each setup, so it shows only while CoCheckAnim runs.
        animItem.gameObject.SetActive(false);

        myIdx = idx;
        SetMyAttendNum();
        SettingItem(vNum, cnt);
        CheckActiveImage();

    }

    void SettingItem(int vNum, int cnt)
    {
        rewardItem.SettingItem(vNum, cnt);
        animItem.SettingItem(vNum, cnt);
    }

    void SetMyAttendNum()
	{
        // In a build, indexes 0 to 3 need 5, 10, 15 and 20 attendances and index 4 needs 30. In
        // the editor they need 1, 2, 3, 4 and 6, matching the menu's editor target.
        if (UnityEngine.Application.isEditor)
        {
            if (myIdx == 4)
                myAttendNum = 6;
            else
                myAttendNum = myIdx + 1;
        }
        else
        {
            if (myIdx == 4)
                myAttendNum = 30;
            else
                myAttendNum = (myIdx + 1) * 5;
        }

		manaNumText.text = myAttendNum.ToString();
	}

    public void CheckActiveImage()
    {       
        // AttendReward is compared as an attendance threshold, so every tier whose need is at or
        // below it shows as claimed. The player's id must be a MemberDic key or the indexer
        // throws.
        if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MemberDic[EpicTales.s_Instance.m_Id].AttendReward >= myAttendNum)
        {
            activeImage.gameObject.SetActive(false);
            getTitle.gameObject.SetActive(true);
        }
        else
        {
            getTitle.gameObject.SetActive(false);

            // An unclaimed tier is highlighted once the guild's count reaches its need.
            if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AttendCount >= myAttendNum)
                activeImage.gameObject.SetActive(true);
            else
                activeImage.gameObject.SetActive(false);
        }
    }


    public void ClickGetRewardItem()
	{
        if (myAttendNum > UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AttendCount)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4129));
            return;
        }

        // State 0 blocks claiming with notice 4130. State -1 closes the alliance menu as the
        // attend button does. Other states fall through.
        if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GetStateAttend(EpicTales.s_Instance.m_Id) == 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4130));
            return;
        }
        else if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GetStateAttend(EpicTales.s_Instance.m_Id) == -1)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4075));
            UIManager.s_Instance.HideMenu(MENUNAME_E.AllianceMenu);
            return;
        }

        // The next claimable tier is derived from the claimed progress and must equal this cell's
        // need. Build example: progress 10 becomes 15, so only the index-2 cell sends a request, a
        // cell needing 20 gets notice 4132, and a cell needing 10 gets notice 10168.
        byte myAttendCount = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MemberDic[EpicTales.s_Instance.m_Id].AttendReward;

        if (UnityEngine.Application.isEditor)
        {
            if (myAttendCount == 4)
                myAttendCount = 6;
            else if (myAttendCount < 4)
                myAttendCount += 1;
            else if (myAttendCount == 6)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10168));
                return;
            }
        }
        else
        {
            // Progress 20 steps to 30 because no tier needs 25, and 30 shows notice 10168. Other
            // values above 20 stay unchanged for the exact match below.
            if (myAttendCount == 20)
                myAttendCount = 30;
            else
                if (myAttendCount < 20)
                myAttendCount += 5;
            else if (myAttendCount == 30)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10168));
                return;
            }
        }
        
        if (myAttendCount < myAttendNum)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4132));
            return;
        }
        else if (myAttendCount > myAttendNum)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10168));
            return;
        }
        if (NetworkMgr.IsConnected() == true)
			StartCoroutine(GuildMgr.s_Instance.getRewardAttendGuildOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, EpicTales.s_Instance.m_Id, getAttendRewardItemOPRDelegate));
	}

    /// <summary>
    /// On success the server's attendReward replaces the stored progress before CheckActiveImage
    /// runs, so this cell flips to the claimed title. The item is granted locally from guildReward.
    /// A failure only logs.
    /// </summary>
    public void getAttendRewardItemOPRDelegate(sbyte returnCode, DateTime theEndTime, byte attendReward, GuildReward guildReward)
	{
		if(EpicTales.s_Instance.GuildErrorCheck(returnCode) == true)
		{
			DBG.Log("[getAttendRewardItemOPRDelegate] Success! endGetAttendRewardItemTTime:" + theEndTime.ToString());
			DBG.Log("attendReward = " + attendReward);
			UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MemberDic[EpicTales.s_Instance.m_Id].AttendReward = attendReward;

			SvrRewardItem rItem = new SvrRewardItem();
			rItem.Vnum = guildReward.itemVnum;
			rItem.Cnt = guildReward.itemCnt;
			EpicTales.s_Instance.AddRewardItemToInven(rItem);
            EpicTales.s_Instance.m_InfoNotifyData.setNotify();

            List<SvrRewardItem> rewardItemList = new List<SvrRewardItem>();
            rewardItemList.Add(rItem);

            CheckActiveImage();

            StartCoroutine(CoCheckAnim());
        }
		else
		{
			DBG.Log("[getAttendRewardItemOPRDelegate] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
		}
	}

    /// <summary>
    /// Shows the copy, plays the position animation, polls mb_IsPlay once per frame, and hides the
    /// copy when the animation stops.
    /// </summary>
    IEnumerator CoCheckAnim()
    {
        animItem.gameObject.SetActive(true);
        posAnim.Play();

        while (posAnim.mb_IsPlay == true)
            yield return null;

        animItem.gameObject.SetActive(false);
    }
}

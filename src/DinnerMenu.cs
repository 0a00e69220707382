/*
 * Runs the guild dinner screen. SettingMenu clears the alliance notification, prepares the tooltip
 * and fills the reward slots from proto data. It also clears the joiner list and requests it
 * again, and sets the join button text from the alliance menu's cached guild record. Both server
 * replies store the meeting end time and player list back into that record and refill the
 * scroller. The join reply also adds the reward to the inventory and shows a reward popup. Either
 * reply failing rebuilds the whole alliance menu.
 */
using UnityEngine;
using Locus.NetMessage;
using System.Collections.Generic;
using GuildSystem;
using System;
using System.Linq;

public class DinnerMenu : MonoBehaviour {

    public ButtonSound joinDiningButton;

    public LocalizedText joinBtnText;

    public ReuseableScroller joinScroller;

    public AchievementRewardItem[] rewardItemList;

    SubInfoTooltip toolTip = null;

    public void SettingMenu()
    {
        UIManager.s_Instance.m_AllianceMenu.SettingNoti(GuildNotiKind_E.None);

        SetToolTip();

        SettingItemList();
        GetJoinDinnerMemberList();
        SetJoinBtnText();
    }

    void SettingScroll(List<GuildUserInfoDTO> meetingPlayerList)
    {
        // Appends rows without clearing; callers clear the scroller before sending the request.
        // The list is then focused on its first row.
        for (int i = 0; i < meetingPlayerList.Count; i++)
        {
            GuildEventJoinerCellInfo newInfo = new GuildEventJoinerCellInfo();
            newInfo.name = meetingPlayerList[i].PlayerName;
            newInfo.lordIcon = meetingPlayerList[i].LordIcon;

            joinScroller.Add(newInfo);
        }

        joinScroller.FocusIndex(0);
    }

    void SetJoinBtnText()
    {
        // The text depends only on whether GetStateJoinMeeting for this player equals Over. Every
        // other state gets the default label.
        if(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GetStateJoinMeeting(EpicTales.s_Instance.m_Id) == (int)GuildMeetingState.Over)
        {
            joinBtnText.text = Translation.GetStr(10133);
        }
        else
        {
            joinBtnText.text = Translation.GetStr(4093);
        }
    }

    void SettingItemList()
    {
        // Slot i is paired with proto reward i by index and always gets count 0. The number of UI
        // slots drives the loop, so the proto list needs at least that many entries.
        for (int i = 0; i < rewardItemList.Length; i++) {
            rewardItemList [i].SettingItem (EpicTales.s_Instance.m_protoDataMgr.guildMeetingRewardList[i].ItemId, 0);
        }
    }

    public void SetToolTip()
    {
        //Tip
        if(toolTip == null)
        {
            // The tooltip is instantiated only on the first call and reused afterwards, while
            // InitTooltip runs on every call.
            GameObject TipPrefab = EpicTales.s_Instance.ItemInfo;
            GameObject TipObj = Instantiate(TipPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            toolTip = TipObj.GetComponent<SubInfoTooltip>();
            // SetParent keeps world position by default, so the scale is reset to one afterwards.
            toolTip.transform.SetParent(this.transform);
            toolTip.transform.localScale = Vector3.one;
        }

        toolTip.InitTooltip();
    }

    void GetJoinDinnerMemberList()
    {
        // Clearing before the request leaves the list empty until the reply arrives. The list also
        // stays empty if disconnected.
        joinScroller.Clear();

        if (NetworkMgr.IsConnected())
            StartCoroutine(GuildMgr.s_Instance.getMeetingPlayerListOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, getMeetingPlayerListOPRDelegate));
    }

    public void ClickCloseBtn()
    {
        UIManager.s_Instance.m_AllianceMenu.HideDiningPopup();
    }

    public void ClickJoinDiningButton()
    {
        // Over shows a notice and stops. Impossile also hides the alliance menu. Any other state
        // clears the list and sends the join request.
        if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GetStateJoinMeeting(EpicTales.s_Instance.m_Id) == (int)GuildMeetingState.Over)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4094));
            return;
        }
        else if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GetStateJoinMeeting(EpicTales.s_Instance.m_Id) == (int)GuildMeetingState.Impossile)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4075));          // Not Joined Guild
            UIManager.s_Instance.HideMenu(MENUNAME_E.AllianceMenu);
            return;
        }
        else
        {
            joinScroller.Clear();

            if (NetworkMgr.IsConnected())
                StartCoroutine(GuildMgr.s_Instance.joinGuildMeetingOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, EpicTales.s_Instance.m_Id, joinMeetingOPRDelegate));
        }
    }

    public void getMeetingPlayerListOPRDelegate(sbyte returnCode, DateTime endMeetingTime, List<GuildUserInfoDTO> meetingPlayerList)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            DBG.Log("[getMeetingPlayerListOPR] Success! endMeetingTime:" + endMeetingTime + " playerCount:" + meetingPlayerList.Count);

            for(int i = 0; i<meetingPlayerList.Count; i++)
            {
                DBG.Log("[getMeetingPlayerListOPR] MeetingPlayer No." + (i + 1) + ":" + meetingPlayerList[i].PlayerName);
            }

            // Caching the server's end time and players on myGuildRecv lets other code that reads
            // the guild record see current meeting data.
            UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MeetingTime = endMeetingTime;
            UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MeetingPlayer = meetingPlayerList;

            SettingScroll(meetingPlayerList);
        }
        else
        {
            DBG.Log("[getMeetingPlayerListOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
            UIManager.s_Instance.m_AllianceMenu.SettingMenu();
        }
    }

    public void joinMeetingOPRDelegate(sbyte returnCode, DateTime endMeetingTime, GuildReward reward, List<GuildUserInfoDTO> meetingPlayerList)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            DBG.Log("[joinMeetingOPRDelegate] Success! endMeetingTime:" + endMeetingTime + " playerCount:" + meetingPlayerList.Count);
            
            for(int i = 0; i<meetingPlayerList.Count; i++)
            {
                DBG.Log("[joinMeetingOPR] MeetingPlayer No." + (i + 1) + ":" + meetingPlayerList[i].PlayerName);
            }
            
            UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MeetingTime = endMeetingTime;
            UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MeetingPlayer = meetingPlayerList;
            
            SettingScroll(meetingPlayerList);

            // 아이템 지급
            SvrRewardItem svrReward = new SvrRewardItem();
            // The server reward is copied into the inventory's item type before it is added.
            // setNotify runs after the add so notifications reflect the new item.
            svrReward.Vnum = reward.itemVnum;
            svrReward.Cnt = reward.itemCnt;
            EpicTales.s_Instance.AddRewardItemToInven(svrReward);
            EpicTales.s_Instance.m_InfoNotifyData.setNotify();

            // The popup takes a list, so the single reward is wrapped in a one-element list.
            List<SvrRewardItem> rewardList = new List<SvrRewardItem>();
            rewardList.Add(svrReward);

            UIManager.s_Instance.ShowPopup(POPUPNAME_E.AchievementRewardPopup);
            UIManager.s_Instance.m_AchievementRewardPopup.SettingPopup(rewardList, false);


            // SetJoinBtnText reads the meeting state again after the reply, so the label can
            // update without reopening the menu.
            SetJoinBtnText();
        }
        else
        {
            DBG.Log("[getMeetingPlayerListOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
            // The failure path rebuilds the alliance menu rather than leaving the list cleared.
            UIManager.s_Instance.m_AllianceMenu.SettingMenu();
        }   
    }
}

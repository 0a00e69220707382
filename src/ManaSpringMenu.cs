/*
 * Drives the guild attendance popup. Opening it clears the guild notification and, when online,
 * requests the attendance list from the server. Both the list reply and the attend reply store the
 * end time, player list and count on the shared guild record, then rebuild the player scroller,
 * count text, gauge and attend-button label. The attend button checks the player's attend state
 * first: 1 shows a notice, -1 shows a notice and closes the alliance menu, and anything else sends
 * the attend request. A failed reply reloads the alliance menu instead.
 */
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;
using GuildSystem;

public class ManaSpringMenu : MonoBehaviour
{
	public GameObject giveManaButton;
	public LocalizedText giveManaText;
    public LocalizedText manaGaugeText;
    public Image topGaugeImage;

    public ReuseableScroller userScoller;
    public ManaSpringRewardItem[] rewardItemList;

    public GameObject manaSpringEff;

    public void SettingMenu()
    {
        UIManager.s_Instance.m_AllianceMenu.SettingNoti(GuildNotiKind_E.None);

        GetJoinUserList();
    }

    void GetJoinUserList()
    {
        userScoller.Clear();
        if (NetworkMgr.IsConnected() == true)
        {
            // The button is hidden until a successful list reply shows it again, so after a failed
            // reply it stays hidden. Offline, nothing is requested and the scroller stays empty.
            giveManaButton.SetActive(false);
            StartCoroutine(GuildMgr.s_Instance.getAttendPlayerListOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, EpicTales.s_Instance.m_Id, getAttendPlayerListOPRDelegate));
        }
    }

    void SetGiveManaText()
    {
        // Only attend state 1 sets string 4090 and shows the spring effect. States 0, -1 and any
        // other value get string 4088 with the effect hidden.
        if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GetStateAttend(EpicTales.s_Instance.m_Id) == 1)
        {
            giveManaText.text = Translation.GetStr(4090);
            manaSpringEff.SetActive(true);
        }
        else
        {
            giveManaText.text = Translation.GetStr(4088);
            manaSpringEff.SetActive(false);
        }
        
    }

    void SetManaText()
    {
        byte cnt = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AttendCount;

        // The target is 6 in the editor and 30 in a build, the same values the gauge and the last
        // reward tier use. For example, 12 attendees in a build read "label 12/30".
        manaGaugeText.text = string.Format("{0} {1}/{2}", Translation.GetStr(4089), cnt , UnityEngine.Application.isEditor ? "6" : "30");
    }

    void SetManaGauge()
    {
        byte cnt = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AttendCount;

        // The fill is count divided by the same target, so 15 of 30 gives 0.5.
        if (UnityEngine.Application.isEditor)
            topGaugeImage.fillAmount = (float)cnt / 6;
        else
            topGaugeImage.fillAmount = (float)cnt / 30;
    }

    void SettingScroll(List<GuildUserInfoDTO> userList)
    {
        // Each DTO becomes a cell that carries only the name and lord icon. Both request paths
        // clear the scroller before asking the server, so the rows are not added twice.
        for (int i = 0; i < userList.Count; ++i)
        {
            GuildEventJoinerCellInfo info = new GuildEventJoinerCellInfo();
            GuildUserInfoDTO perA = userList[i];
            info.name = perA.PlayerName;
            info.lordIcon = perA.LordIcon;
            userScoller.Add(info);
        }
        userScoller.FocusIndex(0);
    }

    void SettingItemList()
    {
        // Cell i takes the i-th item id and count from the attendance reward table, so both lists
        // need at least as many entries as rewardItemList. Each cell also derives its attendance
        // threshold from i.
        for (int i = 0; i < rewardItemList.Length; ++i)
        {
            rewardItemList[i].SettingCell(i, EpicTales.s_Instance.m_protoDataMgr.guildAttendRewardElement.ItemIDList[i], EpicTales.s_Instance.m_protoDataMgr.guildAttendRewardElement.ItemCntList[i]);
        }
    }

    public void ClickCloseBtn()
    {
        UIManager.s_Instance.m_AllianceMenu.HideManaSpringPopup();
    }

    public void ClickGiveManaButton()
    {
        if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GetStateAttend(EpicTales.s_Instance.m_Id) == 1)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4091));
            return;
        }
        else if(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GetStateAttend(EpicTales.s_Instance.m_Id) == -1)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4075));
            UIManager.s_Instance.HideMenu(MENUNAME_E.AllianceMenu);
            return;
        }
        // The scroller is emptied here and refilled by attendGuildOPRDelegate. Offline it stays
        // empty.
        userScoller.Clear();
        if (NetworkMgr.IsConnected() == true)
            StartCoroutine(GuildMgr.s_Instance.attendGuildOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, EpicTales.s_Instance.m_Id, attendGuildOPRDelegate));
    }

    /// <summary>
    /// On success the data is written to the shared guild record before the setters run, because
    /// SetManaText, SetManaGauge and SetGiveManaText read that record, not these arguments.
    /// </summary>
    public void getAttendPlayerListOPRDelegate(sbyte returnCode, DateTime endMeetingTime, List<GuildUserInfoDTO> attendPlayerList)
	{
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode) == true)
        {
            // 정상 응답
            DBG.Log("[getAttendPlayerListOPR] Success! endMeetingTime:" + endMeetingTime.ToString());

            for (int i = 0; i < attendPlayerList.Count; ++i)
                DBG.Log("[getAttendPlayerListOPR] AttendPlayer No." + i + "1:" + attendPlayerList[i].PlayerName);

            UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AttendTime = endMeetingTime;
            UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AttendPlayer = attendPlayerList;
            // The cast to byte keeps only the low 8 bits of the list count.
            UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AttendCount = (byte)attendPlayerList.Count;

            SettingScroll(attendPlayerList);
            SettingItemList();
            SetManaText();
            giveManaButton.SetActive(true);
            SetManaGauge();
            SetGiveManaText();
        }
        else
        {
            // 에러
            DBG.Log("[getAttendPlayerListOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);

            UIManager.s_Instance.m_AllianceMenu.SettingMenu();
        }
	}

    /// <summary>
    /// Handles the attend reply like the list reply but does not rebuild reward cells. Each cell
    /// only rechecks its marks against the new count. On success it then posts a guild-check chat
    /// tag and adds 1 to achievement 62.
    /// </summary>
    public void attendGuildOPRDelegate(sbyte returnCode, DateTime endMeetingTime, List<GuildUserInfoDTO> attendPlayerList)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode) == true)
        {
            // 정상 응답
            DBG.Log("[attendGuildOPR] Success! endMeetingTime:" + endMeetingTime.ToString());

            for (int i = 0; i < attendPlayerList.Count; ++i)
                DBG.Log("[attendGuildOPR] AttendPlayer No." + i + "1:" + attendPlayerList[i].PlayerName);

            UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AttendPlayer = attendPlayerList;
            UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AttendTime = endMeetingTime;
            UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AttendCount = (byte)attendPlayerList.Count;

            SettingScroll(attendPlayerList);
            SetManaText();
            SetManaGauge();
            SetGiveManaText();

            for (int i = 0; i < rewardItemList.Length;++i)
                rewardItemList[i].CheckActiveImage();

            //길드 채팅
            EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Guild, eNoticeType.GuildCheck, eSummonType.Special, true, 0, 0);
            EpicTales.s_Instance.AchievementUpdate(62, 1);
        }
        else
        {
            // 에러
            DBG.Log("[attendGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);

            UIManager.s_Instance.m_AllianceMenu.SettingMenu();
        }
    }
}

/*
 * Lets the guild master pick another member and hand the master role to them. SettingPopup clears
 * the selection and requests the member list, and the reply fills the scroller with every member
 * except the current player. GiveMaster sends the user id of the chosen cell. On success the reply
 * updates the cached guild record and the alliance menu buttons, and the popup closes either way.
 * selectIdx must index a filled scroller entry when GiveMaster runs.
 */
using UnityEngine;
using System.Collections.Generic;
using GuildSystem;

public class GiveGuildReaderPopup : UIPopup
{
    public ReuseableScroller alliancePeopleScroll;
    /// <summary>
    /// -1 means no member is chosen, and GiveMaster sends nothing until it is 0 or more.
    /// </summary>
    [HideInInspector] public int selectIdx = -1;

    public void SettingPopup()
    {
        selectIdx = -1;
        GetMyGuildUserInfoList();
    }

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.GiveGuildReaderPopup);
    }

    void GetMyGuildUserInfoList()
    {
        if (NetworkMgr.IsConnected())
        {
            alliancePeopleScroll.Clear();
            StartCoroutine(GuildMgr.s_Instance.getGuildMemberOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, getMyGuildMemberOPRDelegate));
        }
    }

    public void GiveMaster()
    {
        // With nothing chosen, notice 433 is shown instead of a request.
        if (selectIdx < 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(433));
            return;
        }

        if (NetworkMgr.IsConnected())
        {
            StartCoroutine(GuildMgr.s_Instance.handOverGuildMasterOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId,
                                                                    ((AllianceInfoPeopleCellInfo)alliancePeopleScroll[selectIdx]).userInfo.Id,
                                                                    handOverGuildMasterOPRDelegate));
        }
    }

    public void getMyGuildMemberOPRDelegate(sbyte returnCode, List<GuildUserInfo> guildUserInfoList)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            if (guildUserInfoList == null || guildUserInfoList.Count == 0)
            {
                DBG.Log("[getMyGuildMemberOPR] Success! But No one found.");
            }
            else
            {
                DBG.Log("[getMyGuildMemberOPR] Success! Count : " + guildUserInfoList.Count);
            }
        }
        else
        {
            DBG.Log("[getMyGuildMemberOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }

        // This runs even when the error check fails, so a failing reply that carries a list still
        // fills the scroller, and a null list adds nothing.
        int cnt = 0;
        for (int i = 0; guildUserInfoList != null && i < guildUserInfoList.Count; i++)
        {
            // The current player is skipped, so the cell index comes from cnt, not i: with members
            // [me, A, B], A gets idx 0 and B gets idx 1.
            if (guildUserInfoList[i].Id == EpicTales.s_Instance.m_Id) continue;

            AllianceInfoPeopleCellInfo cellInfo = new AllianceInfoPeopleCellInfo();
            cellInfo.userInfo = guildUserInfoList[i];
            cellInfo.idx = cnt++;
            alliancePeopleScroll.Add(cellInfo);
        }
        
        alliancePeopleScroll.FocusIndex(0);
    }

    public void handOverGuildMasterOPRDelegate(sbyte returnCode, long newMasterId, bool bChanged)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            DBG.Log("[handOverGuildMasterOPR] Success! newMaster : " + newMasterId + " changed : " + bChanged);

            // The cached record changes only when the role moved to someone else, and the new name
            // is read from MemberDic, so newMasterId must be a key there.
            if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv != null &&
                newMasterId != EpicTales.s_Instance.m_Id)
            {
                UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MasterId = newMasterId;
                UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MasterName = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MemberDic[newMasterId].PlayerName;
                UIManager.s_Instance.m_AllianceMenu.ChangeAllianceMenuButton(2);
                UIManager.s_Instance.m_AllianceMenu.SwitchButton(true);
            }
        }
        else
        {
            DBG.Log("[handOverGuildMasterOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }

        // Closes on success and on failure alike.
        HidePopup();
    }
}

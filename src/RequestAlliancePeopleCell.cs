/*
 * Scroller cell for a player asking to join the current guild. OnVisible stores the info and shows
 * the player's level, name and lord portrait. The accept and reject buttons send the matching
 * request for that player's id. Either success reloads the guild admin member list, and a failure
 * only logs.
 */
using UnityEngine;
using UnityEngine.UI;
using GuildSystem;

public class RequestAlliancePeopleCell : MonoBehaviour
{
    public Image		charImage;
    public LocalizedText		levelText;
    public LocalizedText		peopleNameText;

    [HideInInspector]
    public AllianceInfoPeopleCellInfo		myInfo;

    public void OnVisible(AllianceInfoPeopleCellInfo info)
    {
        myInfo = info;

        SettingCell();
    }

    void SettingCell()
    {
        levelText.text = string.Format("Lv.{0}", myInfo.userInfo.LordLevel);
        peopleNameText.text = myInfo.userInfo.PlayerName;
        // A lord icon of zero or below is replaced with 2001 in the shared info object itself, so
        // later reads see 2001 too. The final id must be a heroElementDic key or the lookup
        // throws.
        if (myInfo.userInfo.LordIcon <= 0)
        {
            myInfo.userInfo.LordIcon = 2001;
        }
        charImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.userInfo.LordIcon].heroIcon);
    }

    public void AcceptRequest()
    {
        // Offline, neither button sends anything.
        if (NetworkMgr.IsConnected() == true)
            StartCoroutine(GuildMgr.s_Instance.acceptJoinGuildOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, myInfo.userInfo.Id, acceptJoinGuildOPRDelegate));
    }

    public void RejectRequest()
    {
        if (NetworkMgr.IsConnected() == true)
            StartCoroutine(GuildMgr.s_Instance.rejectJoinGuildOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, myInfo.userInfo.Id, rejectJoinGuildOPRDelegate));
    }

	public void acceptJoinGuildOPRDelegate(sbyte returnCode, long targetId)
	{
		if(EpicTales.s_Instance.GuildErrorCheck(returnCode) == true)
		{
			//정상 응답
			DBG.Log("[acceptJoinGuildOPR] Success! ");

			UIManager.s_Instance.m_AllianceMenu.adminMenu.GetMyGuildUserInfoList();

		}
		else
		{
			//에러
			DBG.Log("[acceptJoinGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);

		}
	}

	public void rejectJoinGuildOPRDelegate(sbyte returnCode, long targetId)
	{
		if(EpicTales.s_Instance.GuildErrorCheck(returnCode) == true)
		{
			//정상 응답
			DBG.Log("[rejectJoinGuildOPR] Success! ");

			UIManager.s_Instance.m_AllianceMenu.adminMenu.GetMyGuildUserInfoList();
		}
		else
		{
			//에러
			DBG.Log("[rejectJoinGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);

		}
	}
}

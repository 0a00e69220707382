/*
 * Confirms switching the guild between automatic and manual joining, with the message chosen from
 * the current AutoJoin value. The change click sends a guild info update with AutoJoin inverted
 * and the mark and join level unchanged. The admin menu's callback handles the response, so this
 * popup never closes itself after the request.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildJoinStateChangePopup : UIPopup
{
	public Text msgText;
	
	public void SettingPopup()
	{
		msgText.text = (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AutoJoin) ? Translation.GetStr(4216) : Translation.GetStr(4215);
	}
	
	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.GuildJoinStateChangePopup);
	}
	
	#region Click Events

	public void ClickChangeBtn()
	{
		if(NetworkMgr.IsConnected())
		{
			StartCoroutine(GuildMgr.s_Instance.updateGuildInfoOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GMark
			                                                      , !UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AutoJoin, UIManager.s_Instance.m_AllianceMenu.myGuildRecv.JoinLevel, UIManager.s_Instance.m_AllianceMenu.adminMenu.updateGuildInfoOPRDelegate));
		}
	}

	#endregion
}

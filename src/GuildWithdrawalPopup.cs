/*
 * Confirms leaving the guild. A player whose id equals the guild's MasterId gets a notice and no
 * request is sent. Other players send the leave request when connected. On success the alliance
 * menu runs its withdrawal handling and the popup closes; on failure the code is only logged and
 * the popup stays open.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildWithdrawalPopup : UIPopup
{
	public void SettingPopup()
	{
	}
	
	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.GuildWithdrawalPopup);
	}
	
	#region Click Events

	public void ClickOK()
	{
		if(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MasterId == EpicTales.s_Instance.m_Id)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4210));
			return;
		}

		if(NetworkMgr.IsConnected())
		{
			StartCoroutine(GuildMgr.s_Instance.leaveGuildOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, leaveGuildOPRDelegate));
		}
	}

	#endregion

	#region Response
	
	public void leaveGuildOPRDelegate(sbyte returnCode)
	{
		if (EpicTales.s_Instance.GuildErrorCheck(returnCode) == true) // 오류 없이 성공했을 경우.
		{
			DBG.Log("[leaveGuildOPR] Success! ");
			UIManager.s_Instance.m_AllianceMenu.WithdrawalAlliance();
			HidePopup();
		} 
		else // 실패했을 경우
		{
			DBG.Log("[leaveGuildOPR] response FAIL. returnCode : " + (GuildSystem.GuildErrorCode)returnCode);
		}
	}
	
	#endregion
}

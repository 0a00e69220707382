/*
 * Asks the player to confirm removing one guild member. SettingPopup stores that member's info,
 * and ClickKickBtn later reads its Id, so SettingPopup must run before the click. The response
 * refreshes the alliance info on success and closes the popup whatever the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildKickPopup : UIPopup
{
	public Text bodyText;
	GuildSystem.GuildUserInfo myInfo;

	public void SettingPopup(GuildSystem.GuildUserInfo info)
	{
		myInfo = info;
		// The member name is shown in red in front of the translated message.
		bodyText.text = string.Format("<color=#FF0000>{0}</color> {1}", info.PlayerName, Translation.GetStr(4244));
	}
	
	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.GuildKickPopup);
	}
	
	#region Click Events

	public void ClickKickBtn()
	{
		if(NetworkMgr.IsConnected())
		{
			// The guild id comes from EpicTales.s_Instance.myGuildId, not from myGuildRecv.GId.
			StartCoroutine(GuildMgr.s_Instance.kickGuildMemberOPR(EpicTales.s_Instance.myGuildId, myInfo.Id, kickGuildMemberOPRDelegate));
		}
	}

	#endregion

	#region Response
	
	private void kickGuildMemberOPRDelegate(sbyte returnCode, long kickId)
	{
		if (EpicTales.s_Instance.GuildErrorCheck(returnCode) == true) // 오류 없이 성공했을 경우.
		{
			DBG.Log("[kickGuildMemberOPR] Success! ");
			UIManager.s_Instance.m_AllianceMenu.allianceInfoMenu.SetGuildInfo();
		} 
		else // 실패했을 경우
		{
			DBG.Log("[kickGuildMemberOPR] response FAIL. returnCode : " + (GuildSystem.GuildErrorCode)returnCode);
		}
		HidePopup();
	}
	
	#endregion
}

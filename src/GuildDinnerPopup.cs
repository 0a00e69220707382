/*
 * Shows the guild's points against a fixed 30000 goal, fills the reward slots from proto data and
 * lets the player start a guild dinner. SettingPopup runs the three setup steps. The start click
 * checks the points locally and, when connected, runs the server request as a coroutine. Its
 * callback writes the meeting end time and the remaining points back into the shared guild record,
 * posts a guild chat notice, refreshes the admin menu's point text and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildDinnerPopup : UIPopup
{
	public Text guildPointText;
	public AchievementRewardItem[] rewardItemList;
	/// <summary>
	/// Created on the first SettingPopup call only, parented to this popup and reused on later
	/// openings; InitTooltip runs on every opening.
	/// </summary>
	SubInfoTooltip toolTip;

	public void SettingPopup()
	{
		SetGuildPointText();
		SetItemList();
		SetToolTip();
	}

	void SetToolTip()
	{
		if(toolTip == null)
		{
			GameObject obj = EpicTales.s_Instance.ItemInfo;
			GameObject infoTooltip = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
			toolTip = infoTooltip.GetComponent<SubInfoTooltip>();
			toolTip.transform.SetParent(this.transform);
			toolTip.transform.localScale = Vector3.one;
		}
		toolTip.InitTooltip();
	}

	void SetGuildPointText()
	{
		// The 30000 goal is written here and again in ClickStartDinner, so both must change
		// together.
		guildPointText.text = string.Format("{0}/{1}", UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GPoint, 30000);
	}

	void SetItemList ()
	{
		// Indexes guildMeetingRewardList with the slot index, so that list needs at least as many
		// entries as there are slots or the lookup throws.
		for(int i = 0; i < rewardItemList.Length; i++)
		{
			rewardItemList[i].SettingItem(EpicTales.s_Instance.m_protoDataMgr.guildMeetingRewardList[i].ItemId, 0);
		}
	}

	#region Click Events

	public void ClickStartDinner()
	{
		// Below the goal a notice is shown and no request is sent; when not connected the click
		// does nothing and shows no message.
		if(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GPoint < 30000)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4232));
			return;
		}

		if(NetworkMgr.IsConnected())
		{
			StartCoroutine(GuildMgr.s_Instance.openGuildMeetingOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, openGuildMeetingOPRDelegate));
		}
	}

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.GuildDinnerPopup);
	}

	#endregion

	#region Response

	/// <summary>
	/// On failure the code is only logged, and the popup stays open with the guild record
	/// unchanged.
	/// </summary>
	public void openGuildMeetingOPRDelegate(sbyte returnCode, System.DateTime endMeetingTime, int resultGPoint)
	{
		if (EpicTales.s_Instance.GuildErrorCheck(returnCode) == true) // 오류 없이 성공했을 경우.
		{
			DBG.Log("[openGuildMeetingOPR] Success! endMeetingTime:" + endMeetingTime);
			UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MeetingTime = endMeetingTime;
			UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GPoint = resultGPoint;

			EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Guild, eNoticeType.GuildMeeting, eSummonType.Special, true, 0, 0);
			UIManager.s_Instance.m_AllianceMenu.adminMenu.SetGuildPointText();

			HidePopup();
		}
		else
		{
			DBG.Log("[openGuildMeetingOPR] response FAIL. returnCode : " + (GuildSystem.GuildErrorCode)returnCode);
		}
	}

	#endregion
}

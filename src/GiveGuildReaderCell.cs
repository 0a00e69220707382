/*
 * Draws one member row in the give-guild-leader picker and handles selecting it. The selected
 * index lives in GiveGuildReaderPopup.selectIdx. A click stores this row's idx there and refreshes
 * the whole scroll, so every visible row runs OnVisible again and updates its highlight. A
 * non-positive LordIcon is replaced with 2001 before the portrait lookup. The replacement is
 * written into the shared user info, so it persists after this row.
 */
using UnityEngine;

using UnityEngine.UI;

public class GiveGuildReaderCell : UnityEngine.MonoBehaviour
{
	public LocalizedText levelText;		
	public LocalizedText nameText;
	public LocalizedText connectText;

	public Image selectImage;
	public Image userIcon;
	public Image userFrame;
	private AllianceInfoPeopleCellInfo myUserInfo;

	public Sprite enableSprite;
	public Sprite disableSprite;

	public void OnVisible(AllianceInfoPeopleCellInfo info)
	{
		myUserInfo = info;
		CheckSelected();
		SettingCell();
		
	}

	private void SettingCell()
	{
		levelText.text = string.Format("Lv.{0}", myUserInfo.userInfo.LordLevel);
		nameText.text = myUserInfo.userInfo.PlayerName;
		connectText.text = EpicTales.s_Instance.GetConnectedTime ( GuildMgr.s_Instance.GetPassedTime(myUserInfo.userInfo.ConTime));
		
		//Setting Lord Portrait

		if ( myUserInfo.userInfo.LordIcon <= 0)
		{
			myUserInfo.userInfo.LordIcon = 2001;
		}

        userIcon.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myUserInfo.userInfo.LordIcon].heroIcon);
	}

	

	private void CheckSelected()
	{
		// The highlight depends only on the popup's shared index, so a refresh clears the previous
		// row's highlight.
		if ( UIManager.s_Instance.m_GiveGuildReaderPopup.selectIdx == myUserInfo.idx )
			selectImage.sprite = enableSprite;
		else
			selectImage.sprite = disableSprite;
	}
	
	public void ClickGiveBtn()
	{
		// Clicking the already selected row does nothing and triggers no refresh.
		if ( UIManager.s_Instance.m_GiveGuildReaderPopup.selectIdx ==  myUserInfo.idx )
			return; 

		selectImage.sprite = enableSprite;
		UIManager.s_Instance.m_GiveGuildReaderPopup.selectIdx =  myUserInfo.idx;
		UIManager.s_Instance.m_GiveGuildReaderPopup.alliancePeopleScroll.RefreshAll();
	}
}

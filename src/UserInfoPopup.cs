/*
 * Shows the player's lord level, name, id, guild, experience and portrait icon. SettingPopup fills
 * the texts and the icon from EpicTales, first syncing the guild id and name from the alliance
 * menu when that menu exists. The change buttons hide this popup and open the matching one.
 * HidePopup only asks MainUserInfo to update its lord icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfoPopup : UIPopup
{
	public Image userIcon;
	
	public LocalizedText levelTxet;
	public LocalizedText nameText;
	public LocalizedText expText;
	public LocalizedText guildText;
	public LocalizedText userCodeText;
	
	public GameObject lordMemory;

	public void HidePopup()
	{
		MainUserInfo.sInstance.ChangeLordIcon();
	}
	
	public void SettingPopup()
	{
		RefreshUserInfo();
	}
	
	void RefreshUserInfo()
	{
		levelTxet.text = string.Format( "Lv{0}", EpicTales.s_Instance.m_iLordLevel );
		
		nameText.text = EpicTales.s_Instance.m_playerName;

		userCodeText.text = EpicTales.s_Instance.m_Id.ToString();

		// Without the alliance menu, the guild id and name already stored in EpicTales are used
		// unchanged.
		if( UIManager.s_Instance.m_AllianceMenu != null)
		{
			if( UIManager.s_Instance.m_AllianceMenu.myGuildRecv == null )
			{
				EpicTales.s_Instance.myGuildId = 0;
				EpicTales.s_Instance.myGuildName = string.Empty;
			}
			else
			{
				EpicTales.s_Instance.myGuildId = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId;
				EpicTales.s_Instance.myGuildName = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GName;
			}
		}//if()
		if( EpicTales.s_Instance.myGuildId > 0 )
		{
			guildText.text = EpicTales.s_Instance.myGuildName;
		}
		else
		{
			guildText.text = Translation.GetStr( 10187 );
		}
		
		SetLordExpText();
		
		SetUserIcon();
	}//RefreshUserInfo()

	void SetLordExpText()
	{
		if( EpicTales.s_Instance.m_iLordLevel == Const.c_iMaxLordLevel )
		{
			expText.text = string.Empty;
		}
		else
		{//레벨업에 필요한 경험치
			// Shows the current exp over the table value at index level + 1; at level 10, for
			// example, it reads index 11. At max level the text is cleared instead.
			expText.text = string.Format( "{0} / {1}", EpicTales.s_Instance.m_iLordExp, ( float )EpicTales.s_Instance.m_protoDataMgr.levelElementDic[ 0 ].level[EpicTales.s_Instance.m_iLordLevel + 1] );
		}
	}//SetLordExpText()
	
	void SetUserIcon()
	{
		int iSelectVnum = MainUserInfo.sInstance.iSelectLordIcon;
		
		// Vnums above 2000 are reduced by 2000 to get the base vnum, so 2015 becomes 15. A grade
		// below 5 then picks the icon at base + 2000; otherwise the icon at the base vnum is used.
		if( iSelectVnum > 2000 )
		{
			iSelectVnum -= 2000;
		}

		if( EpicTales.s_Instance.baseObjDic[ iSelectVnum ].m_iGrade < 5 )
		{
			userIcon.sprite = EpicTales.s_Instance.getHeroIcon( EpicTales.s_Instance.m_protoDataMgr.heroElementDic[ iSelectVnum + 2000 ].heroIcon );
		}
		else
		{
			userIcon.sprite = EpicTales.s_Instance.getHeroIcon( EpicTales.s_Instance.m_protoDataMgr.heroElementDic[ iSelectVnum ].heroIcon );
		}
	}//SetUserIcon()

	public void ClickChangeIconBtn()
	{
		UIManager.s_Instance.HidePopup( POPUPNAME_E.UserInfoPopup );
		UIManager.s_Instance.ShowPopup( POPUPNAME_E.ChangePortraitPopup, false );
		UIManager.s_Instance.m_ChangePortraitPopup.SettingPopup();
	}

	public void ClickChangeUserNameBtn()
	{
		UIManager.s_Instance.HidePopup( POPUPNAME_E.UserInfoPopup );
		UIManager.s_Instance.ShowPopup( POPUPNAME_E.ChangeUserNamePopup, false );
		UIManager.s_Instance.m_ChangeUserNamePopup.SettingPopup();
	}

	public void ClickLordMemoryBtn( int iGroup )
	{
		UIManager.s_Instance.HidePopup( POPUPNAME_E.UserInfoPopup );
		UIManager.s_Instance.ShowPopup( POPUPNAME_E.LordMemoryPopup, false );
		UIManager.s_Instance.m_LordMemoryPopup.SettingPopup( iGroup );
	}
}

/*
 * Shows the reward for a finished tutorial step and grants it when the popup closes. SettingPopup
 * plays a UI sound, stores the kind, turns on as many of the five reward slots as that kind needs
 * and fills them. HidePopup later adds the matching gold, gems or items to the player and
 * refreshes the affected UI before hiding itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialRewardPopup : UIPopup
{
	public Text titleText;
	public AchievementRewardItem[] rewardItem; 

	/// <summary>
	/// Defaults to Tranning, so a HidePopup call without an earlier SettingPopup grants the
	/// Tranning gold.
	/// </summary>
	TutorialRewardKind_E tutiKind = TutorialRewardKind_E.Tranning;

	public void SettingPopup( TutorialRewardKind_E kind )
	{
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound( 11, -1, false );

		tutiKind = kind;
		// Every case toggles indexes 0 to 4, so rewardItem must hold at least five entries.
		switch( kind )
		{
		case TutorialRewardKind_E.LevelUp:
			rewardItem[ 0 ].gameObject.SetActive( true );
			rewardItem[ 1 ].gameObject.SetActive( false );
			rewardItem[ 2 ].gameObject.SetActive( false );
			rewardItem[ 3 ].gameObject.SetActive( false );
			rewardItem[ 4 ].gameObject.SetActive( false );

			titleText.text = Translation.GetStr( 4306 );

			rewardItem[ 0 ].SettingItem( 60100, 10 );

			break;
		case TutorialRewardKind_E.MagicSociey:
			rewardItem[ 0 ].gameObject.SetActive( true );
			rewardItem[ 1 ].gameObject.SetActive( true );
			rewardItem[ 2 ].gameObject.SetActive( false );
			rewardItem[ 3 ].gameObject.SetActive( false );
			rewardItem[ 4 ].gameObject.SetActive( false );

			titleText.text = Translation.GetStr( 4308 );

			// The negative ids line up with the amounts HidePopup grants: -1 pairs with AddGold
			// and -2 pairs with AddGem.
			rewardItem[ 0 ].SettingItem( -1, 10000 );
			rewardItem[ 1 ].SettingItem( -2, 5 );
			break;
		case TutorialRewardKind_E.Port:
			rewardItem[ 0 ].gameObject.SetActive( true );
			rewardItem[ 1 ].gameObject.SetActive( false );
			rewardItem[ 2 ].gameObject.SetActive( false );
			rewardItem[ 3 ].gameObject.SetActive( false );
			rewardItem[ 4 ].gameObject.SetActive( false );

			titleText.text = Translation.GetStr( 4307 );

			rewardItem[ 0 ].SettingItem( 60360, 10 );
			break;
		case TutorialRewardKind_E.SoulStone:
			rewardItem[ 0 ].gameObject.SetActive( true );
			rewardItem[ 1 ].gameObject.SetActive( true );
			rewardItem[ 2 ].gameObject.SetActive( true );
			rewardItem[ 3 ].gameObject.SetActive( true );
			rewardItem[ 4 ].gameObject.SetActive( true );

			titleText.text = Translation.GetStr( 4309 );

			rewardItem[ 0 ].SettingItem( -1, 30000 );
			rewardItem[ 1 ].SettingItem( 63001, 30 );
			rewardItem[ 2 ].SettingItem( 70001, 1 );
			rewardItem[ 3 ].SettingItem( 70001, 1 );
			rewardItem[ 4 ].SettingItem( 70001, 1 );
			break;
		case TutorialRewardKind_E.Tranning:
			rewardItem[ 0 ].gameObject.SetActive( true );
			rewardItem[ 1 ].gameObject.SetActive( false );
			rewardItem[ 2 ].gameObject.SetActive( false );
			rewardItem[ 3 ].gameObject.SetActive( false );
			rewardItem[ 4 ].gameObject.SetActive( false );

			titleText.text = Translation.GetStr( 4310 );

			rewardItem[ 0 ].SettingItem( -1, 80000 );
			break;
		}
	}

	public void HidePopup()
	{
		// The rewards granted here are written separately from the ones displayed in SettingPopup,
		// so changing an amount in one place needs the same change in the other.
		if( tutiKind == TutorialRewardKind_E.LevelUp )
		{
			EpicTales.s_Instance.SetInvenItem( 60100, 10 );
			// The food popup is refreshed after the items are added so it shows the new count.
			UIManager.s_Instance.m_HeroPlaceFoodPopup.RefreshPopup();
		}
		else if( tutiKind == TutorialRewardKind_E.Port )
		{
			EpicTales.s_Instance.SetInvenItem( 60360, 10 );
		}
		else if( tutiKind == TutorialRewardKind_E.MagicSociey )
		{
			EpicTales.s_Instance.AddGold( 10000 );
			EpicTales.s_Instance.AddGem( 5 );
		}
		else if( tutiKind == TutorialRewardKind_E.Tranning )
		{
			EpicTales.s_Instance.AddGold( 80000 );
		}
		else if( tutiKind == TutorialRewardKind_E.SoulStone )
		{
			EpicTales.s_Instance.AddGold( 30000 );
			EpicTales.s_Instance.SetInvenItem( 63001, 30 );
			UIManager.s_Instance.m_FusionMenuManager.SettingMenu();
		}
		UIManager.s_Instance.HidePopup( POPUPNAME_E.TutorialRewardPopup );
	}
}

/*
 * Tells the player that a requirement is not met (gems, shoes, gold, or room in the soul stone
 * inventory) and offers a way to meet it. SettingPopup records the kind and fills the body text.
 * ClickOKBtn closes the popup and, based on the recorded kind, opens either the shop on the
 * matching type or the hero place menu on its solidarity sub-menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class TermsNotSatisfyPopup : UIPopup
{
	public LocalizedText bodyText;

	/// <summary>
	/// Set only by SettingPopup and read by ClickOKBtn, so SettingPopup should run before OK can be
	/// clicked.
	/// </summary>
	TermsNotSatisfyKind_E myKind;

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup( POPUPNAME_E.TermsNotSatisfyPopup );
	}

	public void SettingPopup( TermsNotSatisfyKind_E kind )
	{
		myKind = kind;
		switch( kind )
		{
		case TermsNotSatisfyKind_E.Gem:
			bodyText.text = Translation.GetStr( 437 );
			break;
		case TermsNotSatisfyKind_E.Shoes:
			bodyText.text = Translation.GetStr( 438 );
			break;
		case TermsNotSatisfyKind_E.Gold:
			bodyText.text = Translation.GetStr( 439 );
			break;
		case TermsNotSatisfyKind_E.SoulStoneInven:
			// With, say, 5 soul stones held and a limit of 100, this shows text 440 followed by
			// (5/100), with the count in red and the limit in green, then a blank line and text
			// 441.
			bodyText.text = string.Format( Translation.GetStr( 440 ) + "(<color=red>{0}</color>/<color=green>{1}</color>)" + "\n" + "\n" + Translation.GetStr( 441 ), EpicTales.s_Instance.soulStoneInven.Count, Const.c_iMaxSoulStoneInven );
			break;
		}
	}

	public void ClickOKBtn()
	{
		HidePopup();
		switch( myKind )
		{
		case TermsNotSatisfyKind_E.Gem:
			UIManager.s_Instance.ShowMenu( MENUNAME_E.ShopMenu );
			UIManager.s_Instance.m_ShopMenu.shopType = ShopType.Gem;
			UIManager.s_Instance.m_ShopMenu.SettingMenu();
			break;
		case TermsNotSatisfyKind_E.Shoes:
			UIManager.s_Instance.ShowMenu( MENUNAME_E.ShopMenu );
			UIManager.s_Instance.m_ShopMenu.shopType = ShopType.Shoes;
			UIManager.s_Instance.m_ShopMenu.SettingMenu();
			break;
		case TermsNotSatisfyKind_E.Gold:
			UIManager.s_Instance.ShowMenu( MENUNAME_E.ShopMenu );
			UIManager.s_Instance.m_ShopMenu.shopType = ShopType.Gold;
			UIManager.s_Instance.m_ShopMenu.SettingMenu();
			break;
		case TermsNotSatisfyKind_E.SoulStoneInven:
			UIManager.s_Instance.ShowMenu( MENUNAME_E.HeroPlaceMenu );
			EpicTales.s_Instance.setGradeSortBaseObjList();
			UIManager.s_Instance.m_HeroPlaceMenu.mi_SelectHeroVnum = EpicTales.s_Instance.mlst_BaseObj[ 0 ].m_iVnum;
			UIManager.s_Instance.m_HeroPlaceMenu.SettingMenu( false, 0 );
			UIManager.s_Instance.m_HeroPlaceMenu.RightSubMenu( HeroPlaceRightMenu_E.Solidarity );
			UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().CheckHaveSoulStoneBtnFocus();
			if( UIManager.s_Instance.m_HeroEquipMenu != null && UIManager.s_Instance.m_HeroEquipMenu.gameObject.activeSelf == true )
			{
				UIManager.s_Instance.m_HeroEquipMenu.HideMenu();
			}
			break;
		}
	}//ClickOKBtn()
}

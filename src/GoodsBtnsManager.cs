/*
 * Button handlers that open the shop menu set to one shop type; each sets shopType after ShowMenu
 * and before SettingMenu, so the menu is built for that type.
 */
using UnityEngine;

public class GoodsBtnsManager : MonoBehaviour {
	public GoodsBtnsManager(){}

	public void ClickBuyGemPupup()
	{
		UIManager.s_Instance.ShowMenu(MENUNAME_E.ShopMenu);
		UIManager.s_Instance.m_ShopMenu.shopType = ShopType.Gem;
		UIManager.s_Instance.m_ShopMenu.SettingMenu();
	}

    public void ClickGoldExchangePopup()
    {
        UIManager.s_Instance.ShowMenu(MENUNAME_E.ShopMenu);
        UIManager.s_Instance.m_ShopMenu.shopType = ShopType.Gold;
        UIManager.s_Instance.m_ShopMenu.SettingMenu();
    }

    public void ClickBlackStoneExchangePopup()
    {
        UIManager.s_Instance.ShowMenu(MENUNAME_E.ShopMenu);
        UIManager.s_Instance.m_ShopMenu.shopType = ShopType.Shoes;
        UIManager.s_Instance.m_ShopMenu.SettingMenu();
    }
}

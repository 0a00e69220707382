/*
 * Forwards a click to the hero menu's RightSubMenu with this button's configured submenu kind.
 */
using UnityEngine;

public class HeroPlaceSubMenuBtn : MonoBehaviour {

	public HeroPlaceRightMenu_E		m_SubMenuKind;

	public void Click()
	{
		UIManager.s_Instance.m_HeroPlaceMenu.RightSubMenu(m_SubMenuKind);
	}
}

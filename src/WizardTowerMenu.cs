/*
 * Shows one sub menu at a time. ChangeSubMenu activates the panel whose index equals the enum
 * value and tints its button red, then hides the other panels and turns their buttons white.
 * SettingMenu always opens on Absorption.
 */
using UnityEngine;
using UnityEngine.UI;

public class WizardTowerMenu : UIMenu
{
    public GameObject[] mg_SubMenus;
    public Image[] mi_SubMenuBtns;

    public WizardTowerSubMenu_E m_NowSubMenu;

    public void HideMenu()
    {
        UIManager.s_Instance.HideMenu(MENUNAME_E.WizardTowerMenu);
    }

    public void SettingMenu()
    {
        ChangeSubMenu(WizardTowerSubMenu_E.Absorption);
    }

    // enum을 인자로 받는 이유?
    // WizardTowerSubMenuBtn 을 통해 eNum 값이 들어옴. 인덱스 값을 서로 매핑할 필요가 없음.
    public void ChangeSubMenu(WizardTowerSubMenu_E kind)
    {
        m_NowSubMenu = kind;
        
        for (int i = 0; i < mg_SubMenus.Length; i++) {
            // mi_SubMenuBtns needs at least as many entries as mg_SubMenus, and both arrays must
            // follow the enum order.
            if (i == (int)m_NowSubMenu) {
                mg_SubMenus[i].SetActive(true);
                mi_SubMenuBtns[i].color = Color.red;
            } else {
                mg_SubMenus[i].SetActive(false);
                mi_SubMenuBtns[i].color = Color.white;
            }
        }
    }
}

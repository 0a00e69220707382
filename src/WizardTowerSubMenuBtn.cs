/*
 * Forwards this button's m_Kind to ChangeSubMenu on the shared WizardTowerMenu.
 */
using UnityEngine;

public class WizardtowerSubMenuBtn : MonoBehaviour
{
    public WizardTowerSubMenu_E m_Kind;

    public void Click()
    {
        UIManager.s_Instance.m_WizardTowerMenu.ChangeSubMenu(m_Kind);
    }
}

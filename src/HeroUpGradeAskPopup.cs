/*
 * Confirmation popup for a hero upgrade. SettingPopup shows the same hero icon on both sides, the
 * current and next upgrade frames, and the gold cost. ClickOk runs the upgrade through the hero
 * placement menu only if that menu is open, then closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroUpGradeAskPopup : UIPopup {


    public Image mi_BeforeHero;
    public Image mi_BeforeFrame;

    public Image mi_NextHero;
    public Image mi_NextFrame;

    public Text mt_GoldText;

    BaseObj m_BaseObj;

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.HeroUpGradeAskPopup);
    }

    public void SettingPopup(BaseObj bo, int Gold)
    {
        m_BaseObj = bo;

        mi_BeforeHero.sprite = EpicTales.s_Instance.getHeroIcon(bo.heroElement.heroIcon);
        mi_BeforeFrame.sprite = EpicTales.s_Instance.getUpGradeNonFrame(m_BaseObj.m_iUpgrade);


        mi_NextHero.sprite = EpicTales.s_Instance.getHeroIcon(bo.heroElement.heroIcon);
        mi_NextFrame.sprite = EpicTales.s_Instance.getUpGradeNonFrame(m_BaseObj.m_iUpgrade + 1);
    
        // The n0 format adds group separators and drops decimals, so 12500 is shown as 12,500.
        mt_GoldText.text = Gold.ToString("n0");
    }


    public void ClickOk()
    {
        if (UIManager.s_Instance.m_HeroPlaceMenu != null && UIManager.s_Instance.m_HeroPlaceMenu.gameObject.activeSelf)
            UIManager.s_Instance.m_HeroPlaceMenu.ClickHeroUpGrade();
        HidePopup();
    }
}

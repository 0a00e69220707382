/*
 * Confirms an equipment upgrade. It shows the current and upgraded equipment icons, looked up by
 * vnum, with the gold cost, and on OK asks the open hero equip menu to reinforce before closing.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroEquipGradeUpAskPopup : UIPopup
{
    public Image mi_BeforeEquip;
    public Image mi_NextEquip;
    public Text mt_GoldText;

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup( POPUPNAME_E.HeroEquipGardeUpAskPopup );
    }

    /// <summary>
    /// 업그레이드 전 장비와 업그레이드 후 장비 비교 팝업
    /// </summary>
    /// <param name="BeforeVnum">업그레이드 전 장비</param>
    /// <param name="NextVnum">업그레이드 후 장비</param>
    /// <param name="Gold">업그레이드 비용</param>
    public void SettingPopup( int BeforeVnum, int NextVnum, int Gold )
    {
        EquipElement before = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[ BeforeVnum ];
        mi_BeforeEquip.sprite = EpicTales.s_Instance.getEquipIcon( before.EquipIcon );
        
        EquipElement next = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[ NextVnum ];
        mi_NextEquip.sprite = EpicTales.s_Instance.getEquipIcon( next.EquipIcon );
        // "n0" adds group separators and no decimals, e.g. 1234567 becomes "1,234,567" in an
        // English culture.
        mt_GoldText.text = Gold.ToString( "n0" );
    }

    public void ClickOk()
    {
        // The popup closes on OK even when the hero equip menu is not active, and then no
        // reinforce runs.
        if ( UIManager.s_Instance.m_HeroEquipMenu != null && UIManager.s_Instance.m_HeroEquipMenu.gameObject.activeSelf  == true)
        {
            UIManager.s_Instance.m_HeroEquipMenu.ClickReinforce();
        }
        HidePopup();
    }
}

/*
 * Draws one hero row in the keep menu: the hero icon and, when that hero's slot 4 holds equipment,
 * its icon, grade and upgrade count. Clicking the empty area opens the inventory popup in keep
 * mode for this hero. Clicking the equipment tells the keep menu which row was chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegendEquipKeepCell : MonoBehaviour
{
    public Image mi_HeroIcon;
    public Image mi_HeroFrame;
    public Image mi_HeroClass;

    public Image mi_EquipIcon;
    public Image mi_EquipGrade;
    public UIImageFont mt_EquipReinforce;

    public GameObject mg_Select;

    BaseObj m_BaseObj;
    HeroElement m_HeroElement;
    int mi_Index;

    public void OnVisible(LegendEquipKeepCellInfo info)
    {
        mi_Index = info.mi_Index;
        m_BaseObj = info.m_BaseObj;
        m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.m_iVnum];

        mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(m_HeroElement.heroIcon);

        // The equipment icon is hidden first and shown again only when slot 4 has a Vnum above 0.
        mi_EquipIcon.gameObject.SetActive(false);

        if (m_BaseObj.equipSlot[4].Vnum > 0)
        {
            ProtoEquip equip = m_BaseObj.equipSlot[4];
            mi_EquipIcon.gameObject.SetActive(true);
            mi_EquipIcon.sprite = EpicTales.s_Instance.getEquipIcon(equip.equipElement.EquipIcon);
            mi_EquipGrade.sprite = EpicTales.s_Instance.getHeroGradeIcon(equip.equipElement.EquipGrade);
            // The upgrade number appears only when totalUpgrade is above 0.
            mt_EquipReinforce.gameObject.SetActive(false);

            if (equip.totalUpgrade > 0)
            {
                mt_EquipReinforce.gameObject.SetActive(true);
                mt_EquipReinforce.SetText(equip.totalUpgrade.ToString());
            }
        }

        mg_Select.SetActive(info.mb_Select);
    }

    public void ClickVoid()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.LegendEquipInvenPopup, false);
        UIManager.s_Instance.m_LegendEquipInvenPopup.SettingPopup(m_BaseObj.m_iVnum, true);
    }

    public void ClickEquip()
    {
        UIManager.s_Instance.m_LegendEquipKeepMenu.SelectKeepEquip(mi_Index);
    }
}

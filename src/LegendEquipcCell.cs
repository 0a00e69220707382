/*
 * Draws one craftable equipment row in the make menu, with the equipment and owning hero icons and
 * names. Click ignores a row that is already selected and otherwise tells the make menu to select
 * this row's index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegendEquipcCell : MonoBehaviour
{
    public Image mi_EquipIcon;
    public Image mi_HeroIcon;
    public Text mt_EquipName;
    public Text mt_HeroName;
    public GameObject	mg_Select;

    EquipElement m_EquipElement;
    HeroElement m_HeroElement;
    int	mi_Index;

    void OnVisible(LegendEquipCellInfo Info)
    {
        mi_Index = Info.mi_Index;
        m_EquipElement = Info.m_EquipElement;
        // The hero is looked up by the equipment's EquipUseHero, so each row names the hero the
        // equipment belongs to.
        m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_EquipElement.EquipUseHero];

        mg_Select.SetActive(Info.mb_Select);

        mi_EquipIcon.sprite = EpicTales.s_Instance.getEquipIcon(m_EquipElement.EquipIcon);
        mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(m_HeroElement.heroIcon);

        mt_EquipName.text = Translation.GetStr(m_EquipElement.EquipNameID);
        mt_HeroName.text = Translation.GetStr(m_HeroElement.heroNameID);
    }

    public void Click()
    {
        if (mg_Select.activeSelf)
            return;

        UIManager.s_Instance.m_LegendEquipMakeMenu.ClickSelectLegendEquip(mi_Index);
    }
}

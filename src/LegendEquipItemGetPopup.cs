/*
 * Shows the result of crafting one legend equipment item. SettingPopup takes the item element,
 * looks up its equipment entry and owning hero, and fills the title, icons and names.
 * AbilitySetting then writes the stat lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegendEquipItemGetPopup : UIPopup
{
    public Text mt_Title;

    public Image mi_TitleEquipIcon;

    public Image mi_EquipIcon;
    public Image mi_HeroIcon;

    public Text mt_EquipName;
    public Text mt_HeroName;

    public Text[] mt_MainStat;
    public Text mt_SubStat;

    ItemElement m_ItemElement;
    EquipElement m_EquipElement;

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.LegendEquipItemGetPopup);
    }

    public void SettingPopup(ItemElement ie)
    {
        m_ItemElement = ie;
        m_EquipElement = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[m_ItemElement.EquipId];

        // The equipment name is wrapped in a color tag and followed by a fixed translated string.
        mt_Title.text = string.Format("<color=#5F00FF>{0}</color> {1}", Translation.GetStr(m_EquipElement.EquipNameID), Translation.GetStr(489));

        // The same equipment sprite goes to both the title icon and the main icon.
        mi_EquipIcon.sprite = mi_TitleEquipIcon.sprite = EpicTales.s_Instance.getEquipIcon(m_EquipElement.EquipIcon);

        var he = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_EquipElement.EquipUseHero];
        mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(he.heroIcon);

        mt_EquipName.text = Translation.GetStr(m_EquipElement.EquipNameID);
        mt_HeroName.text = Translation.GetStr(he.heroNameID);

        AbilitySetting();
    }

    void AbilitySetting()
    {
        // All main stat lines are blanked first, so lines beyond the filled count stay empty.
        for (int i = 0; i < mt_MainStat.Length; i++)
        {
            mt_MainStat[i].text = string.Empty;
        }

        int index = 0;
        for (int i = 0; i < m_EquipElement.equipMainOption.Length; i++)
        {
            if ((int)(m_EquipElement.equipMainOption[i].abilityType) == 0)
                continue;

            mt_MainStat[index].text = string.Format("{0}<color=red> + {1} </color>",
                EpicTales.s_Instance.getAbility(m_EquipElement.equipMainOption[i].abilityType), Mathf.RoundToInt(m_EquipElement.equipMainOption[i].abilityInitValue));
            index++;
        }

        // The single sub option is shown without color, and its line is blanked when its type is
        // 0.
        if ((int)(m_EquipElement.equipSubOption.abilityType) != 0)
        {
            mt_SubStat.text = string.Format("{0} +{1}",
                EpicTales.s_Instance.getAbility(m_EquipElement.equipSubOption.abilityType), Mathf.RoundToInt(m_EquipElement.equipSubOption.abilityInitValue));
        }
        else
        {
            mt_SubStat.text = string.Empty;
        }
    }
}

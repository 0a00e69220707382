/*
 * Shows one piece of equipment as an icon, a grade icon, an upgrade badge and stat rows. The
 * EquipElement overload always hides the upgrade badge. The ProtoEquip overload shows the badge
 * only when totalUpgrade is above 0. Both store the element and finish with AbilitySetting, which
 * writes the main and sub stats from that element's options.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegendEquipInfo : MonoBehaviour 
{
    public Image mi_Icon;
    public Image mi_Grade;
    public UIImageFont mt_Reinforce;
    public Text[] mt_MainStat;
    public Text mt_SubStat;

    private EquipElement m_EquipElement;

    public void SettingInfo(EquipElement ee)
    {
        m_EquipElement = ee;
        mi_Icon.sprite = EpicTales.s_Instance.getEquipIcon(m_EquipElement.EquipIcon);
        mi_Grade.sprite = EpicTales.s_Instance.getHeroGradeIcon(m_EquipElement.EquipGrade);

        mt_Reinforce.gameObject.SetActive(false);

        AbilitySetting();
    }

    public void SettingInfo(ProtoEquip ee)
    {
        m_EquipElement = ee.equipElement;
        mi_Icon.sprite = EpicTales.s_Instance.getEquipIcon(m_EquipElement.EquipIcon);
        mi_Grade.sprite = EpicTales.s_Instance.getHeroGradeIcon(m_EquipElement.EquipGrade);

        if (ee.totalUpgrade > 0)
        {
            mt_Reinforce.gameObject.SetActive(true);
            mt_Reinforce.SetText(ee.totalUpgrade.ToString());
        }
        else
        {
            mt_Reinforce.gameObject.SetActive(false);
        }

        AbilitySetting();
    }

    void AbilitySetting()
    {
        for (int i = 0; i < mt_MainStat.Length; i++)
        {
            mt_MainStat[i].text = string.Empty;
        }

        // Count packs the options that are set into consecutive rows. Options [Atk, Null, Def]
        // fill rows 0 and 1. There must be no more such options than mt_MainStat has rows.
        int Count = 0;
        for (int i = 0; i < m_EquipElement.equipMainOption.Length; i++)
        {
            if (m_EquipElement.equipMainOption[i].abilityType == eAbilityType.Null)
            {
                continue;
            }

            // Shows abilityInitValue rounded, so 7.5 shows as 8.
            mt_MainStat[Count].text = string.Format("{0}<color=red> + {1} </color>", EpicTales.s_Instance.getAbility(m_EquipElement.equipMainOption[i].abilityType), Mathf.RoundToInt(m_EquipElement.equipMainOption[i].abilityInitValue));

            Count++;
        }

        if (m_EquipElement.equipSubOption.abilityType != eAbilityType.Null)
        {
            mt_SubStat.text = string.Format("{0} +{1}", EpicTales.s_Instance.getAbility(m_EquipElement.equipSubOption.abilityType), Mathf.RoundToInt(m_EquipElement.equipSubOption.abilityInitValue));
        }
        else
        {
            // Cleared when there is no sub option, so text from a previous element does not
            // remain.
            mt_SubStat.text = string.Empty;
        }
    }
}

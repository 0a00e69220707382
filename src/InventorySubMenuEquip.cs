/*
 * Fills an equipment detail panel from one ProtoEquip and routes its buttons. Setting caches the
 * equipment and its slot key, then writes the name with any upgrade suffix, the grade, the sell
 * price, the icon, the main stats and the sub stat. The sell and upgrade handlers read that cached
 * equipment, so Setting must run before they are clicked. ClickGetInfo and ClickItemInfo switch
 * between the child sub-menu objects.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class InventorySubMenuEquip : MonoBehaviour 
{
    //인벤토리 메뉴
    public Image mi_EquipIcon;
    public Text mt_EquipName;
    public Text mt_EquipGrade;
    public Text mt_UseType;
    public Text mt_SellCount;
    public Text mt_Max;
    public Text[] mt_MainStat;
    public Text mt_SubStat;

    public ButtonSound m_ReinforceBtn;  //장비강화
    public ButtonSound m_GradeUpgradeBtn;  //장비등급강화

    public GameObject[] mg_EquipSubMenu;
    public Text[] mt_Options;
    public Image[] mi_OptionGradeBG;
    public Text[] mt_OptionGrade;

    public UIProgressBar m_ProgressBar; 
    public Text mt_ReinforceCount;
    public Text mt_Exp;

    private ProtoEquip m_ProtoEquip;
    /// <summary>
    /// Captured in Setting so that ClickSell targets the slot of the equipment that was shown.
    /// </summary>
    private long mi_SelectSlotKey;

    public void Setting(ProtoEquip pe)
    {
        m_ProtoEquip = pe;
        mi_SelectSlotKey = pe.EquipSlotKey;

        // With totalUpgrade 3 the name becomes "Name +3", with the "+3" in yellow; with 0 only the
        // plain name is shown.
        if (m_ProtoEquip.totalUpgrade > 0)
        {
            mt_EquipName.text = string.Format("{0} <color=#FFCB00>+{1}</color>", m_ProtoEquip.equipElement.EquipName, m_ProtoEquip.totalUpgrade);
        }
        else
        {
            mt_EquipName.text = m_ProtoEquip.equipElement.EquipName;
        }
        
        mt_EquipGrade.text = EpicTales.s_Instance.getGradeText(m_ProtoEquip.equipElement.EquipGrade);
        setUseType();
        mt_SellCount.text = m_ProtoEquip.equipElement.EquipSellMoney.ToString();
        mi_EquipIcon.sprite = EpicTales.s_Instance.getEquipIcon(m_ProtoEquip.equipElement.EquipIcon);

        // Every row is blanked first, so rows left over from an earlier item with more stats do
        // not stay visible.
        for (int i = 0; i < mt_MainStat.Length; i++)
        {
            mt_MainStat[i].text = string.Empty;
        }

        Dictionary<eAbilityType, float> lst_Stat = m_ProtoEquip.GetMainEquipStat();
        // The keys are copied into a list so they can be indexed; row order follows dictionary
        // enumeration. Values are rounded with Mathf.RoundToInt, so 12.6 shows as 13.
        List<eAbilityType> keyList = new List<eAbilityType>(lst_Stat.Keys);
        for (int i = 0; i < keyList.Count; i++)
        {
            // Stats beyond the number of text rows are dropped instead of indexing past the array.
            if (i >= mt_MainStat.Length)
            {
                break;
            }
            mt_MainStat[i].text = string.Format("{0} +{1}", EpicTales.s_Instance.getAbility(keyList[i]), Mathf.RoundToInt(lst_Stat[keyList[i]]));
        }

        mt_SubStat.text = string.Empty;
        // The sub stat is shown only when its ability type is set; its abilityInitValue is printed
        // without rounding.
        if (m_ProtoEquip.equipElement.equipSubOption.abilityType != eAbilityType.Null)
        {
            mt_SubStat.text = string.Format("• {0}<color=#FFC600> +{1}</color>", EpicTales.s_Instance.getAbility(m_ProtoEquip.equipElement.equipSubOption.abilityType), m_ProtoEquip.equipElement.equipSubOption.abilityInitValue);
        }
    }

    void setUseType()
    {

    }

    public void ClickSell()
    {
        // Sells a quantity of 1 using the cached vnum and slot key; the inventory menu object and
        // the method name are handed on to SellItem.
        UIManager.s_Instance.SellItem(m_ProtoEquip.Vnum, 1, mi_SelectSlotKey, UIManager.s_Instance.m_InventoryMenu.gameObject, "DeleteNowSelectEquip");
    }

    public void ClickOptionAdd()
    {

    }

    public void ClickUpgrade()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.EquipUpgradePopup);
        UIManager.s_Instance.m_EquipUpgradePopup.SettingPopup(m_ProtoEquip);
    }

    public void ClickGetInfo()
    {
        // Index 1 is the only sub-menu turned on. ClickItemInfo does the same with index 0.
        for (int i = 0; i < mg_EquipSubMenu.Length; i++)
        {
            if (i == 1)
            {
                mg_EquipSubMenu[i].SetActive(true);
            }
            else
            {
                mg_EquipSubMenu[i].SetActive(false);
            }
        }
    }

    public void ClickItemInfo()
    {
        for (int i = 0; i < mg_EquipSubMenu.Length; i++)
        {
            if (i == 0)
            {
                mg_EquipSubMenu[i].SetActive(true);
            }
            else
            {
                mg_EquipSubMenu[i].SetActive(false);
            }
        }
    }

    public void ClickSetEquip()
    {
    }
}

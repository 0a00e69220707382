/*
 * Fills an equipment detail panel for one ProtoEquip. A Vnum of 0 shows the empty state; otherwise
 * it shows name, grade, use type, sell price, icon, main stats and the sub stat. Setting also
 * captures the hero menu's selected slot key, which ClickSell later passes to the sell call. The
 * two sub-menu handlers switch between panel index 0 for item info and index 1 for get info, and
 * ClickUpgrade hands the equipment to the upgrade popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class HeroPlaceEquip : MonoBehaviour {
    public InvenItemInfoPopup m_InvenItemInfoPopup;

    public Image mi_EquipIcon;

    public Text mt_EquipName;
    public Text mt_EquipGrade;
    public Text mt_UseType;
    public Text mt_SellCount;
    public Text mt_Max;
    public Text[] mt_MainStat;
    public Text mt_SubStat;

    public ButtonSound m_ReinforceBtn;
    public ButtonSound m_GradeUpgradeBtn;
    public GameObject[] mg_EquipSubMenu;

    public Text[] mt_Options;
    public Image[] mi_OptionGradeBG;
    public Text[] mt_OptionGrade;

    public UIProgressBar m_ProgressBar;
    public Text mt_ReinforceCount;
    public Text mt_Exp;

    public GameObject mg_Equip;
    public GameObject mg_NoEquip;

    public ProtoEquip m_ProtoEquip;
    private long mi_SelectSlotKey;

    public void Setting(ProtoEquip pe) {
        // Stored even for empty equipment, so the click handlers always act on the last equipment
        // passed in.
        m_ProtoEquip = pe;

        // Both states are hidden first, and then exactly one of them is re-shown.
        mg_Equip.SetActive(false);
        mg_NoEquip.SetActive(false);

        if(m_ProtoEquip.Vnum == 0) {
            mg_NoEquip.SetActive(true);
            return;
        }

        mg_Equip.SetActive(true);

        mt_EquipName.text = m_ProtoEquip.equipElement.EquipName;
        mt_EquipGrade.text = EpicTales.s_Instance.getGradeText(m_ProtoEquip.equipElement.EquipGrade);
        setUseType();
        mt_SellCount.text = m_ProtoEquip.equipElement.EquipSellMoney.ToString();
        mi_EquipIcon.sprite = EpicTales.s_Instance.getEquipIcon(m_ProtoEquip.equipElement.EquipIcon);

        // Cleared first so rows not filled below do not keep stats from the previous equipment.
        for (int i = 0; i < mt_MainStat.Length; i++) {
            mt_MainStat[i].text = string.Empty;
        }
        
        // Captured at Setting time rather than at sale time; the empty-equipment return above
        // skips this line, so the key then keeps its previous value.
        mi_SelectSlotKey = UIManager.s_Instance.m_HeroPlaceMenu.m_SelectEquipKey;

        var stat = m_ProtoEquip.GetMainEquipStat();

        // Row order follows the dictionary's key enumeration, and stats beyond the number of text
        // rows are dropped.
        var list = new List<eAbilityType>(stat.Keys);

        for(int i = 0; i < list.Count; i++) {
            if (i >= mt_MainStat.Length) {
                break;
            }
            // Values are rounded to the nearest integer, e.g. 12.6 shows as 13.
            mt_MainStat[i].text = string.Format ("{0}<color=red> + {1} </color>", 
                                                    EpicTales.s_Instance.getAbility(list[i]),
                                                    Mathf.RoundToInt(stat[list[i]]));
        }
        mt_SubStat.text = string.Empty;
        // A sub-option type of None means there is no sub stat, and the text stays empty.
        if (m_ProtoEquip.equipElement.equipSubOption.abilityType != eAbilityType.None ) {
            mt_SubStat.text = string.Format("{0}<color=blue> + {1}</color>",
                                                    EpicTales.s_Instance.getAbility(m_ProtoEquip.equipElement.equipSubOption.abilityType),
                                                    m_ProtoEquip.equipElement.equipSubOption.abilityInitValue);
        }
    }

    private void setUseType() {
        // Three cases are handled: 999 with All gives a fixed translated string, 999 with a
        // specific class gives the class name, and a specific hero with All gives that hero's
        // name; a specific hero with a specific class leaves the previous text unchanged.
        if (m_ProtoEquip.equipElement.EquipUseHero == 999 && m_ProtoEquip.equipElement.EquipUseClass == eHeroClass.All) {
            mt_UseType.text = Translation.GetStr(454);
        } else if (m_ProtoEquip.equipElement.EquipUseHero == 999 && m_ProtoEquip.equipElement.EquipUseClass != eHeroClass.All) {
            mt_UseType.text = EpicTales.s_Instance.getClass(m_ProtoEquip.equipElement.EquipUseClass);
        } else if(m_ProtoEquip.equipElement.EquipUseHero != 999 && m_ProtoEquip.equipElement.EquipUseClass == eHeroClass.All) {
            mt_UseType.text = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_ProtoEquip.equipElement.EquipUseHero].heroName;
        }
    }

    /// <summary>
    /// Sells a quantity of 1 of this Vnum using the slot key captured in Setting.
    /// </summary>
    public void ClickSell() {
        // The last two arguments name the object and the method to call once the sale completes:
        // the hero menu, which empties the slot.
        UIManager.s_Instance.SellItem(m_ProtoEquip.Vnum, 1,
        mi_SelectSlotKey,
        UIManager.s_Instance.m_HeroPlaceMenu.gameObject,
        "DeleteNowSelectEquip");
    }

    public void ClickOptionAdd() {
    }

    public void ClickUpgrade() {
       
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.EquipUpgradePopup);
        UIManager.s_Instance.m_EquipUpgradePopup.SettingPopup(m_ProtoEquip);
    }
    public void ClickGetInfo() {
        // Index 1 is shown and every other sub-menu is hidden.
        for (int i = 0; i < mg_EquipSubMenu.Length; i++) {
            if (i == 1) {
                mg_EquipSubMenu[i].SetActive(true);
            } else {
                mg_EquipSubMenu[i].SetActive(false);
            }
        }
    }

    public void ClickItemInfo() {
        // Index 0 is shown and every other sub-menu is hidden.
        for(int i = 0; i < mg_EquipSubMenu.Length; i++) {
            if(i == 0) {
                mg_EquipSubMenu[i].SetActive(true);
            }else {
                mg_EquipSubMenu[i].SetActive(false);
            }
        }
    }

    public void DeleteMaterialEquipItems(List<long> keys, eInvenSlot kind) {
    }
}

/*
 * Popup that shows one equipment item's name, grade, icon, main stats and sub option. SettingPopup
 * fills it from a ProtoEquip, and any left mouse button release while it is active closes it.
 */
using UnityEngine;

using UnityEngine.UI;


/// <summary>
/// 보관함 내 아이템 상세보기 팝업
/// </summary>
/// 
public class InvenItemInfoPopup : MonoBehaviour
{
    public Image mi_EquipIcon;
    public Text mt_EquipName;
    public Text mt_EquipGrade;

    // 메인 스탯
    public Text mt_Max;
    public Text[] mt_MainStat;
    // 서브 스테이더 하나만 생성
    public Text mt_SubStat;

    // 추가 옵션
    public Text[] mt_Options;
    public Image[] mi_OptionGradeBG;
    public Text[] mt_OptionGrade;
    public UIProgressBar m_ProgressBar;

    public Text mt_ReinforceCount;
    public Text mt_Exp;

    public Text mt_EquipBtnText;

    ProtoEquip m_ProtoEquip;
    long mi_SelectSlotKey;


    public void ClickHide()
    {
        gameObject.SetActive(false);
    }

    public void ClickChange()
    {
        gameObject.SetActive(false);
    }

    public void SettingPopup(ProtoEquip pe, long equipkey)
    {
        m_ProtoEquip = pe;

        mt_EquipName.text = m_ProtoEquip.equipElement.EquipName;
        mt_EquipGrade.text = EpicTales.s_Instance.getGradeText(m_ProtoEquip.equipElement.EquipGrade);

        mi_EquipIcon.sprite = EpicTales.s_Instance.getEquipIcon(m_ProtoEquip.equipElement.EquipIcon);


        // Every main stat label is blanked first, so labels beyond this item's stat count stay
        // empty rather than showing a previous item.
        for (int count = 0; count < mt_MainStat.Length; count++)
        {
            mt_MainStat[count].text = string.Empty;
        }

        mi_SelectSlotKey = equipkey;

        System.Collections.Generic.Dictionary<eAbilityType, float> dic = m_ProtoEquip.GetMainEquipStat();
        System.Collections.Generic.List<eAbilityType> keyList = new System.Collections.Generic.List<eAbilityType>(dic.Keys);
        // Stats fill labels in the dictionary's key order, and any beyond the label count are
        // dropped. Values go through Mathf.RoundToInt, so 12.5 shows as 12 and 13.5 as 14.
        for (int count = 0; count < keyList.Count; count++)
        {
            if (count >= mt_MainStat.Length)
                break;
            mt_MainStat[count].text = string.Format("{0}<color=red> + {1} </color>", EpicTales.s_Instance.getAbility(keyList[count]), Mathf.RoundToInt(dic[keyList[count]]));
        }

        // Cleared first so an item without a sub option does not keep the previous item's text;
        // the sub value is shown unrounded.
        mt_SubStat.text = string.Empty;

        // 보조 옵션 존재
        if (m_ProtoEquip.equipElement.equipSubOption.abilityType != eAbilityType.None)
        {
            mt_SubStat.text = string.Format("{0}<color=blue> + {1}</color>", EpicTales.s_Instance.getAbility(m_ProtoEquip.equipElement.equipSubOption.abilityType), m_ProtoEquip.equipElement.equipSubOption.abilityInitValue);
        }
    }


    private void Update()
    {
        // Checked every frame, so a release anywhere, inside or outside the popup, hides it.
        if (Input.GetMouseButtonUp(0))
        {
            ClickHide();
        }
    }

}

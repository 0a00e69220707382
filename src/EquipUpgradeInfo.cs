/*
 * Fills one equipment card: icon, grade, name, main stats and sub stat. SettingEquip draws an
 * existing ProtoEquip as it is, including its upgrade level and grade color. SettingInfo serves
 * the upgrade preview and draws one side of it. For the current side it uses the passed-in
 * equipment. For the upgraded side it builds a fresh ProtoEquip from the element table by vnum.
 * Both methods clear the main-stat labels before filling them and end by calling OptionSetting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipUpgradeInfo : UnityEngine.MonoBehaviour
{
	public Image mi_EquipIcon;
	public Text mt_EquipName;
	public Text mt_EquipGrade;
	public Text[] mt_MainStat;
	public Text mt_SubStat;


    private int mi_Vnum;
    private EquipElement m_EquipElement;
    private EquipElement m_BeforeEquipElement;
    private ProtoEquip m_ProtoEquip;
    private ProtoEquip m_BeforeProtoEquip;

    /// <summary>
    /// True when this card shows the equipment after the upgrade; SettingInfo uses it to choose
    /// where the data comes from.
    /// </summary>
    private bool m_isNextEquipInfo; 

    public void SettingEquip(ProtoEquip pe)
	{
        m_ProtoEquip = pe;
        mi_Vnum = m_ProtoEquip.Vnum;

		mi_EquipIcon.sprite = EpicTales.s_Instance.getEquipIcon ( m_ProtoEquip.equipElement.EquipIcon);

		// 등급에 맞는 스크립트 연동
		mt_EquipGrade.text = EpicTales.s_Instance.getGradeText(m_ProtoEquip.equipElement.EquipGrade);
		mt_EquipGrade.color = EpicTales.s_Instance.getGradeColor ( m_ProtoEquip.equipElement.EquipGrade);

        //강화 수치 추가
        if (m_ProtoEquip.totalUpgrade > 0)
        {
            // Adds a colored "+N" to the name only for upgraded gear; for example, totalUpgrade 3
            // gives "Name +3", and 0 gives the bare name.
            mt_EquipName.text = string.Format("{0} <color=#FFC600>+{1}</color>", Translation.GetStr(m_ProtoEquip.equipElement.EquipNameID), m_ProtoEquip.totalUpgrade);               
        }
        else
            mt_EquipName.text = Translation.GetStr(m_ProtoEquip.equipElement.EquipNameID);

        //메인스탯 표시
        for (int i = 0; i < mt_MainStat.Length; ++i)
            mt_MainStat[i].text = string.Empty;

        // Fills labels in the order of the main-stat dictionary's keys. Stats beyond the number of
        // labels are dropped, and unused labels stay empty from the clearing loop.
        int iCounter = 0;
        List<eAbilityType> oList = new List<eAbilityType>(m_ProtoEquip.GetMainEquipStat().Keys);

        for (int i = 0; i < oList.Count; ++i)
        {
            if (iCounter >= mt_MainStat.Length)
                break;

            float fMainstatValue = m_ProtoEquip.GetMainEquipStat()[oList[i]];
            // Mathf.RoundToInt sends halves to the even number, so 12.5 shows as 12 and 13.5 as
            // 14.
            mt_MainStat[iCounter].text = string.Format("{0}<color=red> + {1} </color>", EpicTales.s_Instance.getAbility(oList[i]), Mathf.RoundToInt(fMainstatValue));
            iCounter++;
        }

        // 부가 스탯이 존재할 경우 표시
        if (m_ProtoEquip.equipElement.equipSubOption.abilityType != eAbilityType.NONE)
		{
			// A sub stat shows only when its type is not NONE; the value shown is the element's
			// initial value, rounded.
			mt_SubStat.text = string.Format("{0} +{1}", EpicTales.s_Instance.getAbility (m_ProtoEquip.equipElement.equipSubOption.abilityType), Mathf.RoundToInt ( m_ProtoEquip.equipElement.equipSubOption.abilityInitValue));
		}
		else
			mt_SubStat.text = string.Empty;

        OptionSetting();

    }

    /// <summary>
    /// vnum picks the element for the upgraded side. For the current side, beforeProtoEquip
    /// replaces the freshly built ProtoEquip, so it must not be null then.
    /// </summary>
    public void SettingInfo(int vnum, bool isNextEquipInfo, ProtoEquip beforeProtoEquip = null)
    {
        m_ProtoEquip = new ProtoEquip();
        m_BeforeProtoEquip = beforeProtoEquip;
        m_isNextEquipInfo = isNextEquipInfo;

        m_ProtoEquip.Vnum = mi_Vnum = vnum;

        //장비 강화전 장비 셋팅
        if(!m_isNextEquipInfo)
        {
            m_ProtoEquip = beforeProtoEquip;
            m_EquipElement = m_ProtoEquip.equipElement;
        }

        // 강화 후 장비 셋팅
        else
        {
            // Looks up the target element by vnum; EquipUpgradePopup passes the current item's
            // EquipParentID here.
            m_EquipElement = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[mi_Vnum];
            m_ProtoEquip.equipElement = m_EquipElement;
        }
        

        mi_EquipIcon.sprite = EpicTales.s_Instance.getEquipIcon(m_EquipElement.EquipIcon);

        // This path writes EquipName as stored, while SettingEquip translates EquipNameID instead.
        mt_EquipName.text = m_EquipElement.EquipName;
        mt_EquipGrade.text = EpicTales.s_Instance.getGradeText(m_EquipElement.EquipGrade);

        //메인스탯 표시
        for (int i = 0; i < mt_MainStat.Length; ++i)
            mt_MainStat[i].text = string.Empty;

        int iCounter = 0;
        List<eAbilityType> oList = new List<eAbilityType>(m_ProtoEquip.GetMainEquipStat().Keys);

        for (int i = 0; i < oList.Count; ++i)
        {
            if (iCounter >= mt_MainStat.Length)
                break;

            float fMainstatValue = m_ProtoEquip.GetMainEquipStat()[oList[i]];
            mt_MainStat[iCounter].text = string.Format("{0}<color=red> + {1} </color>", EpicTales.s_Instance.getAbility(oList[i]), Mathf.RoundToInt(fMainstatValue));
            iCounter++;
        }

        //이후 아이템
        if(m_isNextEquipInfo)
        {
            if (m_ProtoEquip.equipElement.equipSubOption.abilityType != eAbilityType.NONE) 
            {
                mt_SubStat.text = string.Format("{0} +{1}", EpicTales.s_Instance.getAbility(m_ProtoEquip.equipElement.equipSubOption.abilityType), Mathf.RoundToInt(m_ProtoEquip.equipElement.equipSubOption.abilityInitValue));
            }
            else
                mt_SubStat.text = string.Empty;
        }
        //기존 아이템
        else
        {
            if (m_ProtoEquip.equipElement.equipSubOption.abilityType != eAbilityType.NONE)
            {
                // On the current side m_ProtoEquip and m_BeforeProtoEquip are the same object, so
                // either one yields the same sub stat.
                mt_SubStat.text = string.Format("{0} +{1}", EpicTales.s_Instance.getAbility(m_BeforeProtoEquip.equipElement.equipSubOption.abilityType), Mathf.RoundToInt(m_BeforeProtoEquip.equipElement.equipSubOption.abilityInitValue));
            }
            else
                mt_SubStat.text = string.Empty;
        }

        OptionSetting();
    }

    public void OptionSetting()
	{


	}


}

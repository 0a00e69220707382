/*
 * Shows a side-by-side upgrade preview of one piece of equipment. SettingPopup gives the same
 * ProtoEquip to two EquipUpgradeInfo cards: one draws it as it is now, and the other draws the
 * element named by its EquipParentID. ClickGradeUpgrade raises a state flag, and while it is set
 * HidePopup returns without closing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using 	UnityEngine.UI;
// UIPopup을 상속받기
public class EquipUpgradePopup : UIPopup
{
    public EquipUpgradeInfo m_NowEquipInfo;
    public EquipUpgradeInfo m_NextEquipInfo;
    
	public Text mt_GradeUpgradeMoney;

    public Text mt_BaseEssenceCount;
    public Text mt_SpecialEssenceCount;

	public ButtonSound m_GradeUpgradeBtn;

    public GameObject mg_SpecialEssence;   //특별강화석 아이템

    /// <summary>
    /// Set by ClickGradeUpgrade and checked by both HidePopup and ClickGradeUpgrade; nothing shown
    /// here clears it.
    /// </summary>
    private bool mb_GradeUpgradeState = false;

    private int BaseEssenceCount;        //기본강화석 아이템 필요수

    private ProtoEquip m_ProtoEquip;
	private EquipUpgradeElement m_EquipUpgradeElement;

    public void HidePopup()
    {        
        if(mb_GradeUpgradeState)
            return;

        UIManager.s_Instance.HidePopup(POPUPNAME_E.EquipUpgradePopup); 
    }

    //슬롯에서 데이터 참조
    public void SettingPopup(ProtoEquip pe)
    {
        m_ProtoEquip = pe;
        m_NowEquipInfo.SettingInfo(m_ProtoEquip.Vnum, false, m_ProtoEquip);
        // The next card takes the parent ID as its vnum, so the upgrade target is whatever element
        // EquipParentID names.
        m_NextEquipInfo.SettingInfo(m_ProtoEquip.equipElement.EquipParentID, true, m_ProtoEquip);
    }

	public void ClickGradeUpgrade()
	{
		if(mb_GradeUpgradeState)
			return;

        mb_GradeUpgradeState = true;
    }


}

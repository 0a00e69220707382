/*
 * Grade-up version of the equipment comparison. It shows the current and next items, plus the next
 * item's icon looked up by its Vnum. Setting the next item also ends the tutorial when it is at
 * step 5, 9 or 11. Closing opens the equip menu's hero upgrade prompt, but only while that menu is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroPlaceEquipGradeUpPopup : UIPopup 
{
	public EquipUpgradeInfo m_NowEquipInfo;
	public EquipUpgradeInfo m_NextEquipInfo;
	public Image mi_Equip;
	
	ProtoEquip m_ProtoEquip;
	ProtoEquip m_NextProtoEquip;

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.HeroPlaceEquipGradeUpPopup);
		
		if(UIManager.s_Instance.m_HeroEquipMenu.gameObject.activeSelf) UIManager.s_Instance.m_HeroEquipMenu.ShowHeroUpGradeAskPopup();
	}

	public void SettingPopup()
	{
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)eUISound.EquipmentGradeUp, -1);
	}

	public void setNowEquip(ProtoEquip pe)
	{
		m_ProtoEquip = pe;
		m_NowEquipInfo.SettingEquip(m_ProtoEquip);
	}

	public void setNextEquip(ProtoEquip pe)
	{
		m_NextProtoEquip = pe;
		m_NextEquipInfo.SettingEquip(m_NextProtoEquip);

		// pe.Vnum must be a key in equipElementDic, or the lookup throws.
		EquipElement eTemp = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[pe.Vnum];
		mi_Equip.sprite = EpicTales.s_Instance.getEquipIcon(eTemp.EquipIcon);

		// Started on the EpicTales instance, so this coroutine keeps running after the popup is
		// hidden.
		if(EpicTales.IsTutorial(5)) // 튜토리얼 퀘스트 일경우
		{
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
		}
		else if(EpicTales.IsTutorial(9)) // 튜토리얼 퀘스트 일경우
		{
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
		}
		else if(EpicTales.IsTutorial(11)) // 튜토리얼 퀘스트 일경우
		{
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
		}
	}

	public void ClickClose()
	{
		HidePopup();
	}
}

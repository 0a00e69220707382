/*
 * Shows an equipment item before and after reinforcement. The caller sets the two items with
 * setNowEquip and setNextEquip. Setting the next item also ends the tutorial when it is at step 4,
 * 8 or 10. Closing reopens the equip menu's grade-up prompt, but only while that menu is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroEquipReinforcePopup : UIPopup 
{
	public EquipUpgradeInfo m_NowEquipInfo;
	public EquipUpgradeInfo m_NextEquipInfo;
	
	ProtoEquip m_ProtoEquip;
	ProtoEquip m_NextProtoEquip;

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.HeroEquipReinforcePopup);
		
		if(UIManager.s_Instance.m_HeroEquipMenu.gameObject.activeSelf) UIManager.s_Instance.m_HeroEquipMenu.ShowEquipGradeUpAskPopup();
	}

	/// <summary>
	/// Only plays the sound; the shown items come from setNowEquip and setNextEquip.
	/// </summary>
	public void SettingPopup(bool GradeUp)
	{
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)eUISound.EquipmentInto, -1);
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

		// The coroutine is started on the EpicTales instance, so hiding this popup does not stop
		// it.
		if(EpicTales.IsTutorial(4)) // 튜토리얼 퀘스트 일경우
		{
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
		}
		else if(EpicTales.IsTutorial(8)) // 튜토리얼 퀘스트 일경우
		{
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
		}
		else if(EpicTales.IsTutorial(10)) // 튜토리얼 퀘스트 일경우
		{
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
		}
	}

	public void ClickClose()
	{
		HidePopup();
	}
}

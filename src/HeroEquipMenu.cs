using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The equipment view that opens over the hero place menu for one hero and one equipment slot. The
/// material list shows the selected equipment first and then the materials picked down its recipe;
/// the reinforce step shows the equipment now and one upgrade further, and closing that asks about
/// the grade-up.
/// </summary>
public class HeroEquipMenu : UIMenu
{
	public MaterialInfo m_MaterialInfo;

	BaseObj m_BaseObj;
	int mi_SelectEquipSlot = 0;

	public void HideMenu()
	{
		Hide();
	}

	/// <summary>
	/// A slot of -1 keeps the slot chosen before.
	/// </summary>
	public void SettingMenu(BaseObj bo, int equipSlot)
	{
		m_BaseObj = bo;
		if (equipSlot >= 0)
			mi_SelectEquipSlot = equipSlot;

		EquipInfoSetting();
	}

	public void SelectEquip(int equipSlot)
	{
		mi_SelectEquipSlot = equipSlot;
		EquipInfoSetting();
	}

	public int getSelectEquipSlotIndex()
	{
		return mi_SelectEquipSlot;
	}

	public void EquipInfoSetting()
	{
		m_MaterialInfo.m_HeroEquipMenuMaterialList.EquipSetting(m_BaseObj.equipSlot[mi_SelectEquipSlot]);
	}

	/// <summary>
	/// How many of the item the next upgrade of the selected equipment takes; 0 when it takes none.
	/// </summary>
	public int GetMaterialNumIdx(int itemId)
	{
		ProtoEquip pe = m_BaseObj.equipSlot[mi_SelectEquipSlot];
		if (pe.equipElement.EquipUpgradeInfoList.Count <= pe.totalUpgrade)
			return 0;

		int count = 0;
		List<ItemMakeInfo> materials = pe.equipElement.EquipUpgradeInfoList[pe.totalUpgrade].EquipUpgradeMaterialList;
		for (int i = 0; i < materials.Count; i++)
		{
			if (materials[i].materialID == itemId)
				count += materials[i].quantity;
		}
		return count;
	}

	public void ClickMaterial(int index)
	{
		m_MaterialInfo.m_HeroEquipMenuMaterialList.ClickMaterial(index);
	}

	/// <summary>
	/// Picks the saved material path again, in order.
	/// </summary>
	public void SetSaveClickMaterial(List<int> materialIndexList)
	{
		for (int i = 0; i < materialIndexList.Count; i++)
		{
			ClickMaterial(materialIndexList[i]);
		}
	}

	public void ClickReinforce()
	{
		ProtoEquip pe = m_BaseObj.equipSlot[mi_SelectEquipSlot];
		ProtoEquip next = new ProtoEquip(pe.Vnum);
		next.totalUpgrade = pe.totalUpgrade + 1;
		next.SetUpdateEquipStat();

		UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroEquipReinforcePopup);
		UIManager.s_Instance.m_HeroEquipReinforcePopup.SettingPopup(false);
		UIManager.s_Instance.m_HeroEquipReinforcePopup.setNowEquip(pe);
		UIManager.s_Instance.m_HeroEquipReinforcePopup.setNextEquip(next);
	}

	/// <summary>
	/// Asks only for equipment that has a next grade (EquipParentID).
	/// </summary>
	public void ShowEquipGradeUpAskPopup()
	{
		ProtoEquip pe = m_BaseObj.equipSlot[mi_SelectEquipSlot];
		if (pe.equipElement.EquipParentID <= 0)
			return;

		int gold = 0;
		List<int> goldList = EpicTales.s_Instance.m_protoDataMgr.equipReinforcementGoldElementDic[pe.equipElement.EquipGrade].reinforcementGold;
		if (pe.totalUpgrade < goldList.Count)
			gold = goldList[pe.totalUpgrade];

		UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroEquipGardeUpAskPopup);
		UIManager.s_Instance.m_HeroEquipGradeUpAskPopup.SettingPopup(pe.Vnum, pe.equipElement.EquipParentID, gold);
	}

	public void ShowHeroUpGradeAskPopup()
	{
		UIManager.s_Instance.m_HeroPlaceMenu.ShowHeroUpGradeAskPopup();
	}
}

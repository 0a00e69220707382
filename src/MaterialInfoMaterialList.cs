/*
 * Fills ingredient icons for a piece of equipment's next upgrade. Setting stores the equipment,
 * and ListSetting reads the upgrade entry at index totalUpgrade, showing one icon for each image
 * slot. Once totalUpgrade reaches the number of upgrade entries, nothing is drawn. ClickMaterial
 * redraws the same list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;


public class MaterialInfoMaterialList : MonoBehaviour {

    public Image[]		mi_MaterialIcon;
	public Text[]		mt_MaterialCount;
	BaseObj				m_BaseObj;

	HeroElement			m_HeroElement;

	ProtoEquip			m_ProtoEquip;


	ItemElement			m_ItemElement;

	public void Setting( ProtoEquip pe ) {
		m_ProtoEquip = pe;
		ListSetting ();
	}
	void ListSetting() {
		int totalUpgrade = m_ProtoEquip.totalUpgrade;
		if (totalUpgrade >= m_ProtoEquip.equipElement.EquipUpgradeInfoList.Count) {
			return;
		}
		EquipUpgradeMaterial eum = m_ProtoEquip.equipElement.EquipUpgradeInfoList [totalUpgrade];
		m_ItemElement = new ItemElement ();

		for (int i = 0; i < mi_MaterialIcon.Length; i++) {
			ItemMakeInfo eui = eum.EquipUpgradeMaterialList [i];
			ItemElement element = EpicTales.s_Instance.m_protoDataMgr.itemElementDic [eui.materialID];
			mi_MaterialIcon [i].sprite = EpicTales.s_Instance.getItemIcon (element.ItemIcon);
		}
	}

	public void ClickMaterial(int Index) {
		ListSetting ();
	}
}

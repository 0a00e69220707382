using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The kept legend equipment of the selected hero, shown in the keep menu; its reinforce button opens the
/// legend equipment reinforce popup.
/// </summary>
public class HeroEquipLegendEquip : MonoBehaviour
{
	public Image mi_EquipIcon;
	public Image mi_EquipGrade;
	public Text mt_EquipName;
	public UIImageFont mt_EquipReinforce;

	ProtoEquip m_ProtoEquip;

	public void Setting(ProtoEquip equip)
	{
		m_ProtoEquip = equip;
		mi_EquipIcon.sprite = EpicTales.s_Instance.getEquipIcon(equip.equipElement.EquipIcon);
		mi_EquipGrade.sprite = EpicTales.s_Instance.getHeroGradeIcon(equip.equipElement.EquipGrade);
		mt_EquipName.text = Translation.GetStr(equip.equipElement.EquipNameID);

		// As in the keep cell, the upgrade count shows only above 0.
		mt_EquipReinforce.gameObject.SetActive(equip.totalUpgrade > 0);
		if (equip.totalUpgrade > 0)
			mt_EquipReinforce.SetText(equip.totalUpgrade.ToString());
	}

	public void ClickReinforce()
	{
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.LegendEquipReinforcePopup, false);
		UIManager.s_Instance.m_LegendEquipReinforcePopup.SettingPopup(m_ProtoEquip);
	}
}

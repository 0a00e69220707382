/*
 * Shows one equipment item in the inventory. Setting resolves the item's equipment record and the
 * hero it belongs to, then fills the icons, name, count, sell price and grade. AbilitySetting
 * writes the stat lines. The sell button passes the stored item to the item sell popup; the equip
 * button does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class InventoryEquipItem : MonoBehaviour {
	public Image mi_EquipIcon;
	public Image mi_HeroIcon;
	public Text mt_EquipName;
	public Text mt_HaveCount;
	public Text mt_Sell;
	public Text mt_Grade;//등급
	public Text[] mt_MainStat;
	public Text mt_SubStat;
	
	ProtoItem m_ProtoItem;
	EquipElement m_EquipElement;
	HeroElement m_Heroelement;
	public void Setting(ProtoItem pi)
	{
		m_ProtoItem = pi;
		
		m_EquipElement = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[m_ProtoItem.itemElement.EquipId];
		m_Heroelement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_EquipElement.EquipUseHero];
		
		mi_EquipIcon.sprite = EpicTales.s_Instance.getEquipIcon(m_EquipElement.EquipIcon);
		mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(m_Heroelement.heroIcon);
		mt_EquipName.text = Translation.GetStr(m_EquipElement.EquipNameID);
		
		mt_HaveCount.text = string.Format("x{0}",pi.Count);
		
		mt_Sell.text = pi.itemElement.Sell.ToString();
		
		mt_Grade.text = m_EquipElement.EquipGrade.ToString();
		
		AbilitySetting();
	}
	void AbilitySetting()
	{	
		// Every main label is cleared first, so labels that receive no option stay blank.
		for(int i = 0 ; i < mt_MainStat.Length; i++)
		{
			mt_MainStat[i].text = string.Empty;
		}
		
		
		int tmpCount = 0;
		// Main options of type None are skipped, and the rest fill labels from the top with values
		// rounded to the nearest integer. For example, options None and 12.6 fill only the first
		// label, with +13.
		for(int i = 0 ; i < m_EquipElement.equipMainOption.Length; i++)
		{
			if(m_EquipElement.equipMainOption[i].abilityType == eAbilityType.None)
				continue;
			
			mt_MainStat[tmpCount].text = string.Format("{0}<color=red> + {1} </color>", EpicTales.s_Instance.getAbility(m_EquipElement.equipMainOption[i].abilityType),Mathf.RoundToInt(m_EquipElement.equipMainOption[i].abilityInitValue));
			tmpCount ++;
		}
		
		if(m_EquipElement.equipSubOption.abilityType != eAbilityType.None)
		{
			mt_SubStat.text = string.Format("{0} +{1}",EpicTales.s_Instance.getAbility( m_EquipElement.equipSubOption.abilityType),Mathf.RoundToInt(m_EquipElement.equipSubOption.abilityInitValue));
		}
		else
		{
			mt_SubStat.text = string.Empty;
		}
		
		
	}
	
	public void ClickEquip()
	{
	}
	public void ClickSell()
	{
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.ItemSellPopup,false);
		UIManager.s_Instance.m_ItemSellPopup.SettingPopup(m_ProtoItem);
	}
}

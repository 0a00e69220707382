/*
 * Shows a hero's thirteen stats as rows of a localized name and a value, using the hero passed to
 * SettingAbility and drawing the rows again each time the panel is re-enabled. On every refresh it
 * first calls SetUpdateCharStat on the BaseObj, then writes each row from heroOriginStatus and
 * heroAddStatus. A row gets a coloured "+bonus" suffix when its bonus is positive. Both text
 * arrays need at least thirteen entries, and ClickHide closes the panel only while the hero-place
 * menu is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroPlaceHeroAbilityInfo : MonoBehaviour {

	public UnityEngine.UI.Text[] mt_AbilityName;
	public UnityEngine.UI.Text[] mt_Ability;
	/// <summary>
	/// Stays null until SettingAbility runs, and OnEnable uses that to skip drawing the rows before
	/// any hero is set.
	/// </summary>
	private BaseObj m_BaseObj;

	/// <summary>
	/// Re-enabling the panel draws the rows again for the last hero that was set, so values changed
	/// while it was hidden are shown.
	/// </summary>
	void OnEnable(){
		if(m_BaseObj != null){
			// SetUpdateCharStat must come before AbilitySetting, which reads heroOriginStatus and
			// heroAddStatus right after.
			m_BaseObj.SetUpdateCharStat();
			AbilitySetting();
		}
	}

	public void SettingAbility(BaseObj bo){
		m_BaseObj = bo;
		m_BaseObj.SetUpdateCharStat();
		AbilitySetting();
	}

	/// <summary>
	/// Index i of mt_AbilityName and mt_Ability forms one row, and the row order is fixed here.
	/// Values go through Mathf.RoundToInt: a base HitPoint of 1200.4 with a bonus of 150 shows
	/// "1200 &lt;color=#FFDC14&gt;+150&lt;/color&gt;".
	/// </summary>
	void AbilitySetting(){
		string sValue;

		mt_AbilityName[0].text = EpicTales.s_Instance.getAbility(eAbilityType.HitPoint);			
		// Only a bonus above zero adds the suffix, so a zero or negative bonus shows the base
		// alone. The format "{0}" ignores the unused second argument.
		sValue = (m_BaseObj.heroAddStatus.HitPoint > 0)? "{0} <color=#FFDC14>+{1}</color>" : "{0}";	
		mt_Ability[0].text = string.Format(sValue, Mathf.RoundToInt(m_BaseObj.heroOriginStatus.HitPoint),  Mathf.RoundToInt(m_BaseObj.heroAddStatus.HitPoint));

		mt_AbilityName[1].text = EpicTales.s_Instance.getAbility(eAbilityType.AttackDamage);
		sValue = (m_BaseObj.heroAddStatus.AttackDamage > 0)? "{0} <color=#FFDC14>+{1}</color>" : "{0}";	
		mt_Ability[1].text = string.Format(sValue, Mathf.RoundToInt(m_BaseObj.heroOriginStatus.AttackDamage),  Mathf.RoundToInt(m_BaseObj.heroAddStatus.AttackDamage));
		
		mt_AbilityName[2].text = EpicTales.s_Instance.getAbility(eAbilityType.AbilityPower);
		sValue = (m_BaseObj.heroAddStatus.AbilityPower > 0)? "{0} <color=#FFDC14>+{1}</color>" : "{0}";	
		mt_Ability[2].text = string.Format(sValue, Mathf.RoundToInt(m_BaseObj.heroOriginStatus.AbilityPower),  Mathf.RoundToInt(m_BaseObj.heroAddStatus.AbilityPower));		
				
		mt_AbilityName[3].text = EpicTales.s_Instance.getAbility(eAbilityType.Armor);
		sValue = (m_BaseObj.heroAddStatus.Armor > 0)? "{0} <color=#FFDC14>+{1}</color>" : "{0}";	
		mt_Ability[3].text = string.Format(sValue, Mathf.RoundToInt(m_BaseObj.heroOriginStatus.Armor),  Mathf.RoundToInt(m_BaseObj.heroAddStatus.Armor));
		
		mt_AbilityName[4].text = EpicTales.s_Instance.getAbility(eAbilityType.Resistance);
		sValue = (m_BaseObj.heroAddStatus.Resistance > 0)? "{0} <color=#FFDC14>+{1}</color>" : "{0}";	
		mt_Ability[4].text = string.Format(sValue, Mathf.RoundToInt(m_BaseObj.heroOriginStatus.Resistance),  Mathf.RoundToInt(m_BaseObj.heroAddStatus.Resistance));
		
		mt_AbilityName[5].text = EpicTales.s_Instance.getAbility(eAbilityType.HPRecovery);
		sValue = (m_BaseObj.heroAddStatus.HPRecovery > 0)? "{0} <color=#FFDC14>+{1}</color>" : "{0}";	
		mt_Ability[5].text = string.Format(sValue, Mathf.RoundToInt(m_BaseObj.heroOriginStatus.HPRecovery),  Mathf.RoundToInt(m_BaseObj.heroAddStatus.HPRecovery));
		
		mt_AbilityName[6].text = EpicTales.s_Instance.getAbility(eAbilityType.MPRecovery);
		sValue = (m_BaseObj.heroAddStatus.MPRecovery > 0)? "{0} <color=#FFDC14>+{1}</color>" : "{0}";	
		mt_Ability[6].text = string.Format(sValue, Mathf.RoundToInt(m_BaseObj.heroOriginStatus.MPRecovery),  Mathf.RoundToInt(m_BaseObj.heroAddStatus.MPRecovery));
		
		mt_AbilityName[7].text = EpicTales.s_Instance.getAbility(eAbilityType.CriticalChance);
		sValue = (m_BaseObj.heroAddStatus.CriticalChance > 0)? "{0} <color=#FFDC14>+{1}</color>" : "{0}";	
		mt_Ability[7].text = string.Format(sValue, Mathf.RoundToInt(m_BaseObj.heroOriginStatus.CriticalChance),  Mathf.RoundToInt(m_BaseObj.heroAddStatus.CriticalChance));
		
		mt_AbilityName[8].text = EpicTales.s_Instance.getAbility(eAbilityType.CriticalDamage);
		// This row is derived rather than read: base and bonus are each half of AttackDamage plus
		// CriticalDamage. For example, a base of 100 AD and 50 CD shows 100, and a bonus of 20 AD
		// and 0 CD shows +10. Either positive bonus turns the suffix on, so a 0.8 AD bonus alone
		// shows "+0".
		sValue = (m_BaseObj.heroAddStatus.CriticalDamage > 0 || m_BaseObj.heroAddStatus.AttackDamage > 0)? "{0} <color=#FFDC14>+{1}</color>" : "{0}";	
		mt_Ability[8].text = string.Format(sValue, Mathf.RoundToInt(m_BaseObj.heroOriginStatus.AttackDamage * 0.5f + m_BaseObj.heroOriginStatus.CriticalDamage),  Mathf.RoundToInt(m_BaseObj.heroAddStatus.AttackDamage * 0.5f + m_BaseObj.heroAddStatus.CriticalDamage));
		
		mt_AbilityName[9].text = EpicTales.s_Instance.getAbility(eAbilityType.ArmorPenetration);
		sValue = (m_BaseObj.heroAddStatus.ArmorPenetration > 0)? "{0} <color=#FFDC14>+{1}</color>" : "{0}";	
		mt_Ability[9].text = string.Format(sValue, Mathf.RoundToInt(m_BaseObj.heroOriginStatus.ArmorPenetration),  Mathf.RoundToInt(m_BaseObj.heroAddStatus.ArmorPenetration));
		
		mt_AbilityName[10].text = EpicTales.s_Instance.getAbility(eAbilityType.ResistReduction);
		sValue = (m_BaseObj.heroAddStatus.ResistReduction > 0)? "{0} <color=#FFDC14>+{1}</color>" : "{0}";	
		mt_Ability[10].text = string.Format(sValue, Mathf.RoundToInt(m_BaseObj.heroOriginStatus.ResistReduction),  Mathf.RoundToInt(m_BaseObj.heroAddStatus.ResistReduction));
		
		mt_AbilityName[11].text = EpicTales.s_Instance.getAbility(eAbilityType.Dodge);
		sValue = (m_BaseObj.heroAddStatus.Dodge > 0)? "{0} <color=#FFDC14>+{1}</color>" : "{0}";	
		mt_Ability[11].text = string.Format(sValue, Mathf.RoundToInt(m_BaseObj.heroOriginStatus.Dodge),  Mathf.RoundToInt(m_BaseObj.heroAddStatus.Dodge));
		
		mt_AbilityName[12].text = EpicTales.s_Instance.getAbility(eAbilityType.Hit);
		sValue = (m_BaseObj.heroAddStatus.Hit > 0)? "{0} <color=#FFDC14>+{1}</color>" : "{0}";	
		mt_Ability[12].text = string.Format(sValue, Mathf.RoundToInt(m_BaseObj.heroOriginStatus.Hit),  Mathf.RoundToInt(m_BaseObj.heroAddStatus.Hit));
	}

	/// <summary>
	/// The panel hides only when UIManager has a hero-place menu and that menu is active; otherwise
	/// the click does nothing.
	/// </summary>
	public void ClickHide(){
		if(UIManager.s_Instance.m_HeroPlaceMenu != null && UIManager.s_Instance.m_HeroPlaceMenu.gameObject.activeSelf == true){
			this.gameObject.SetActive(false);
		}
	}

}

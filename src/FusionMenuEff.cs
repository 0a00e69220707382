/*
 * Plays the fusion menu's timed effects with coroutines, toggling effect objects and pausing
 * particle emission while they run. Each effect ends by calling FusionMenuManager.SettingMenu,
 * which refreshes the counts and releases the escape lock. The Show methods store their index or
 * items in fields first, because the coroutines are started by name and read those fields.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Locus.NetMessage;
public class FusionMenuEff : MonoBehaviour
{
	public GameObject mg_BackBgCanvas;
	public GameObject mg_ExchangeWhite;
	public ParticleSystem[] m_CrystalStandEff;
	public ParticleSystem[] m_AttributeStandEff;
	public GameObject[] mg_Crystal;
	public GameObject[] mg_Attribute;
	public GameObject[] mg_ExtractionAttribute;
	public GameObject[] mg_Light;

	private int			mi_ExteractionIndex;
	private int			mi_UpgradeIndex;
	List<SvrRewardItem> mlst_SvrRewardItem;

	public void ShowExchangeEff()
	{
		StartCoroutine("coExchange");
	}	
	/// <summary>
	/// Shows the white flash for half a second, then refreshes the menu.
	/// </summary>
	IEnumerator coExchange()
	{
		mg_BackBgCanvas.SetActive(true);
		mg_ExchangeWhite.SetActive(true);

		yield return new WaitForSeconds(0.5f);

		mg_BackBgCanvas.SetActive(false);
		mg_ExchangeWhite.SetActive(false);

		UIManager.s_Instance.m_FusionMenuManager.SettingMenu();
	}

	public void ShowExtractionEff(int Index, List<SvrRewardItem> items)
	{
		mi_ExteractionIndex = Index;
		mlst_SvrRewardItem = items;
		StartCoroutine("coExtraction");
	}
	IEnumerator coExtraction()
	{	
		mg_BackBgCanvas.SetActive(true);

		
		// The slot's idle particle emission is paused while the extraction object plays and is
		// resumed after it.
		ParticleSystem.EmissionModule A_em = m_AttributeStandEff[mi_ExteractionIndex].emission;
		
		A_em.enabled = false;

		mg_ExtractionAttribute[mi_ExteractionIndex].SetActive(true);

		// After the two-second effect, the completion popup is opened with the stored rewards
		// before the menu is refreshed.
		yield return new WaitForSeconds(2.0f);

		mg_ExtractionAttribute[mi_ExteractionIndex].SetActive(false);
		A_em.enabled = true;

		mg_BackBgCanvas.SetActive(false);
		
		/// 팝업 실행
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.FusionExtractionCompletePopup, false);
		UIManager.s_Instance.m_FusionExtractionCompletePopup.SettingPopup(mlst_SvrRewardItem);
		UIManager.s_Instance.m_FusionMenuManager.SettingMenu();
		
	}

	public void ShowUpgradeEff(int Index)
	{
		mi_UpgradeIndex = Index;
		StartCoroutine("coUpgrade");
	}
	IEnumerator coUpgrade()
	{		
		mg_BackBgCanvas.SetActive(true);

		ParticleSystem.EmissionModule C_em = m_CrystalStandEff[mi_UpgradeIndex].emission;
		ParticleSystem.EmissionModule A_em = m_AttributeStandEff[mi_UpgradeIndex].emission;
		// Both this slot and the next one are used, so the index must be below the array length
		// minus one.
		ParticleSystem.EmissionModule A2_em = m_AttributeStandEff[mi_UpgradeIndex+1].emission;

		C_em.enabled = false;
		A_em.enabled = false;
		A2_em.enabled = false;

		mg_Attribute[mi_UpgradeIndex].SetActive(true);
		mg_Crystal[mi_UpgradeIndex].SetActive(true);
		mg_Light[mi_UpgradeIndex].SetActive(true);

		// The next slot's extraction object appears after 1.5 s and stays for 2 s more, so the
		// whole effect lasts 3.5 s.
		yield return new WaitForSeconds(1.5f);

		mg_ExtractionAttribute[mi_UpgradeIndex + 1].SetActive(true);

		yield return new WaitForSeconds(2.0f);

		mg_Attribute[mi_UpgradeIndex].SetActive(false);
		mg_Crystal[mi_UpgradeIndex].SetActive(false);
		mg_Light[mi_UpgradeIndex].SetActive(false);

		C_em.enabled = true;
		A_em.enabled = true;
		A2_em.enabled = true;

		mg_ExtractionAttribute[mi_UpgradeIndex + 1].SetActive(false);

		mg_BackBgCanvas.SetActive(false);

		UIManager.s_Instance.m_FusionMenuManager.SettingMenu();
	}
}

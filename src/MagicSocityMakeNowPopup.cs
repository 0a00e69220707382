/*
 * Confirmation dialog showing a gem cost with digit grouping; confirming calls MakeNow on the
 * magic society popup through UIManager, while cancel only closes.
 */
using UnityEngine;
using UnityEngine.UI;
public class MagicSocityMakeNowPopup : MonoBehaviour {
	public GameObject mg_Back ;
	public Text mt_Gem ;
	void OnEnable()
	{
		mg_Back.SetActive(true) ;
	}
	void OnDisable()
	{
		mg_Back.SetActive(false) ;
	}
	public void SettingPopup(int Gem)
	{
		mt_Gem.text = Gem.ToString("n0") ;
	}
	public void ClickCancel()
	{
		this.gameObject.SetActive(false) ;
	}
	public void ClickOk()
	{
		UIManager.s_Instance.m_MagicsocietyPopup.MakeNow() ;
		this.gameObject.SetActive(false) ;
	}
	
}

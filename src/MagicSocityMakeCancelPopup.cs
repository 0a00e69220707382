/*
 * Confirmation dialog whose backdrop shows while it is enabled; confirming calls MakeCancel on the
 * magic society popup through UIManager, then closes.
 */
using UnityEngine;
using UnityEngine.UI;
public class MagicSocityMakeCancelPopup : MonoBehaviour {
	public GameObject mg_Back ;
	void OnEnable()
	{
		mg_Back.SetActive(true) ;
	}
	void OnDisable()
	{
		mg_Back.SetActive(false) ;
	}
	public void ClickCancel()
	{
		this.gameObject.SetActive(false) ;
	}
	public void ClickOk()
	{
		UIManager.s_Instance.m_MagicsocietyPopup.MakeCancel() ;
		this.gameObject.SetActive(false) ;
	}
	
}

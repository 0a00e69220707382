/*
 * Confirmation dialog whose backdrop shows and hides with it; confirming calls the town popup's
 * HeroCancel before closing, while cancelling only closes.
 */
using UnityEngine;
using UnityEngine.UI;
public class HeroDispatchCancelPopup : MonoBehaviour {
	public GameObject mg_Back ;
	public TownPopup m_TownPopup ;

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
		if(mg_Back != null)
		{
			mg_Back.SetActive(false) ;
		}
		this.gameObject.SetActive(false) ;
	}

	public void ClickOk()
	{		
		if(mg_Back != null)
		{
			mg_Back.SetActive(false) ;
		}
		m_TownPopup.HeroCancel() ;
		this.gameObject.SetActive(false);
	}
}

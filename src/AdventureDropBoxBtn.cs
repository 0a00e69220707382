/*
 * Button for one hero step index in the adventure menu. It shows a label or a lock depending on
 * whether m_iAdventureHeroStep has reached myIdx. A click either shows a locked notice or passes
 * the index to AdventureMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdventureDropBoxBtn : MonoBehaviour
{
	public Text btnText;
	public GameObject lockImage;
	public Image btnImage;
	
	[HideInInspector] public int myIdx = 0;
	
	public void SettingBoxBtn()
	{
		SetBtnText();
		SetLockImage();
	}
	
	void SetBtnText()
	{
		btnText.text = string.Format(Translation.GetStr(4285), myIdx+1);
		// Indices up to m_iAdventureHeroStep are open, and the label shows myIdx+1. With step 2,
		// indices 0 to 2 show labels and index 3 shows the lock.
		btnText.gameObject.SetActive(EpicTales.s_Instance.m_iAdventureHeroStep >= myIdx);
	}
	
	void SetLockImage()
	{
		lockImage.SetActive(EpicTales.s_Instance.m_iAdventureHeroStep < myIdx);
	}
	
	public void ClickBoxBtn()
	{
		if(lockImage.activeSelf == true)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4300));
			return;
		}
		
		UIManager.s_Instance.m_AdventureMenu.ClickHeroStageBtn();
		// Picking the step already selected stops here once currentActNum reaches twice
		// adventureMaxActNum. Otherwise selectHeroStep is set before SelectHeroDropBox runs.
		if(myIdx == UIManager.s_Instance.m_AdventureMenu.selectHeroStep && UIManager.s_Instance.m_AdventureMenu.currentActNum >= UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum*2)
		{
			return;
		}
		
		UIManager.s_Instance.m_AdventureMenu.selectHeroStep = myIdx;
		
		UIManager.s_Instance.m_AdventureMenu.SelectHeroDropBox();
	}
}

/*
 * Fills one sub-page of the hero story screen. Four HeroStoryStageCell slots show that sub-page's
 * stages, and two labels show an exchange-coin count and the sub-page number out of three.
 * SettingPage is the entry point: it creates the tooltip once, refreshes the cells and, on
 * sub-page 1, may start a step tutorial. Each stage cell reads the sprites held here through
 * UIManager to skin its buttons and reward boxes.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using Locus.NetMessage;

public class HeroStorySecondStep : MonoBehaviour {
	public HeroStoryStageCell[] stageCellList;
	public Text heartNumText;
	public Text pageNumText;
	public Sprite disableBG;
	public Sprite enableBG;
	public Sprite lowBoxSprite;
	public Sprite midBoxSprite;
	public Sprite highBoxSprite;

	private SubInfoTooltip toolTip;

	void OnEnable()
	{
		heartNumText.text = EpicTales.s_Instance.coinExchangeDic[5].ExchangeCoin.ToString();

	}	
	public void SettingPage()
	{
		SetToolTip();
		SettingCell();
		heartNumText.text = EpicTales.s_Instance.coinExchangeDic[5].ExchangeCoin.ToString();
		pageNumText.text = string.Format("{0}/3",EpicTales.s_Instance.m_iHeroStorySubPage);
		
		if(EpicTales.s_Instance.m_iHeroStorySubPage == 1)
		{
			int page = EpicTales.s_Instance.m_iHeroStoryPage;

			int stepNum = page / 5;
			// Example: page 10 gives stepNum 2. The tutorial starts only when the page is a
			// positive multiple of five, the step is still flagged as a tutorial, and a dialogue
			// keyed 700 plus the step exists.
			if(page > 0 && page % 5 == 0 && EpicTales.IsStepTutorial(stepNum, eStageType.HeroStory) && EpicTales.s_Instance.m_protoDialogueMgr.dialogueElementDic.ContainsKey(700 + stepNum))	
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coStepTutorial(stepNum, eStageType.HeroStory));
			}
		}
	}
	public void SetToolTip()
	{
		// The tooltip is created and parented under this object only once; later calls just
		// reinitialise it.
		if(toolTip == null)
		{
			GameObject prefab = EpicTales.s_Instance.ItemInfo;
			
			GameObject newChar = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			
			toolTip = newChar.GetComponent<SubInfoTooltip>();
			toolTip.transform.parent = transform;
			toolTip.transform.localScale = Vector3.one;
		}
		
		toolTip.InitTooltip();
	}
	void SettingCell()
	{
		// Sub-page n covers stage indices (n-1)*4 to n*4-1. For example, sub-page 2 fills indices
		// 4 to 7, and i % 4 maps them onto the four cells.
		for(int i = (EpicTales.s_Instance.m_iHeroStorySubPage -1) * 4 ; i <  EpicTales.s_Instance.m_iHeroStorySubPage * 4 ; i++)
		{
			HeroStoryStageCellInfo newInfo = new HeroStoryStageCellInfo();
			newInfo.idx = i;
			stageCellList[i % 4].SettingCell(newInfo);
		}
	}
	public void ClickExchangeBtn()
	{
		UIManager.s_Instance.ShowMenu(MENUNAME_E.CoinExchangeMenu);
		UIManager.s_Instance.m_CoinExchangeMenu.ChangeCoinExchangeList(4);

	}
	 public void ClickGiveUpBtn()
	{
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroStoryGiveUpPopup,false);
		UIManager.s_Instance.m_HeroStoryGiveUpPopup.SettingPopup();
	}
}

/*
 * Lists the crown-count rewards for one hero step and lets the player cycle through steps.
 * SettingPopup takes the step from the adventure menu, then sets the level text, totals the crowns
 * earned in that step's acts, and fills the scroller with one cell info per reward entry.
 * totCrownNum and currentStep are public because each row reads them to decide its button state.
 * ShowRewardPopup creates a nested reward popup on first use, and HidePopup closes that nested
 * popup before closing this one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Locus.NetMessage;
using LitJson;


/* 
 * --------------------------------------
 * Script Explain : 크라운보상 팝업 처리
 * Date : 2014.10.10
 * --------------------------------------
 */
public class AdventureCrownRewardPopup : UIPopup {
	public ReuseableScroller rewardCellScroller;
	public Text levelText;
	
	/// <summary>
	/// Both fields are read by AdventureCrownRewardCell through UIManager; set by SettingPopup and
	/// ClickArrow.
	/// </summary>
	[HideInInspector] public int totCrownNum;
	[HideInInspector] public int currentStep;
	
	public Sprite enableBtnSprite;
	public Sprite disableBtnSprite;

	public PopupInRewardPopup rewardPopup;
	
	public void SettingPopup(){
		currentStep = UIManager.s_Instance.m_AdventureMenu.selectHeroStep;
		SetLevelText();
		SetCrownNum();
		SettingScroll();
	}

	public void HidePopup(){
		// While the nested reward popup is open, a close closes only that popup; a second close
		// hides this one.
		if(rewardPopup != null && rewardPopup.gameObject.activeSelf) {
			rewardPopup.HidePopup();
		}else {
			UIManager.s_Instance.HidePopup(POPUPNAME_E.AdventureCrownRewardPopup);
		}
	}
	
	void SetLevelText(){
		levelText.text = string.Format(Translation.GetStr(10161), currentStep + 1);
	}
	
	void SetCrownNum(){
		totCrownNum = 0;
		
		int maxActNum = UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum;
		List<int> adventureKeyList = UIManager.s_Instance.m_AdventureMenu.adventureKeyList;
		
		// The step's acts are keys maxActNum*(step+2) through maxActNum*(step+3)-1. For example,
		// maxActNum 6 and step 0 cover indices 12 to 17. ClearStar is summed over every stage of
		// those acts.
		for(int i=maxActNum * (currentStep + 2);i<maxActNum * (currentStep + 3);i++){
			List<StageElement> stageElementList = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[adventureKeyList[i]].stageElement;
			for(int j=0;j<stageElementList.Count;j++){
				totCrownNum += stageElementList[j].ClearStar;
			}
		}
	}
	
	void SettingScroll(){
		rewardCellScroller.Clear();
		// The proto table is keyed by step + 2, the same offset as the act range. idx is the list
		// position that the cell later sends to the server.
		List<AdventureHeroCrownRewardData> eventHeroCrownRewardDataList = EpicTales.s_Instance.m_protoDataMgr.adventureHeroCrownRewardElementDic[currentStep + 2].HeroCrownDataList;
		for(int i=0;i<eventHeroCrownRewardDataList.Count;i++){
			AdventureCrownRewardCellInfo tempInfo = new AdventureCrownRewardCellInfo();
			tempInfo.crownNum = eventHeroCrownRewardDataList[i].Count;
			tempInfo.cnt = eventHeroCrownRewardDataList[i].ItemCnt;
			tempInfo.vNum = eventHeroCrownRewardDataList[i].ItemID;
			tempInfo.idx = i;
			
			rewardCellScroller.Add(tempInfo);
		}
		rewardCellScroller.FocusIndex(0);
	}
	
	/// <summary>
	/// Wraps the step within 0..2: going below 0 gives 2 and going above 2 gives 0. For example,
	/// step 2 plus 1 becomes 0. Crowns are recounted before the scroll is rebuilt because new rows
	/// read totCrownNum.
	/// </summary>
	public void ClickArrow(int moveNum){
		currentStep += moveNum;
		if(currentStep < 0){
			currentStep = 2;
		}
		if(currentStep > 2){
			currentStep = 0;
		}
		
		SetCrownNum();
		SettingScroll();
		SetLevelText();
	}
	
	public void ShowRewardPopup(List<SvrRewardItem> itemList) {
		if(rewardPopup == null) {
			// Loaded from the bundle and parented here only once; later calls reactivate the same
			// instance.
			GameObject temp = BundleResources.Load("Prefabs/UI/Popup/PopupInRewardPopup") as GameObject;
			GameObject go = GameObject.Instantiate(temp) as GameObject;
			rewardPopup = go.GetComponent<PopupInRewardPopup>();
			rewardPopup.transform.SetParent(transform);
			rewardPopup.transform.localScale = Vector3.one;
			rewardPopup.transform.localPosition = Vector3.zero;
		}else {
			rewardPopup.gameObject.SetActive(true);
		}
		rewardPopup.SettingPopup(itemList, Translation.GetStr(10095), Translation.GetStr(10139));
	}
}

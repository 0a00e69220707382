/*
 * Shows the crown reward for the act currently selected in the adventure menu and claims it from
 * the game server. SettingPopup sets up the tooltip, title, crown count and item slots in that
 * order, and all of them read their state from UIManager's adventure menu. ClickRecvBtn checks the
 * claim conditions locally before it starts the request coroutine. On success the coroutine stores
 * the items, marks the reward as received, closes this popup and opens the achievement reward
 * popup with the server's result. Any other return code shows a notice or goes to the network
 * error handler.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using LitJson;
using Locus.NetMessage;

public class ActCrownRewardPopup : UIPopup {
	public Text crownNumText;
	public Text titleText;
	public AchievementRewardItem[] itemList;
	SubInfoTooltip toolTip;


	public void SettingPopup(){
		SetToolTip();
		SetTitleText();
		SetCrownNumText();
		SettingItemList();
	}

	public void HidePopup(){
		UIManager.s_Instance.HidePopup(POPUPNAME_E.ActCrownRewardPopup);
	}

	void SetToolTip(){
		if(toolTip == null){
			GameObject Temp = EpicTales.s_Instance.ItemInfo;
			GameObject go = Instantiate(Temp,Vector3.zero,Quaternion.identity) as GameObject;
			toolTip = go.GetComponent<SubInfoTooltip>();
			toolTip.transform.SetParent(transform);
			toolTip.transform.localScale = Vector3.one;
		}
		toolTip.InitTooltip();
	}

	/// <summary>
	/// The reward row is looked up by adventureKeyList[currentActNum]. ItemIDList and ItemCntList
	/// are read at the same index, so a shown slot i needs both lists to reach i. A slot is hidden
	/// when the ID list is too short or holds 0.
	/// </summary>
	void SettingItemList(){
		List<int> actKeyList = UIManager.s_Instance.m_AdventureMenu.adventureKeyList;
		int nowAct = UIManager.s_Instance.m_AdventureMenu.currentActNum;
		List<int> vnumList = EpicTales.s_Instance.m_protoDataMgr.adventureHeroActRewardElementDic[actKeyList[nowAct]].ItemIDList;
		List<int> itemCntList = EpicTales.s_Instance.m_protoDataMgr.adventureHeroActRewardElementDic[actKeyList[nowAct]].ItemCntList;

		for(int i = 0; i < itemList.Length; i++) {
			if(vnumList.Count <= i || vnumList[i] == 0) {
				itemList[i].gameObject.SetActive(false);
			}else {
				itemList[i].gameObject.SetActive(true);
				itemList[i].SettingItem(vnumList[i], itemCntList[i]);
			}
		}
	}

	void SetTitleText(){
		// Act number = currentActNum % (maxActNum * (selectHeroStep + 2)) + 1. For example, with
		// maxActNum 6, step 0 and currentActNum 14: 14 % 12 = 2, plus 1 gives 3. The step is shown
		// as selectHeroStep + 1.
		int actNum = UIManager.s_Instance.m_AdventureMenu.currentActNum % (UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum * (UIManager.s_Instance.m_AdventureMenu.selectHeroStep + 2)) + 1;
		titleText.text = string.Format(Translation.GetStr(4305), actNum, UIManager.s_Instance.m_AdventureMenu.selectHeroStep + 1);
	}

	void SetCrownNumText() {
		// The count is shown against a fixed 36, the same threshold ClickRecvBtn requires.
		crownNumText.text = string.Format("{0}/{1}", UIManager.s_Instance.m_AdventureMenu.actHeroCrownNum, 36);
	}

	public void ClickRecvBtn() {
		// The checks run in order and the first failure shows its notice and stops. There must be
		// at least 36 crowns. IsAdventureActCrownRewardRecv must return true. The selected step
		// must not be past the player's m_iAdventureHeroStep.
		if(UIManager.s_Instance.m_AdventureMenu.actHeroCrownNum < 36) {
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4303));
			return;
		}

		if(EpicTales.s_Instance.IsAdventureActCrownRewardRecv(UIManager.s_Instance.m_AdventureMenu.selectHeroStep, UIManager.s_Instance.m_AdventureMenu.currentActNum % UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum) == false) {
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10168));
			return;
		}
		
		if(UIManager.s_Instance.m_AdventureMenu.selectHeroStep > EpicTales.s_Instance.m_iAdventureHeroStep){
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4300));
			return;
		}
		
		// With no connection nothing happens and no notice is shown. The reward step sent is
		// currentActNum % maxActNum; for example, 14 % 6 = 2.
		if(NetworkMgr.IsConnected()){
			StartCoroutine(CoAdventureActCrownReward(UIManager.s_Instance.m_AdventureMenu.selectHeroStep, UIManager.s_Instance.m_AdventureMenu.currentActNum % UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum));
		}
	}

	IEnumerator CoAdventureActCrownReward(int heroStep, int rewardStep) {
		var response = NetworkMgr.GameServer.SendOPREncrypted<List<SvrRewardItem>>("sendAdventureActCrownReward", heroStep, rewardStep);
		yield return response.WaitUntilDoneWithLoadingBar();
		
		// The receipt is recorded locally right after the items are added, so later local checks
		// reject a second claim. This popup is hidden before the achievement reward popup is
		// shown.
		if(response.ReturnCode == 0){
			for(int i=0;i<response.Result.Count;i++){
				EpicTales.s_Instance.AddRewardItemToInven(response.Result[i], false);
			}
			EpicTales.s_Instance.SetAdventureActCrownRewardRecv(heroStep, rewardStep);
			HidePopup();
			
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.AchievementRewardPopup, false);
			UIManager.s_Instance.m_AchievementRewardPopup.SettingPopup(response.Result, false);
			UIManager.s_Instance.m_AdventureMenu.SetHeroCrownRewardNoti();
		}else if(response.ReturnCode == 101){
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4300));
		}else if(response.ReturnCode == 103){
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10168));
		}else if(response.ReturnCode == 17){
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4303));
		}else if(response.ReturnCode == 30){
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10114));
		}else{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}
}

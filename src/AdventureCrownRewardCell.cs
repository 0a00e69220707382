/*
 * One row of the crown reward scroll list. OnVisible stores the row's info and redraws the count,
 * the item and the claim button. The button state and the click checks read totCrownNum and
 * currentStep from UIManager's AdventureCrownRewardPopup, so that popup must have computed both
 * before rows are shown. A successful claim records the receipt, redraws this row's button and
 * asks the popup to show the rewards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using LitJson;
using Locus.NetMessage;

/* 
--------------------------------------
Script Explain : 스크롤에 들어갈 UI정보
Date : 2014.10.10
--------------------------------------
*/
public class AdventureCrownRewardCell : MonoBehaviour {
	public Text crownNumText;
    public AchievementRewardItem rewardItem;
	public Image recvBtnImage;
	public Text recvBtnText;
	public ButtonSound recvBtn;
	
	/// <summary>
	/// Set only by OnVisible; SettingCell, SettingBtn and the claim path all dereference it.
	/// </summary>
	AdventureCrownRewardCellInfo myInfo;
	/*
	-------------------------
	cell 정보 설정 및 UI 갱신
	-------------------------
	*/
	public void OnVisible(AdventureCrownRewardCellInfo info){
		myInfo = info;
		SettingCell();
	}
	
	void SettingCell(){
		crownNumText.text = myInfo.crownNum.ToString();
		rewardItem.SettingItem(myInfo.vNum, myInfo.cnt);
		SettingBtn();
	}
	
	void SettingBtn(){
		// Three states are possible. With enough crowns, an unlocked step and a claimable reward,
		// the button gets the tint transition, the enable sprite and text 6058. With enough crowns
		// and an unlocked step but a reward already taken, it gets the disable sprite and text
		// 6060. Otherwise it gets the disable sprite with text 6058.
		if(myInfo.crownNum <= UIManager.s_Instance.m_AdventureCrownRewardPopup.totCrownNum && UIManager.s_Instance.m_AdventureCrownRewardPopup.currentStep <= EpicTales.s_Instance.m_iAdventureHeroStep) {
			if(EpicTales.s_Instance.IsAdventureCrownRewardRecv(UIManager.s_Instance.m_AdventureCrownRewardPopup.currentStep, myInfo.idx) == true) {
				recvBtn.transition = Selectable.Transition.ColorTint;
				recvBtnImage.sprite = UIManager.s_Instance.m_AdventureCrownRewardPopup.enableBtnSprite;
				recvBtnText.text = Translation.GetStr(6058);
			}else {
				recvBtn.transition = Selectable.Transition.None;
				recvBtnImage.sprite = UIManager.s_Instance.m_AdventureCrownRewardPopup.disableBtnSprite;
				recvBtnText.text = Translation.GetStr(6060);
			}
		}else {
			recvBtn.transition = Selectable.Transition.None;
			recvBtnImage.sprite = UIManager.s_Instance.m_AdventureCrownRewardPopup.disableBtnSprite;
			recvBtnText.text = Translation.GetStr(6058);
		}
	}
	
	/*
	--------------------------------
	보상받기 버튼 클릭시 데이터 처리
	--------------------------------
	*/
	public void ClickRecvBtn() {
		// The same three conditions as SettingBtn; each failure returns silently, without a
		// notice.
		if(myInfo.crownNum > UIManager.s_Instance.m_AdventureCrownRewardPopup.totCrownNum) {
			return;
		}

		if(EpicTales.s_Instance.IsAdventureCrownRewardRecv(UIManager.s_Instance.m_AdventureCrownRewardPopup.currentStep, myInfo.idx) == false) {
			return;
		}
		
		if(UIManager.s_Instance.m_AdventureCrownRewardPopup.currentStep > EpicTales.s_Instance.m_iAdventureHeroStep){
			return;
		}
		
		if(NetworkMgr.IsConnected()){
			StartCoroutine(CoAdventureCrownReward());
		}
	}


	IEnumerator CoAdventureCrownReward() {
		// currentStep is read from the popup when the request is sent, and it is read again when
		// the receipt is recorded.
		var response = NetworkMgr.GameServer.SendOPREncrypted<List<SvrRewardItem>>("sendAdventureCrownReward", UIManager.s_Instance.m_AdventureCrownRewardPopup.currentStep, myInfo.idx);
		yield return response.WaitUntilDoneWithLoadingBar();
		
		if(response.ReturnCode == 0){
			for(int i=0;i<response.Result.Count;i++){
				EpicTales.s_Instance.AddRewardItemToInven(response.Result[i], false);
			}
			EpicTales.s_Instance.SetAdventureCrownRewardRecv(UIManager.s_Instance.m_AdventureCrownRewardPopup.currentStep, myInfo.idx);
			// SettingBtn runs after the receipt is recorded, so the row switches to its
			// already-received look.
			SettingBtn();
			
			UIManager.s_Instance.m_AdventureCrownRewardPopup.ShowRewardPopup(response.Result);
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
		}else{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}
}

/*
 * Drives the detail panel for one training slot: it shows the slot's hero, lets the player queue
 * extra training steps at a rising gold cost, and starts training on the server. Setup loads the
 * slot from trainingProductionDic into visibleInfo and picks a layout from its state;
 * IncTrainingStep and DecTrainingStep change destTrainingStep and goldFee together; DoTraining
 * sends them and OnRecvDoTraining writes the result back. A nested hero picker
 * (ShowHeroSelectPopup, OnSelectTrainingHero, CompleteSelect) fills a second scroller and keeps
 * the current pick in beforeSelectInfo. While a slot is training, Update refreshes the countdown
 * each frame and rebuilds the panel once time runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;
using UnityEngine.UI;

public class TrainingDetailPopup : MonoBehaviour {

	/// <summary>
	/// Number of extra steps queued in this panel; IncTrainingStep and DecTrainingStep keep goldFee
	/// in step with it.
	/// </summary>
	public int destTrainingStep;
	public Image destGuage;
	public Image trainedGuage;
	public LocalizedText trainAmountText;
	public LocalizedText trainedStatusText;
	/// <summary>
	/// Running total of gold for the queued steps. Queued step k, counting from 1, costs 500 *
	/// feeIncRatio^(k + TrainingCompletePoint - 1), truncated; with 3 points done and the default
	/// 1.08, the first step costs 500 * 1.08^3 = 629.856, added as 629.
	/// </summary>
	private int goldFee;
	public LocalizedText requireGoldFee;
	public LocalizedText requireTime;
	public float feeIncRatio = 1.08f;

	public TrainingSlotInfo visibleInfo;

	public Image heroIcon;
	public Image gradeFrame;
	public Image starIcon;
	public Image battleTypeIcon;
	public UIImageFont lvFont;
	public Text gradeText;

	public GameObject trainingBtnGroup;
	public GameObject SlotAddIconGruop;
	public GameObject SlotHeroGroup;
	public GameObject DirectHeroBtn;
	public GameObject GoTrainingBtn;
	public GameObject cancleBtn;
	public GameObject [] gradeGroup;

	public GameObject heroSelectPopup;
	public ReuseableScroller heroSelectScroll;

	void Start(){
		if(visibleInfo == null){
			visibleInfo = new TrainingSlotInfo(0);
		}
	}

	/// <summary>
	/// Set by RefreshInfo when the countdown reaches zero, and consumed by Update on a later frame
	/// once the slot is no longer in the Training state.
	/// </summary>
	bool doneDirty = false;

	/// <summary>
	/// Only a Training slot is ticked. After the countdown ends, status is reset to 0 and Setup
	/// reloads the slot from the shared dictionary, so the panel shows whatever state that gives.
	/// </summary>
	void Update(){
		if(visibleInfo != null){
			if(visibleInfo.CurrentState == TrainingSlotInfo.SlotState.Training){
				RefreshInfo();
			}else{
				if(doneDirty == true){
					doneDirty = false;
					visibleInfo.status = 0;
					Setup(visibleInfo.slotNum);
				}
			}
		}
	}

	void RefreshInfo(){
		// remainTime is compared against TimeManager.realtimeSinceStartup, so it holds an end time
		// on that clock rather than a duration.
		float getRemainTime = (visibleInfo.remainTime - TimeManager.realtimeSinceStartup);
		if (getRemainTime <= 0) {
			doneDirty = true;
			return;
		}

		requireTime.text = EpicTales.s_Instance.RemainTimeToString2 ( (int)getRemainTime);
		int tmpFee = visibleInfo.NowCompleteFee;
		// donePoint may advance by one on a frame, depending on IsTrainingOnePoint, so the counter
		// below climbs during training.
		if(visibleInfo.IsTrainingOnePoint()){
			visibleInfo.donePoint++;
		}
		trainedStatusText.text = string.Format("{0}/{1}",visibleInfo.TrainingCompletePoint,visibleInfo.maxTrainingPoint);
	}

	/// <summary>
	/// Zero is shown as a bare 0 with no plus sign.
	/// </summary>
	private void SetTrainAmountText(int destCount){
		if(destCount == 0){
			trainAmountText.text = "0";
		}else{
			trainAmountText.text = "+ "+destCount.ToString();
		}
	}

	private void SetTrainAmountText(int trainDone,int maxCount){
		if(trainDone == 0){
			trainAmountText.text = "0";
		}else{
			trainAmountText.text = string.Format("+{0} / {1}",trainDone,maxCount);
		}
	}
	
	public void Setup(int slotIndex){
		// Cost and text are reset before the slot is loaded, so nothing from an earlier slot
		// carries over.
		goldFee = 0;
		SetTrainAmountText(0);
		requireTime.text = "0";
		requireGoldFee.text = "0";
		cancleBtn.SetActive(true);
		// An existing visibleInfo is reused; in both branches it is refreshed from
		// trainingProductionDic and its remainTime is cleared.
		if(visibleInfo == null){
			visibleInfo = new TrainingSlotInfo(EpicTales.s_Instance.trainingProductionDic[slotIndex]);
			visibleInfo.remainTime = 0;
		}else{
			visibleInfo.SetProductInfo(EpicTales.s_Instance.trainingProductionDic[slotIndex]);
			visibleInfo.remainTime = 0;
		}
		destTrainingStep = visibleInfo.destTrainingPoint;
		switch(visibleInfo.CurrentState){
		case TrainingSlotInfo.SlotState.Empty:
			SlotAddIconGruop.SetActive(true);
			SlotHeroGroup.SetActive(false);
			trainingBtnGroup.SetActive(false);
			GoTrainingBtn.SetActive(false);
			DirectHeroBtn.SetActive(false);
			destGuage.fillAmount = 0;
			trainedGuage.fillAmount = 0;
			trainedStatusText.text = string.Format("{0}/{1}",0,visibleInfo.maxTrainingPoint);
			break;
		case TrainingSlotInfo.SlotState.SetTraining:
			// A slot that has a hero but is not yet training opens with one step already queued,
			// so goldFee, the gauges and the time show a cost at once.
			IncTrainingStep();
			if(!EpicTales.s_Instance.baseObjDic.ContainsKey(visibleInfo.HeroVnum)){
				EpicTales.s_Instance.setGradeSortBaseObj();
			}
			GoTrainingBtn.SetActive(true);
			DirectHeroBtn.SetActive(false);
			SlotAddIconGruop.SetActive(false);
			SlotHeroGroup.SetActive(true);
			trainingBtnGroup.SetActive(true);
			
			BaseObj setHero = visibleInfo.baseObj;
			
			SetHeroSlotInfo(setHero);
			
			// Gauge fills are fractions of maxTrainingPoint: with a maximum of 20, 5 done and 2
			// queued, the queued gauge is 7/20 = 0.35 and the trained gauge 5/20 = 0.25.
			destGuage.fillAmount = 1f/visibleInfo.maxTrainingPoint * (destTrainingStep+visibleInfo.TrainingCompletePoint);
			trainedGuage.fillAmount = 1f/visibleInfo.maxTrainingPoint * visibleInfo.TrainingCompletePoint;
			break;
		case TrainingSlotInfo.SlotState.Done:
			// A finished slot has nothing to edit here, so the panel closes immediately.
			Close();
			break;
		case TrainingSlotInfo.SlotState.Training:
			if(!EpicTales.s_Instance.baseObjDic.ContainsKey(visibleInfo.HeroVnum)){
				EpicTales.s_Instance.setGradeSortBaseObj();
			}
			trainingBtnGroup.SetActive(false);
			GoTrainingBtn.SetActive(false);
			DirectHeroBtn.SetActive(true);
			SlotAddIconGruop.SetActive(false);
			SlotHeroGroup.SetActive(true);

			BaseObj setHeroInTraining = visibleInfo.baseObj;
			SetHeroSlotInfo(setHeroInTraining);
			trainedGuage.fillAmount = 1f/visibleInfo.maxTrainingPoint * visibleInfo.TrainingCompletePoint;
			// During training the white figure is completed points plus the target points, out of
			// the maximum.
			trainedStatusText.text = string.Format("<color=#FFFFFF>{0}</color> /{1}"
			                                       ,(visibleInfo.currentCompleteTrainingPt+visibleInfo.destTrainingPoint)
			                                       ,visibleInfo.maxTrainingPoint);
			break;
		}

		// Grade boxes are hidden for a grade-0 hero and shown otherwise; a slot with HeroVnum 0
		// leaves them as they were.
		if(visibleInfo.HeroVnum != 0){
			// 필요에 따라 --> 클래스 바로 아래의 박스 감추기
			if(visibleInfo.baseObj.m_iGrade == 0){
				for(int i =0 ; i<gradeGroup.Length;i++){
					if(gradeGroup[i] != null){
						gradeGroup[i].SetActive(false);
					}
				}
			}else{
				for(int i =0 ; i<gradeGroup.Length;i++){
					if(gradeGroup[i] != null){
						gradeGroup[i].SetActive(true);
					}
				}
			}
		}
	}

	private void SetHeroSlotInfo(BaseObj setHero){
		heroIcon.sprite = EpicTales.s_Instance.getHeroIcon(setHero.heroElement.heroIcon);
		gradeFrame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(setHero.m_iUpgrade);
		battleTypeIcon.sprite = EpicTales.s_Instance.getHeroClassIcon(setHero.heroElement.heroClass);
		starIcon.sprite = EpicTales.s_Instance.getHeroGradeOneStarIcon(setHero.m_iGrade);
		lvFont.SetText(setHero.m_iHeroLevel.ToString());
		gradeText.text = setHero.m_iGrade.ToString();
	}
	
	public void SelectHero(int slotNum){
		if(visibleInfo.isTraining){
			return;
		}
	}
	
	public void DoDirectHeroPlace(){
		int setvnum = visibleInfo.HeroVnum;
		if(visibleInfo.baseObj.m_iGrade <5){
			setvnum = setvnum + 2000;
		}
		UIManager.s_Instance.m_TrainingShcoolPopup.ShowDirectHeroQuestion(setvnum);
	}

	public void IncTrainingStep(){
		BaseObj setHero = EpicTales.s_Instance.baseObjDic[visibleInfo.HeroVnum];
		// A step is added only while completed plus queued points stay under maxTrainingPoint and
		// fewer than 10 steps are queued; otherwise a notice is shown, but the display below is
		// still refreshed.
		if(visibleInfo.TrainingCompletePoint+destTrainingStep < visibleInfo.maxTrainingPoint && destTrainingStep < 10){
			// config_fee is the price of the next step and is checked against current gold before
			// anything changes, so the queued total never exceeds the gold held at the time of the
			// click.
			int config_fee = (int)(500* Mathf.Pow(feeIncRatio,(float)(destTrainingStep+1+visibleInfo.TrainingCompletePoint-1)));
			if(EpicTales.s_Instance.m_iGold < goldFee+config_fee){
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(22));
				return;
			}
			destTrainingStep++;
			visibleInfo.destTrainingPoint++;
			// After the increment this exponent equals the one used for config_fee, so the amount
			// added is exactly the amount that was checked.
			goldFee += (int)(500* Mathf.Pow(feeIncRatio,(float)(destTrainingStep +visibleInfo.TrainingCompletePoint-1)));
		}else{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(2111));
		}
		
		SetTrainAmountText(destTrainingStep);
		destGuage.fillAmount = 1f/visibleInfo.maxTrainingPoint * (destTrainingStep+visibleInfo.TrainingCompletePoint);
		trainedGuage.fillAmount = 1f/visibleInfo.maxTrainingPoint * visibleInfo.TrainingCompletePoint;
		requireGoldFee.text = (goldFee).ToString("n0");
		requireTime.text = EpicTales.s_Instance.RemainTimeToString2( visibleInfo.needTimeComplete(destTrainingStep) );
		
		trainedStatusText.text = string.Format("<color=#00FFE4>{0}</color> /{1}",visibleInfo.TrainingCompletePoint+destTrainingStep,visibleInfo.maxTrainingPoint);
		trainAmountText.text =  string.Format("+{0}/{1}",(destTrainingStep),visibleInfo.maxTrainingPoint);
	}
	
	public void DecTrainingStep(){
		BaseObj setHero = EpicTales.s_Instance.baseObjDic[visibleInfo.HeroVnum];
		// At least one step stays queued. Removal subtracts the cost of the highest step, using
		// its exponent before the decrement, which undoes the matching addition in
		// IncTrainingStep.
		if(destTrainingStep>1){
			goldFee -= (int)(500* Mathf.Pow(feeIncRatio,(float)(destTrainingStep+visibleInfo.TrainingCompletePoint-1)));
			destTrainingStep--;
			visibleInfo.destTrainingPoint--;
		}
		SetTrainAmountText(destTrainingStep);
		destGuage.fillAmount = 1f/visibleInfo.maxTrainingPoint * (destTrainingStep+visibleInfo.TrainingCompletePoint);
		trainedGuage.fillAmount = 1f/visibleInfo.maxTrainingPoint * visibleInfo.TrainingCompletePoint;
		requireGoldFee.text = (goldFee).ToString("n0");
		
		// destTrainingStep can only be 0 here if it was already 0 on entry.
		if(destTrainingStep <= 0){
			trainedStatusText.text = string.Format("<color=#FFFFFF>{0}</color>/{1}",(visibleInfo.TrainingCompletePoint),visibleInfo.maxTrainingPoint);
			requireTime.text = "0";
			trainAmountText.text =  string.Format("+{0}/{1}",(destTrainingStep),visibleInfo.maxTrainingPoint);
		}else{
			trainedStatusText.text = string.Format("<color=#00FFE4>{0}</color> /{1}",visibleInfo.TrainingCompletePoint+destTrainingStep,visibleInfo.maxTrainingPoint);
			requireTime.text = EpicTales.s_Instance.RemainTimeToString2( visibleInfo.needTimeComplete(destTrainingStep) );
			trainAmountText.text =  string.Format("+{0}/{1}",(destTrainingStep),visibleInfo.maxTrainingPoint);
		}
	}

	/// <summary>
	/// Price of the next step to queue, equal to config_fee in IncTrainingStep; with 3 points done,
	/// none queued and the default ratio it gives 629.
	/// </summary>
	private int getGoldFee{
		get{
			return (int)(500* Mathf.Pow(feeIncRatio,(float)(destTrainingStep+visibleInfo.TrainingCompletePoint)));
		}
	}

	public void RefreshScrolls(){
		heroSelectScroll.RefreshAll();
	}

	/// <summary>
	/// The slot's HeroID is cleared in the shared dictionary before heroes are listed, so
	/// TrainingHeroCell does not mark the slot's own hero as placed elsewhere.
	/// </summary>
	public void ShowHeroSelectPopup(int selectIdx){
		if(visibleInfo == null){
			visibleInfo = new TrainingSlotInfo(EpicTales.s_Instance.trainingProductionDic[selectIdx]);
		}else{
			visibleInfo.SetProductInfo(EpicTales.s_Instance.trainingProductionDic[selectIdx]);
		}
		if(EpicTales.s_Instance.mlst_BaseObj.Count == 0){
			EpicTales.s_Instance.setGradeSortBaseObjList();
		}
		heroSelectScroll.Clear();

		EpicTales.s_Instance.trainingProductionDic[selectIdx].HeroID = 0;
		TrainingSlotInfo thisinfo = new TrainingSlotInfo(EpicTales.s_Instance.trainingProductionDic[selectIdx]);
		// Null entries and heroes whose grade and soul stones are both 0 are left out. Each cell
		// keeps i, its position in mlst_BaseObj, which TrainingHeroCell uses to find the hero,
		// plus the slot's maxTrainingPoint.
		for(int i =0;i<EpicTales.s_Instance.mlst_BaseObj.Count;i++){
			BaseObj thisBase = EpicTales.s_Instance.mlst_BaseObj[i];
			if(thisBase == null){
				continue;
			}

			if(thisBase.m_iGrade == 0 && thisBase.m_iSoulStone == 0){
				continue;
			}

			TrainingHeroCellInfo info = new TrainingHeroCellInfo(i,thisBase.m_iVnum,thisinfo.maxTrainingPoint);
			info.cellNo = i;
			heroSelectScroll.Add(info);
		}
		heroSelectPopup.SetActive(true);
	}

	public void OnSelectTrainingHero(int heroCellIdx){
		if(heroCellIdx < 0){
			return;
		}

		// The previous pick is un-flagged before the new one is checked, even if the new click is
		// rejected below.
		if(beforeSelectInfo != null){
			beforeSelectInfo.onSelect = false;
		}

		TrainingHeroCellInfo selected = heroSelectScroll[heroCellIdx] as TrainingHeroCellInfo;
		if(selected == null){
			return;
		}
		if(selected.vnum <= 0){
			return;
		}
		BaseObj chekTrainingValue = EpicTales.s_Instance.baseObjDic[selected.vnum];
		// A hero is refused when its training plus training points already reach the slot maximum
		// or its level; for a level-20 hero with 15 and 5, the sum 20 is refused.
		if((chekTrainingValue.m_iTraining+chekTrainingValue.m_iTrainingPt) >= visibleInfo.maxTrainingPoint
		   || (chekTrainingValue.m_iTraining+chekTrainingValue.m_iTrainingPt) >= chekTrainingValue.m_iHeroLevel){
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(2111));
			return;
		}

		selected.onSelect = true;
		beforeSelectInfo = selected;

		RefreshScrolls();
	}

	public void CompleteSelect(){
		if(beforeSelectInfo == null){
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(2118));
			return;
		}
		// The pick is written to the shared slot before Setup, because Setup reads the slot back
		// from trainingProductionDic to choose its layout.
		EpicTales.s_Instance.trainingProductionDic[visibleInfo.slotNum].HeroID = beforeSelectInfo.vnum;
		EpicTales.s_Instance.trainingProductionDic[visibleInfo.slotNum].Status = 2;
		beforeSelectInfo.onSelect = false;
		CloseHeroSelectPopup();
		this.gameObject.SetActive(true);
		Setup(visibleInfo.slotNum);
		beforeSelectInfo =null;
		if(EpicTales.IsTutorial(41))
		{
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(41));
		}
	}

	public void CloseHeroSelectPopup(){
		if(beforeSelectInfo != null){
			beforeSelectInfo.onSelect = false;
			// Clearing vnum as well as the flag leaves the old cell info with no hero, so later
			// clicks on it stop at the vnum check in OnSelectTrainingHero.
			beforeSelectInfo.vnum = 0;
		}
		beforeSelectInfo = null;
		ClearHeroSelectScroll();
		heroSelectPopup.SetActive(false);
	}

	private void ClearHeroSelectScroll(){
		for(int i=0;i<heroSelectScroll.Count;i++){
			TrainingHeroCellInfo selected = heroSelectScroll[i] as TrainingHeroCellInfo;
			selected.onSelect = false;
		}
		RefreshScrolls();
	}

	/// <summary>
	/// Current pick in the hero picker, or null when there is none; set by OnSelectTrainingHero and
	/// cleared by CompleteSelect and CloseHeroSelectPopup.
	/// </summary>
	private TrainingHeroCellInfo beforeSelectInfo;

	/// <summary>
	/// Nothing happens unless the training school popup exists. Zero queued steps and gold below
	/// goldFee are refused with notices. Without a connection the result handler runs locally with
	/// a null result and the current gold, so gold is unchanged.
	/// </summary>
	public void DoTraining(){
		if(UIManager.s_Instance.m_TrainingShcoolPopup != null){
			if(destTrainingStep == 0){
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(2112));
				return;
			}
			
			if(EpicTales.s_Instance.m_iGold < goldFee){
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
				UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
				return;
			}
			
			if(NetworkMgr.IsConnected()){
				StartCoroutine(CoDoTrainig());
			}else{
				DBG.LogWarning("Not connected online");
				OnRecvDoTraining(null,EpicTales.s_Instance.m_iGold);
			}
		}
	}
	
	private IEnumerator CoDoTrainig(){
		
		Response<SvrProductionTraining,int> response
			= NetworkMgr.GameServer.SendOPREncrypted<SvrProductionTraining,int>("sendStartTrainingOPR"
			                                                                    ,(byte)visibleInfo.slotNum,visibleInfo.HeroVnum,destTrainingStep);
		
		yield return response.WaitUntilDoneWithLoadingBar();
		
		if ( response.IsSucceeded )
		{
			int iTime = visibleInfo.needTimeComplete(destTrainingStep);
			
			// A notification is scheduled only when the completion time is at least 3600; its id
			// is offset by the slot number, so each slot has its own.
			if(iTime >= 3600)
			{
				string sHeroName = Translation.GetStr( EpicTales.s_Instance.m_protoDataMgr.heroElementDic[visibleInfo.HeroVnum].heroNameID );
				string msg = string.Format( Translation.GetStr( 6129 ), sHeroName );
				
				LanberexService.SendNotification( visibleInfo.slotNum + 6, Translation.GetStr( 6123 ), Translation.GetStr( 6123 ), msg, iTime);
			}
			
			OnRecvDoTraining(response.Result1,response.Result2);
		}else{
			EpicTales.s_Instance.ProductionTrainingErrorCheck(response.ReturnCode);
		}
	}

	/// <summary>
	/// destTrainingStep is copied into visibleInfo before it is zeroed; then the panel's info, the
	/// shared slot data and the school popup's scroller are updated in that order, ending with
	/// Close.
	/// </summary>
	private void OnRecvDoTraining(SvrProductionTraining recvArg,int newGold){
		if(recvArg != null){
			visibleInfo.status = recvArg.Status;
		}
		visibleInfo.destTrainingPoint = destTrainingStep;
		EpicTales.s_Instance.m_iGold = newGold;
		visibleInfo.SetProductInfo(recvArg);
		destTrainingStep = 0;
		EpicTales.s_Instance.SetProductionTrainingInfo(recvArg);
		UIManager.s_Instance.m_TrainingShcoolPopup.RefreshScollerInfo();
		Close();
	}

	public void Close(){
		UIManager.s_Instance.m_TrainingShcoolPopup.CloseTrainingDetailPopup();
	}

	public void Done(){
	}

	/// <summary>
	/// The slot's hero and status are reset in the shared dictionary before the school popup is
	/// told which slot was cancelled.
	/// </summary>
	public void Cancel(){
		EpicTales.s_Instance.trainingProductionDic[visibleInfo.slotNum].HeroID = 0;
		EpicTales.s_Instance.trainingProductionDic[visibleInfo.slotNum].Status = 0;
		UIManager.s_Instance.m_TrainingShcoolPopup.CancelTrainingDetailPopup(visibleInfo.slotNum);
	}
}

/*
 * Draws one training-school slot and keeps it live every frame. OnVisible binds a TrainingSlotInfo
 * and picks one of three looks: locked with the open fee, open with no hero or a completed
 * schedule, or training with the hero's details. Update re-reads the slot's record from
 * trainingProductionDic by slotNum. Depending on CurrentState, it refreshes the gauge, counts and
 * remaining time, clears a finished status locally, and plays the completion effect once. The
 * button handlers forward the slot number or the hero vnum to the training school popup, which
 * carries out the actions.
 */
using UnityEngine;
using UnityEngine.UI;


public class TrainingSlotCell : MonoBehaviour
{	
	public GameObject notBuy;// 블러
	public GameObject activate;// 클리어
	public GameObject injectHeroIcon;// 히어로 주입
	public GameObject heroIconObj;
	public Image heroIcon;// 히어로 아이콘
	public Image gradeFrame;// 히어로 등급 백
	public Image battleTypeIcon;
	public Image starGradeIcon;// 히어로 별 등급
	public UIImageFont lvFont; //  훈련시 사용할 히어로 레벨
	public Text gradeText;//  훈련시 사용할 히어로 별 등급
	public LocalizedText slotOpenBtnLabel;// 슬롯 오픈 버튼
	public LocalizedText SelectTrainBtnLabel;// 훈련 시작 버튼
	public LocalizedText trainedValueLabel; // 훈련 수치
	public GameObject slotOpenBtn;// 오픈하는 버튼
	public GameObject trainingDoneBtn;// 훈련완료 버튼
	public GameObject startTrainingBtn;// 훈련 시작
	public GameObject nowCompleteBtn;// 즉시 완료 버튼
	public LocalizedText nowCompleteLabel; // 즉시 완료 골드
	public UIImageFont requireLordLv; // 군주 레벨
	public Image trainingGuage;// 업그레이드 가이드
    public LocalizedText remainTimeLabel;// 업그레이드 시간

	public GameObject[] gradeGroup; // 훈련 성적 group

	public GameObject levelUpEff; // 훈련 레벨업시 이펙트 on

	


	/// <summary>
	/// Stays null until OnVisible runs, and Update does nothing while it is null.
	/// </summary>
	private TrainingSlotInfo visibleInfo;

	/// <summary>
	/// Key into trainingProductionDic for this slot's server record.
	/// </summary>
	private int slotNum;

	/// <summary>
	/// Loaded on the first effect and reused afterwards.
	/// </summary>
	private GameObject mg_AbilityTextEffPrefab;




	void Start()
	{

	}

	void Update()
	{
		if (visibleInfo != null) {
            // 명예훈장 교육장은 종료의 개념이 없기 때문에 여기서 데이터를 갱신해준다.
            visibleInfo.SetProductInfo (EpicTales.s_Instance.trainingProductionDic[slotNum]);

            if (visibleInfo.isOpen) {
                switch (visibleInfo.CurrentState) {
                    // 완료 상태에서는 done으로 서버에게 state 갱신
                    case TrainingSlotInfo.SlotState.Done:
                        // 서버 갱신이 늦어질 때는 여기서 갱신한다.
                        if (EpicTales.s_Instance.trainingProductionDic [slotNum].Status != 0) {
                            EpicTales.s_Instance.trainingProductionDic [slotNum].Status = 0;
                            visibleInfo.status = 0;
                        }
                        RefreshTextUi ();
                        // StartFx clears this flag, so the completion effect and sound play once
                        // per trigger rather than every frame.
                        if (visibleInfo.fxTriggerOn) {
                            StartFx ();
                        }
                        break;

                    case TrainingSlotInfo.SlotState.Empty:
                        // Uses the same idle text and color as the empty layout in OnVisible.
                        remainTimeLabel.text = Translation.GetStr (2120);
                        remainTimeLabel.color = new Color (1f, 0.94509804f, 0.7294118f);
                        break;

                    case TrainingSlotInfo.SlotState.Training:
                        // A slot in the Training state that no longer reports training has its
                        // status reset, and the whole layout is rebuilt through OnVisible.
                        if (visibleInfo.isTraining) {
                            nowCompleteLabel.text = visibleInfo.NowCompleteFee.ToString ();
                            RefreshTextUi ();
                        } else {
                            EpicTales.s_Instance.trainingProductionDic [slotNum].Status = 0;
                            visibleInfo.status = 0;

                            OnVisible (visibleInfo);
                        }

                        break;
                }
            }
        }
	}

	private void StartFx()
	{
		if(mg_AbilityTextEffPrefab == null)
			mg_AbilityTextEffPrefab = BundleResources.Load<GameObject> ("Prefabs/UI/UIEff/TrainingTextEff");
		
		// The effect is parented to the cell at its local origin and starts at scale zero. The
		// trigger flag is cleared before the sound and the text effect start.
		GameObject eff01Posiblity = (GameObject)GameObject.Instantiate (mg_AbilityTextEffPrefab, Vector3.zero, Quaternion.identity);
		eff01Posiblity.transform.SetParent (this.transform);
		eff01Posiblity.transform.localPosition = Vector3.zero;
		eff01Posiblity.transform.localScale = Vector3.zero;
		visibleInfo.fxTriggerOn = false;
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound (AUDIOBOX_TABLE_UISND_E.TRAINING_COMPLETE, -1, false);
		eff01Posiblity.GetComponent<AbilityTextEff> ().StartEff (visibleInfo.fxCompleteVal);

		UIManager.s_Instance.ShowLevelUp02Eff (heroIcon.transform.position);

	}

	public void OnVisible(TrainingSlotInfo info)
	{
		slotNum = info.slotNum;
        visibleInfo = info;

        // The record is re-read only when the bound hero differs from the one stored for this
        // slot.
        if (visibleInfo.HeroVnum != EpicTales.s_Instance.trainingProductionDic [slotNum].HeroID) {
            visibleInfo.SetProductInfo (EpicTales.s_Instance.trainingProductionDic [slotNum]);
        }

        // Both overlays are hidden first, so the branch below switches on only what its state
        // needs on a reused cell.
        ReleaseLock ();

        if (visibleInfo.isOpen == false) {
            SetReadyToOpen ();
        } else {
            SetActivateSlot();

            // The empty layout is used when no hero is placed or the schedule is marked COMPLETE:
            // it shows the placement prompt, 0/0 and no gauge.
            if (visibleInfo.HeroVnum <= 0 || visibleInfo.status == (int)TRAINING_SCHEDULE_STATUS.COMPLETE) {
                injectHeroIcon.SetActive (true);
                heroIconObj.SetActive (false);
                nowCompleteBtn.SetActive (false);
                trainedValueLabel.text = string.Format ("{0}/{1}", 0, 0);
                trainingGuage.gameObject.SetActive (false);
                startTrainingBtn.SetActive (true);
                remainTimeLabel.text = Translation.GetStr (2120);
                remainTimeLabel.color = new Color (1f, 0.94509804f, 0.7294118f);
            } else {
                startTrainingBtn.SetActive (false);
                injectHeroIcon.SetActive (false);
                heroIconObj.SetActive (true);
                trainingGuage.gameObject.SetActive (true);
                BaseObj heroElement = EpicTales.s_Instance.baseObjDic [visibleInfo.HeroVnum];
                heroIcon.sprite = EpicTales.s_Instance.getHeroIcon (heroElement.heroElement.heroIcon);
                gradeFrame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG ((int)heroElement.m_iUpgrade);
                battleTypeIcon.sprite = EpicTales.s_Instance.getHeroClassIcon (heroElement.heroElement.heroClass);
                lvFont.SetText (heroElement.m_iHeroLevel.ToString ());
                starGradeIcon.sprite = EpicTales.s_Instance.getHeroGradeOneStarIcon (heroElement.m_iGrade);
                gradeText.text = heroElement.m_iGrade.ToString ();

                nowCompleteLabel.text = visibleInfo.NowCompleteFee.ToString ();
                RefreshTextUi ();
                // A grade of 0 hides every grade-group object, and any other grade shows them all.
                // Null entries are skipped either way.
                if (heroElement.m_iGrade == 0) {
                    for (int i = 0; i < gradeGroup.Length; i++) {
                        if (gradeGroup [i] != null) {
                            gradeGroup [i].SetActive (false);
                        }
                    }
                } else {
                    for (int i = 0; i < gradeGroup.Length; i++) {
                        if (gradeGroup [i] != null) {
                            gradeGroup [i].SetActive (true);
                        }
                    }
                }


                if (heroElement.m_iTraining == heroElement.m_iMaxTrainingCount) {
                    DBG.Log ("Hey you not come in here : " + heroElement.m_iVnum);
                }
            }
        }
    }

	private void RefreshTextUi()
	{
		// Only Done and Training change the display here. Other states leave the labels as they
		// were.
		switch (visibleInfo.CurrentState) {
		case TrainingSlotInfo.SlotState.Done:

				trainingGuage.fillAmount = 1f;
				trainedValueLabel.text = string.Format ("{0}/{1}", visibleInfo.destTrainingPoint, visibleInfo.destTrainingPoint);
				remainTimeLabel.text = Translation.GetStr (2121);
				remainTimeLabel.color = new Color (1f, 0.87058824f, 0f);
				nowCompleteBtn.SetActive (false);
				trainingDoneBtn.SetActive (true);


			break;
		case TrainingSlotInfo.SlotState.Training:

				// The gauge is current points over target points. For example, 30 of 120 fills it
				// to 0.25.
				trainingGuage.fillAmount = (float)visibleInfo.currentCompleteTrainingPt / (float)visibleInfo.destTrainingPoint;
				trainedValueLabel.text = string.Format ("{0}/{1}", visibleInfo.currentCompleteTrainingPt, visibleInfo.destTrainingPoint);
				// remainTime is a deadline on the realtimeSinceStartup clock. For example, a
				// deadline of 5000 at time 4700 shows 300 seconds, truncated to an int.
				float remainTime = visibleInfo.remainTime - TimeManager.realtimeSinceStartup;
				remainTimeLabel.text = EpicTales.s_Instance.RemainTimeToString2 ((int)remainTime);
				remainTimeLabel.color = new Color (0f, 1f, 0f);
				nowCompleteLabel.text = visibleInfo.NowCompleteFee.ToString ();
				nowCompleteBtn.SetActive (true);
				trainingDoneBtn.SetActive (false);


			break;
		}
	}

	public void SlotSelect()
	{
		// A locked slot ignores selection.
		if (visibleInfo.isOpen == false) {
            return;
		}

		if (UIManager.s_Instance.m_TrainingShcoolPopup != null) {
			UIManager.s_Instance.m_TrainingShcoolPopup.ShowDirectHeroQuestion (visibleInfo.HeroVnum);
		}

	}

	public void SelectHero()
	{
		if (UIManager.s_Instance.m_TrainingShcoolPopup != null)
		{
			// While the done button is showing, picking a hero is blocked until training is
			// collected.
			if (trainingDoneBtn.activeSelf)
				return;

			// With no hero placed or a READY schedule, the hero picker opens; otherwise the
			// question about the current hero is shown.
			if (visibleInfo.status == (byte)TRAINING_SCHEDULE_STATUS.READY || visibleInfo.HeroVnum == 0)
			{
				UIManager.s_Instance.m_TrainingShcoolPopup.ShowHeroSelectPopup(visibleInfo.slotNum);
			}
			else
			{
				int heroVnum = visibleInfo.HeroVnum;

				// Heroes below grade 5 are passed with the 2000 offset, so hero 15 at grade 3 is
				// sent as 2015. Grade 5 and above pass the raw vnum.
				if (EpicTales.s_Instance.baseObjDic[visibleInfo.HeroVnum].m_iGrade < 5)
				{
					heroVnum = visibleInfo.HeroVnum + 2000;
				}

				UIManager.s_Instance.m_TrainingShcoolPopup.ShowDirectHeroQuestion(heroVnum);
			}
		}
	}



	private void SetReadyToOpen()
	{
        notBuy.SetActive (true);
        remainTimeLabel.text = Translation.GetStr (2122);
		// The open button shows the gem fee needed to unlock this slot.
		slotOpenBtnLabel.text = visibleInfo.needSlotOpenGemFee.ToString ();
	}

	private void SetActivateSlot()
	{
		activate.SetActive (true);
		slotOpenBtn.SetActive (false);
        trainingDoneBtn.SetActive (false);
        // The instant-complete button starts visible. OnVisible hides it again for the empty
        // layout, and RefreshTextUi sets it per state.
        nowCompleteBtn.SetActive(true);
	}

	private void ReleaseLock()
	{
		activate.SetActive (false);
		notBuy.SetActive (false);
	}

	public void SlotOpen()
	{
		if (UIManager.s_Instance.m_TrainingShcoolPopup != null) {
			UIManager.s_Instance.m_TrainingShcoolPopup.ShowUnlockQuestion (visibleInfo.slotNum);
		}
	}

	public void DoneTraining()
	{
        // Finishing only goes through once the slot info reports its done button as active.
        if (UIManager.s_Instance.m_TrainingShcoolPopup != null && visibleInfo.doneBtnActivate)
		{
			UIManager.s_Instance.m_TrainingShcoolPopup.DoFinishTraining (visibleInfo.slotNum);
		}
	}

	public void ShowDetailInfo()
	{
		if (visibleInfo.isOpen == false)
			return;

		// Uses the same rule as SelectHero to choose between the hero picker and the training
		// detail for the placed hero.
		if (visibleInfo.status == (byte)TRAINING_SCHEDULE_STATUS.READY || visibleInfo.HeroVnum == 0)
		{
			UIManager.s_Instance.m_TrainingShcoolPopup.ShowHeroSelectPopup (visibleInfo.slotNum);
		}
		else
		{
			UIManager.s_Instance.m_TrainingShcoolPopup.ShowTrainingDetailPopup (visibleInfo.slotNum);
		}
	}

	public void DoCompleteNow()
	{
		// Forwards the slot number; the fee shown in nowCompleteLabel comes from NowCompleteFee.
		UIManager.s_Instance.m_TrainingShcoolPopup.DoCompleteNow (visibleInfo.slotNum);
	}
}

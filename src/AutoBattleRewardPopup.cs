/*
 * Runs repeated automatic battles for the current stage and shows each run's rewards as cells in a
 * scrolling list. SettingPopup resets the list and works out how many runs the player can afford.
 * A retry click starts the SettingScoller coroutine, which chains CoAutoBattleStartAdventure and
 * CoAutoBattleEndAdventure against the game server for each run and then adds a reward cell. The
 * coroutines share state through bRecvFlag, bErrorFlag and iRewardGold, and the scroller waits on
 * bMakingFlag before it applies each cell's rewards. A batch stops early when a stone, item or
 * inventory check fails, and every exit recomputes the run count, the button labels and the button
 * state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Locus.NetMessage;

/// <summary>
/// HidePopup closes it through UIManager under POPUPNAME_E.AutoBattleRewardPopup and reopens
/// NineUnitSelectPopup in its place.
/// </summary>
public class AutoBattleRewardPopup : UIPopup
{
	/// <summary>
	/// Created from EpicTales.s_Instance.ItemInfo on the first SetToolTip call, parented to this
	/// popup, and reused after that.
	/// </summary>
	private SubInfoTooltip toolTip;

	/// <summary>
	/// SettingScoller polls this every frame after adding a cell and applies that cell's rewards
	/// only once it is false. SettingPopup resets it.
	/// </summary>
	[HideInInspector]
	public bool bMakingFlag;
	
	/// <summary>
	/// Number of runs the multi-retry will perform. SetMyCnt derives it from stones and the item
	/// 60700 count, and ClickRetryBtn forces it to 1. SettingScoller uses it both as the loop bound
	/// and as the index of the final bonus cell.
	/// </summary>
	private int myCnt;
	
	public ReuseableScroller rewardScroller;
	public ScrollRect scrollRect;
	
	public Text ticketNumText;
	
	public ButtonSound retryBtn;
	public ButtonSound retryTenBtn;
	public ButtonSound okBtn;

	public LocalizedText retryBtnText;
	public LocalizedText retryTenBtnText;

	public Text rewardTitleText;

	public GameObject retryBtnNotiObj;

	/// <summary>
	/// True while a start/end request pair is in flight. CoAutoBattleStartAdventure raises it, and
	/// either its failure branches or CoAutoBattleEndAdventure clear it, which releases the wait
	/// loop in SettingScoller.
	/// </summary>
	private bool bRecvFlag = false;
	/// <summary>
	/// Set true when the last server reply had ReturnCode 0 and false otherwise. SettingScoller
	/// reads true as a finished run and builds a reward cell for it.
	/// </summary>
	private bool bErrorFlag = false;

	/// <summary>
	/// Gold from the latest end reply (Result2[2]). SettingScoller copies it into a cell and then
	/// zeroes it.
	/// </summary>
	private int iRewardGold = 0;

	/// <summary>
	/// SettingScoller refills this with myCnt + 1 false entries at the start of each batch.
	/// </summary>
	[HideInInspector]
	public List<bool> bAnimEndList = new List<bool>();
	
	/// <summary>
	/// Recomputes myCnt before SetBtnText, because the button labels depend on it. Clears the
	/// in-flight flag and pending gold so nothing from an earlier batch carries into the next one.
	/// </summary>
	public void SettingPopup()
	{
		SetToolTip();
		
		rewardScroller.Clear();
		rewardScroller.FocusIndex(0);
		
		SetMyCnt();
		SetTicketText();
		SetBtnText();

		bRecvFlag = false;
		bMakingFlag = false;

		iRewardGold = 0;

		SetRetryBtnNoti();
	}

	private void SetToolTip()
	{
		if (toolTip == null)
		{
			var prefab = EpicTales.s_Instance.ItemInfo;
			GameObject obj = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			toolTip = obj.GetComponent<SubInfoTooltip>();
			
			toolTip.transform.SetParent (transform);
			toolTip.transform.localScale = Vector3.one;
		}
		
		// Runs on every call, not only after creation, so a reused tooltip is reset each time the
		// popup is set up.
		toolTip.InitTooltip();
	}

	private void SetRetryBtnNoti()
	{
		// The marker is shown only while the nine-unit select popup still reports a positive
		// needMaterialCount.
		retryBtnNotiObj.SetActive(UIManager.s_Instance.m_NineUnitSelectPopup.needMaterialCount > 0 ? true : false);
	}

	private void SetTicketText()
	{
		// "n0" formats with group separators and no decimals, e.g. 1234 becomes "1,234" under an
		// English culture.
		ticketNumText.text = EpicTales.s_Instance.GetInvenItemCount(60700).ToString("n0");
	}

	/// <summary>
	/// Counts delivered items against the material goal held on the nine-unit select popup. Each
	/// entry whose vnum equals mi_LastMaterialItemVnum subtracts its totalCnt. Example: a need of 5
	/// and a matching entry of 3 leaves 2; a second match of 3 leaves -1 and shows notice 4264.
	/// Returns at once when the goal is already met.
	/// </summary>
	private void SetNeedMeterialItemCnt(List<RewardItem> itemList)
	{
		if (UIManager.s_Instance.m_NineUnitSelectPopup.needMaterialCount <= 0)
		{
			return;
		}
		
		for (int i = 0; i < itemList.Count; i++)
		{
			if (EpicTales.s_Instance.m_SaveMenuInfo.mi_LastMaterialItemVnum == itemList[i].vnum)
			{
				UIManager.s_Instance.m_NineUnitSelectPopup.needMaterialCount -= itemList[i].totalCnt;
				
				if (UIManager.s_Instance.m_NineUnitSelectPopup.needMaterialCount <= 0)
				{
					UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
					UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4264));
				}
			}
		}
	}

	private IEnumerator SettingScoller()
	{
		// Blocks escape clicks on the goods canvas for the whole batch. Every exit path below sets
		// it back to false.
		if (GoodsCanvas.s_Instance != null)
		{
			GoodsCanvas.s_Instance.bNotClickEscape = true;
		}

		// Hides retry and OK while a batch runs; every exit shows them again.
		OnOffBtns( false );

		rewardTitleText.text 	= Translation.GetStr(4003);

		rewardScroller.Clear();
		rewardScroller.FocusIndex(0);

		bAnimEndList.Clear();
		{
			// Uses <= so the list gets myCnt + 1 entries: one per run plus the bonus cell at index
			// myCnt.
			for (int i = 0; i <= myCnt; i++)
			{
				bAnimEndList.Add(false);
			}
		}


		// Scrolling stays locked while cells are added and focused, and is re-enabled on each
		// exit.
		scrollRect.enabled = false;

		// The three preconditions are rechecked on every pass because each run spends stones and
		// one item 60700. A batch that was affordable when counted can therefore still run out
		// partway through.
		for (int i = 0; i < myCnt; i++)
		{
			// Any failed check ends the batch with the same close-out. It adds the bonus cell
			// holding the additional rewards gathered so far at index myCnt, waits for
			// bMakingFlag, applies those rewards, shows a notice and restores the controls. Only
			// the notice text differs among the three checks.
			if (EpicTales.s_Instance.soulStoneInven.Count >= 197)
			{
				var errorInfo 			= new AutoBattleRewardCellInfo();
				errorInfo.myIdx 		= myCnt;
				errorInfo.bAdd 			= true;
				errorInfo.addRewardItemList = new List<RewardItem>(EpicTales.s_Instance.m_addRewardItemInfo);

				rewardScroller.Add(errorInfo);
				rewardScroller.FocusIndex(myCnt);

				// One frame is yielded before bMakingFlag is polled; the same order follows every
				// Add in this coroutine.
				yield return null;

				while(bMakingFlag)
				{
					yield return null;
				}

				EpicTales.s_Instance.SetApplyAddReward();

				SetNeedMeterialItemCnt(errorInfo.addRewardItemList);

				UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
				UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr(420) );

				SetMyCnt();
				SetBtnText();

				OnOffBtns(true);

				scrollRect.enabled = true;

				if (GoodsCanvas.s_Instance != null)
				{
					GoodsCanvas.s_Instance.bNotClickEscape = false;
				}

				yield break;
			}

			if (EpicTales.s_Instance.m_iBlackStone < EpicTales.s_Instance.stageInfo.iReqStone)
			{
				var errorInfo 			= new AutoBattleRewardCellInfo();
				errorInfo.myIdx 		= myCnt;
				errorInfo.bAdd 			= true;
				errorInfo.addRewardItemList = new List<RewardItem>(EpicTales.s_Instance.m_addRewardItemInfo);
				
				rewardScroller.Add(errorInfo);
				rewardScroller.FocusIndex(myCnt);
				
				yield return null;

				while(bMakingFlag)
				{
					yield return null;
				}

				EpicTales.s_Instance.SetApplyAddReward();

				SetNeedMeterialItemCnt(errorInfo.addRewardItemList);

				UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
				UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr(368) );
				
				SetMyCnt();
				SetBtnText();
				
				OnOffBtns(true);
				
				scrollRect.enabled = true;
				
				if (GoodsCanvas.s_Instance != null)
				{
					GoodsCanvas.s_Instance.bNotClickEscape = false;
				}
				
				yield break;
			}

			if (EpicTales.s_Instance.GetInvenItemCount(60700) < 1)
			{
				var errorInfo 			= new AutoBattleRewardCellInfo();
				errorInfo.myIdx 		= myCnt;
				errorInfo.bAdd 			= true;
				errorInfo.addRewardItemList = new List<RewardItem>(EpicTales.s_Instance.m_addRewardItemInfo);
				
				rewardScroller.Add(errorInfo);
				rewardScroller.FocusIndex(myCnt);

				yield return null;

				while(bMakingFlag)
				{
					yield return null;
				}
				
				EpicTales.s_Instance.SetApplyAddReward();

				SetNeedMeterialItemCnt(errorInfo.addRewardItemList);

				UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
				UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr(421) );
				
				SetMyCnt();
				
				SetBtnText();
				
				OnOffBtns(true);
				
				scrollRect.enabled = true;
				
				if (GoodsCanvas.s_Instance != null)
				{
					GoodsCanvas.s_Instance.bNotClickEscape = false;
				}

				yield break;
			}

			// When the network is not connected, this pass adds no cell and the loop moves on to
			// the next index.
			if (NetworkMgr.IsConnected())
			{
				// StartCoroutine runs the request coroutine up to its first yield immediately, so
				// bRecvFlag is already true when the loop below first checks it.
				StartCoroutine(CoAutoBattleStartAdventure());

				while(bRecvFlag)
				{
					yield return null;
				}
				
				// By the time the flag drops, bErrorFlag and iRewardGold have already been written
				// in the same frame.
				yield return null;
				
				if (bErrorFlag)
				{
					var info 			= new AutoBattleRewardCellInfo();
					// Run cells use the loop index i; the bonus cell always takes index myCnt,
					// after them.
					info.myIdx 			= i;
					info.bAdd 			= false;
					// Lord experience comes from the stage's prototype reward, not from the server
					// reply.
					info.lordExp 		= GetStageInfo().Reward.RewardLordExp;
					info.gold 			= iRewardGold;

					// Zeroed right after copying so a later cell cannot pick up this run's gold.
					iRewardGold			= 0;
					
					info.rewardItemList = new List<RewardItem>(EpicTales.s_Instance.m_rewardItemInfo);
					
					rewardScroller.Add(info);
					rewardScroller.FocusIndex(i);

					yield return null;

					while(bMakingFlag)
					{
						yield return null;
					}

					// Per-run rewards go through SetApplyReward, while the bonus cell uses
					// SetApplyAddReward.
					EpicTales.s_Instance.SetApplyReward();

					SetNeedMeterialItemCnt(info.rewardItemList);

					SetTicketText();
				}
				else
				{
					// A nonzero reply ends the batch here without adding the bonus cell, after the
					// request coroutine has already shown its own popup.
					UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
					UIManager.s_Instance.m_NoticePopup.Setting("Error");

					SetMyCnt();
					
					SetBtnText();
					
					OnOffBtns(true);
					
					scrollRect.enabled = true;
					
					if (GoodsCanvas.s_Instance != null)
					{
						GoodsCanvas.s_Instance.bNotClickEscape = false;
					}
					
					yield break;
				}
			}
		}

		// Reached after all myCnt passes. The bonus cell copies m_addRewardItemInfo as it stands
		// after the last run.
		var lastInfo 				= new AutoBattleRewardCellInfo();
		lastInfo.myIdx 				= myCnt;
		lastInfo.bAdd 				= true;
		lastInfo.addRewardItemList 	= new List<RewardItem>(EpicTales.s_Instance.m_addRewardItemInfo);

		rewardScroller.Add(lastInfo);
		rewardScroller.FocusIndex(myCnt);

		yield return null;

		while(bMakingFlag)
		{
			yield return null;
		}

		EpicTales.s_Instance.SetApplyAddReward();

		SetNeedMeterialItemCnt(lastInfo.addRewardItemList);

		scrollRect.enabled = true;

		// Recomputed because stones, item counts and ChallengeCount changed during the batch.
		SetMyCnt();

		SetBtnText();
		
		OnOffBtns(true);

		if (GoodsCanvas.s_Instance != null)
		{
			GoodsCanvas.s_Instance.bNotClickEscape = false;
		}
	}

	/// <summary>
	/// Resolves the current stage element from the map index and stage index kept on stageInfo.
	/// </summary>
	private StageElement GetStageInfo()
	{
		return EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement ( EpicTales.s_Instance.stageInfo.iStageIdx );
	}
	
	
	private void OnOffBtns( bool flag )
	{
		retryBtn.gameObject.SetActive( flag );
		retryTenBtn.gameObject.SetActive( flag );
		okBtn.gameObject.SetActive( flag );
	}

	/// <summary>
	/// Sets labels and enabled states from myCnt. At 0, both buttons are disabled at half alpha. At
	/// 1, the single retry is enabled and the multi retry is disabled. Above 1, the multi retry is
	/// enabled and labelled with myCnt, so a myCnt of 3 shows 3. A disabled multi label shows the
	/// stage's RepeatCnt for battle type above 0, or 10 otherwise.
	/// </summary>
	private void SetBtnText()
	{
		if (myCnt == 0)
		{
			retryBtnText.color = new Color(retryBtnText.color.r, retryBtnText.color.g, retryBtnText.color.b, 0.5f);
			retryBtn.interactable 	= false;
			retryBtnText.text 		= string.Format(Translation.GetStr(4240), "1");
			
			retryTenBtnText.color = new Color(retryBtnText.color.r, retryBtnText.color.g, retryBtnText.color.b, 0.5f);
			retryTenBtnText.text 	= string.Format(Translation.GetStr(4240), EpicTales.s_Instance.stageInfo.iBattleType > 0 ? GetStageInfo().RepeatCnt : 10);
			retryTenBtn.interactable= false;
		}
		else
		{
			retryBtnText.color = new Color(retryBtnText.color.r, retryBtnText.color.g, retryBtnText.color.b, 1);
			retryBtn.interactable 	= true;
			retryBtnText.text 		= string.Format(Translation.GetStr(4240), "1");

			if (myCnt > 1)
			{
				retryTenBtnText.color = new Color(retryBtnText.color.r, retryBtnText.color.g, retryBtnText.color.b, 1);
				retryTenBtnText.text 	= string.Format(Translation.GetStr(4240), myCnt);
				retryTenBtn.interactable= true;	
			}
			else
			{
				retryTenBtnText.color = new Color(retryBtnText.color.r, retryBtnText.color.g, retryBtnText.color.b, 0.5f);
				retryTenBtnText.text 	= string.Format(Translation.GetStr(4240), EpicTales.s_Instance.stageInfo.iBattleType > 0 ? GetStageInfo().RepeatCnt : 10);
				retryTenBtn.interactable= false;
			}
		}

		SetRetryBtnNoti();
	}

	/// <summary>
	/// Picks the largest run count, from a cap down to 1, that both stones and the item 60700 count
	/// can cover. The cap is RepeatCnt - ChallengeCount for battle type above 0, or 10 otherwise.
	/// Example: iReqStone 6, 20 stones, 5 items, cap 10: counts 10 to 4 fail on stones (24 &gt;
	/// 20), and 3 passes (18 ≤ 20, 3 ≤ 5), so myCnt is 3. With a cap of 0 or less, or nothing
	/// affordable, myCnt stays 0.
	/// </summary>
	private void SetMyCnt()
	{
		if (EpicTales.s_Instance.stageInfo.iBattleType > 0)
		{
			myCnt = 0;

			int iChallengeCnt = GetStageInfo().RepeatCnt - GetStageInfo().ChallengeCount;

			for (int i=iChallengeCnt; i>=1 ; i--)
			{
				if (EpicTales.s_Instance.stageInfo.iReqStone * i <= EpicTales.s_Instance.m_iBlackStone && i <= EpicTales.s_Instance.GetInvenItemCount(60700) )
				{
					myCnt = i;
					break;
				}
			}
		}
		else
		{
			myCnt = 0;

			for (int i=10; i>=1 ; i--)
			{
				if (EpicTales.s_Instance.stageInfo.iReqStone * i <= EpicTales.s_Instance.m_iBlackStone && i <= EpicTales.s_Instance.GetInvenItemCount(60700) )
				{
					myCnt = i;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Checks in order: soulStoneInven count against 197, a remaining challenge, stones for one
	/// run, and at least one item 60700. The first failure shows its popup and returns before any
	/// state changes.
	/// </summary>
	public void ClickRetryBtn()
	{
		if (EpicTales.s_Instance.soulStoneInven.Count >= 197)
		{
			UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
			UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr(420) );
			
			return;
		}
		else if (EpicTales.s_Instance.stageInfo.iBattleType > 0 && GetStageInfo().ChallengeCount + 1 > GetStageInfo().RepeatCnt)
		{
			UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
			UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr(164) );
			
			return;
		}
		else if (EpicTales.s_Instance.m_iBlackStone < EpicTales.s_Instance.stageInfo.iReqStone)
		{
			UIManager.s_Instance.ShowPopup( POPUPNAME_E.TermsNotSatisfyPopup, false );
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup( TermsNotSatisfyKind_E.Shoes );
			
			return;
		}
		else if (EpicTales.s_Instance.GetInvenItemCount(60700) < 1)
		{
			UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
			UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr(421) );
			
			return;
		}

		// Forces a single pass in SettingScoller; the affordability count comes back when the
		// batch calls SetMyCnt at its end.
		myCnt = 1;

		// Both repeat counters are zeroed before every batch.
		EpicTales.s_Instance.m_iRepeatCnt = 0;
		EpicTales.s_Instance.m_iNowRepeatCnt = 0;

		StartCoroutine(SettingScoller());
	}

	/// <summary>
	/// Uses the same checks as ClickRetryBtn, but scales the challenge and item checks by myCnt.
	/// The stone check covers one run's iReqStone, because SetMyCnt has already capped myCnt by
	/// stones.
	/// </summary>
	public void ClickRetryTenBtn()
	{
		if (EpicTales.s_Instance.soulStoneInven.Count >= 197)
		{
			UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
			UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr(420) );
			
			return;
		}
		else if (EpicTales.s_Instance.stageInfo.iBattleType > 0 && GetStageInfo().ChallengeCount + myCnt > GetStageInfo().RepeatCnt)
		{
			UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
			UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr(164) );
			
			return;
		}
		else if (EpicTales.s_Instance.m_iBlackStone < EpicTales.s_Instance.stageInfo.iReqStone)
		{
			UIManager.s_Instance.ShowPopup( POPUPNAME_E.TermsNotSatisfyPopup, false );
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup( TermsNotSatisfyKind_E.Shoes );
			
			return;
		}
		else if (EpicTales.s_Instance.GetInvenItemCount(60700) < myCnt)
		{
			UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
			UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr(421) );

			return;
		}

		EpicTales.s_Instance.m_iRepeatCnt = 0;
		EpicTales.s_Instance.m_iNowRepeatCnt = 0;

		StartCoroutine(SettingScoller());
	}
	
	/// <summary>
	/// Closes this popup and reopens NineUnitSelectPopup. It then refreshes whichever hero equip,
	/// inventory, hero place or adventure menu is active, since a batch changes items, stones and
	/// stage counts. If the hero select canvas is open and the saved hero has soul stones, it is
	/// rebuilt for that hero first.
	/// </summary>
	public void HidePopup()
	{
		if (UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf)
		{
			int iVnum = EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum;
			var myHeroObj = EpicTales.s_Instance.baseObjDic[iVnum];
			
			if (myHeroObj.m_iSoulStone > 0)
			{
				UIManager.s_Instance.mi_SelectHeroCanvasVnum = myHeroObj.heroElement.heroID;

				EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu = MENUNAME_E.NONE;

				UIManager.s_Instance.m_HeroSelectCanvas.SettingMenu();
			}
		}

		UIManager.s_Instance.HidePopup( POPUPNAME_E.AutoBattleRewardPopup );
		
		UIManager.s_Instance.ShowPopup (POPUPNAME_E.NineUnitSelectPopup, false);
		UIManager.s_Instance.m_NineUnitSelectPopup.SettingPopup ();
		
		if (UIManager.s_Instance.m_HeroEquipMenu != null && UIManager.s_Instance.m_HeroEquipMenu.gameObject.activeSelf)
		{
			UIManager.s_Instance.m_HeroEquipMenu.m_MaterialInfo.RefreshInfo();
		}
		
		if (UIManager.s_Instance.m_InventoryMenu != null && UIManager.s_Instance.m_InventoryMenu.gameObject.activeSelf)
		{
			UIManager.s_Instance.m_InventoryMenu.SettingMenu( true );
			UIManager.s_Instance.m_InventoryMenu.m_MaterialInfo.RefreshInfo();
			UIManager.s_Instance.m_InventoryMenu.SaveMaterialSet();
		}
		
		if (UIManager.s_Instance.m_HeroPlaceMenu != null && UIManager.s_Instance.m_HeroPlaceMenu.gameObject.activeSelf)
		{
			UIManager.s_Instance.m_HeroPlaceMenu.SettingMenu( true, 0 );
		}

		if (EpicTales.s_Instance.stageInfo.iBattleType > 0 && UIManager.s_Instance.m_AdventureMenu != null && UIManager.s_Instance.m_AdventureMenu.gameObject.activeSelf)
		{
			UIManager.s_Instance.m_AdventureMenu.stageCellManager.SettingCell( 
			                                                    UIManager.s_Instance.m_AdventureMenu.currentActNum );
		}
	}
	
	/// <summary>
	/// Sends the start request. Result1 is the box count, Result2 and Result3 go to
	/// SyncBlackStoneFromServer, and Result4 and Result5 replace the hero and monster stat tables.
	/// On success, one item 60700 is removed locally and the end request follows. Each known error
	/// code shows its own popup and clears bRecvFlag.
	/// </summary>
	private IEnumerator CoAutoBattleStartAdventure()
	{
		// Raised before the first yield so the caller's wait loop sees it straight away.
		bRecvFlag = true;
		
		var party = new SvrParty();
		var response = NetworkMgr.GameServer.SendOPREncrypted<int,int,float, Dictionary<int,ProtoAbility>,Dictionary<int, List<ProtoAbility>>>("sendStartAdventureOPR",true, EpicTales.s_Instance.stageInfo.stageType, party, EpicTales.s_Instance.stageInfo.iMapIdx, EpicTales.s_Instance.stageInfo.iStageNum);

		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			DBG.Log("Start Treasure Cnt : " + response.Result1);
			
			EpicTales.s_Instance.stageInfo.SetBoxCnt(response.Result1);
			
			EpicTales.s_Instance.heroStatDic = response.Result4;
			EpicTales.s_Instance.monsterStatDic = response.Result5;

			EpicTales.s_Instance.SyncBlackStoneFromServer(response.Result2,response.Result3);
			EpicTales.s_Instance.DelInvenItem(60700, 1);
			
			EpicTales.s_Instance.SetNavigationStage();
			
			// bRecvFlag stays true on this path; the end coroutine clears it once its own reply
			// arrives.
			StartCoroutine(CoAutoBattleEndAdventure());
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NoStageEnter)
		{
			DBG.Log(ErrorCode.NoStageEnter + " : "+ response.ReturnCode);
			
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(424));
			
			bRecvFlag = false;
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NoStageInfo)
		{
			DBG.Log(ErrorCode.NoStageInfo + " : "+ response.ReturnCode);
			
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(425));

			bRecvFlag = false;
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NotEnoughBlackStone)
		{
			DBG.Log("Not enough BlackStone");
			
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Shoes);
			
			bRecvFlag = false;
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.HasMaxHero )
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.SoulStoneInven);
			
			bRecvFlag = false;
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NotEnoughTreasureCnt)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(164));

			bRecvFlag = false;
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NotEnoughCount)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(421));

			bRecvFlag = false;
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NotEnoughLordLevel)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(6003));

			bRecvFlag = false;
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			
			DBG.Log(response.ReturnCode);
			
			bRecvFlag = false;
		}

		// Set after the end coroutine has been started. On success, the end coroutine overwrites
		// this value when its reply comes back.
		if (response.ReturnCode == 0)
		{
			bErrorFlag = true;
		}
		else
		{
			bErrorFlag = false;
		}
	}
	
	private IEnumerator CoAutoBattleEndAdventure (bool bGameOver = false)
	{
		// Cleared first so that m_rewardItemInfo holds only this run's items when SettingScoller
		// copies it.
		EpicTales.s_Instance.m_rewardItemInfo.Clear();
		
		int mapIdx	= EpicTales.s_Instance.stageInfo.iMapIdx;
		int stageIdx = EpicTales.s_Instance.stageInfo.iStageIdx;
		byte star = 255;

		var response = NetworkMgr.GameServer.SendOPREncrypted<List<SvrRewardItem>,List<int>,float,float,List<SvrRewardItem>>("sendEndAdventureOPR", EpicTales.s_Instance.stageInfo.stageType, bGameOver, EpicTales.s_Instance.stageInfo.iMapIdx, EpicTales.s_Instance.stageInfo.iStageIdx, star, 0);

		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			for(int i=0; i<response.Result1.Count; i++)
			{
				EpicTales.s_Instance.SetRewardItem(response.Result1[i]);
			}

			for(int i=0; i < response.Result5.Count; i++)
			{
				EpicTales.s_Instance.SetAddRewardItem( response.Result5[i] );
			}

			// Result2 carries several ints: index 0 goes to the stone sync, and index 2 is the
			// gold read below.
			EpicTales.s_Instance.SyncBlackStoneFromServer(response.Result2[0],response.Result3);
			
			// Result4 is added to the local realtime clock to turn it into a point in time on that
			// clock.
			EpicTales.s_Instance.m_fDailyInitTime = response.Result4 + TimeManager.realtimeSinceStartup;
			
			StageElement findClearStage = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
			
			if (findClearStage != null)
			{
				if (findClearStage.BattleType == 0)
				{
					EpicTales.s_Instance.AchievementUpdate(51, 1);
				}
				else if (findClearStage.BattleType == 1)
				{
					EpicTales.s_Instance.AchievementUpdate(52, 1);
				}

				// Updating the local counts lets SetMyCnt and the retry checks see the new
				// ChallengeCount without a reload.
				findClearStage.ChallengeCount ++;
				findClearStage.ClearCount ++;
			}

			iRewardGold = response.Result2[2];
			
			EpicTales.s_Instance.AddGold(iRewardGold);
			
			EpicTales.s_Instance.SetLordExp(EpicTales.s_Instance.stageInfo.iRewardLordExp);
			
			MainUserInfo.sInstance.RefreshLordLevel();
			MainUserInfo.sInstance.RefreshLordExp();

			// Guild members gain coins by battle type: type 0 gives 1, type 1 gives 2, and type 2
			// or higher gives 3.
			if (EpicTales.s_Instance.myGuildId > 0)
			{
				if (findClearStage.BattleType == 0)
				{
					EpicTales.s_Instance.AddCoin(eItemKind.Coin3, 1);
				}
				else if (findClearStage.BattleType == 1)
				{
					EpicTales.s_Instance.AddCoin(eItemKind.Coin3, 2);
				}
				else if (findClearStage.BattleType >= 2)
				{
					EpicTales.s_Instance.AddCoin(eItemKind.Coin3, 3);
				}
			}

			DBG.Log ("Get RewardItem Succese!");
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NotEnoughBlackStone)
		{
			DBG.Log(ErrorCode.NotEnoughBlackStone + " : "+ response.ReturnCode);
			
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(368));
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NotEnoughChallengeCnt)
		{
			DBG.Log(ErrorCode.NotEnoughBlackStone + " : "+ response.ReturnCode);
			
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(369));
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NotEnoughCount)
		{
			DBG.Log(ErrorCode.NotEnoughCount + " : "+ response.ReturnCode);
			
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(370));
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NoStageInfo)
		{
			DBG.Log(ErrorCode.NoStageInfo + " : "+ response.ReturnCode);
			
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(371));
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			
			DBG.Log(response.ReturnCode);
		}

		// Cleared on every outcome, which releases SettingScoller. bErrorFlag is written in the
		// same frame, so the caller sees both values together.
		bRecvFlag = false;

		if (response.ReturnCode == 0)
		{
			bErrorFlag = true;
		}
		else
		{
			bErrorFlag = false;
		}
	}
}

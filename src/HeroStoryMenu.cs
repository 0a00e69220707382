/*
 * Drives the hero story screen, which shows one of two child pages chosen by the sub-page value on
 * EpicTales. SettingMenu hides the page not in use, creates the wanted page on first use or
 * reactivates it, fills it, and then decides whether the next arrow shows. The next button asks
 * for confirmation and runs CoRefreshHeroStoryData. That coroutine sends the current page plus one
 * to the server, stores the returned heroes, partners, ticket count, sub page and reset timer on
 * EpicTales, and calls SettingMenu again. The first page reads the same ticket count and reset
 * timer every frame to show the time left.
 */
using UnityEngine;
using System.Collections;

using Locus.NetMessage;
using ArenaSystem;
using System.Collections.Generic;

using UnityEngine.UI;

/// <summary>
/// First page of the hero story screen. It reads all its values from EpicTales and writes back only
/// the ticket count, and only when the daily timer runs out.
/// </summary>
public class HeroStoryFirstStep : MonoBehaviour
{
	public LocalizedText userName;
	public LocalizedText battleEndCntText;
	public LocalizedText ticketText;
	public LocalizedText battleComplateText;
	public Text resetTimeText;
	public Text heartNumText;
	
	/// <summary>
	/// Refreshes the heart count whenever the page becomes active; SettingPage sets the same value
	/// again.
	/// </summary>
	void OnEnable()
	{
		heartNumText.text = EpicTales.s_Instance.coinExchangeDic[5].ExchangeCoin.ToString();
	}
	
	/// <summary>
	/// Runs every frame, so the countdown label and the ticket reset follow the clock without a
	/// separate timer.
	/// </summary>
	void Update()
	{
		SetResetTimeText();
	}
	
	public void SettingPage()
	{
		userName.text = EpicTales.s_Instance.m_playerName;
		heartNumText.text = EpicTales.s_Instance.coinExchangeDic[5].ExchangeCoin.ToString();
		// The translated string is a format pattern, and the stored page number fills its first
		// placeholder.
		battleEndCntText.text = string.Format(Translation.GetStr(10162), EpicTales.s_Instance.m_iHeroStoryPage);
		SetTicketText();
		battleComplateText.text = string.Format("{0} : ", Translation.GetStr(10097));
	}
	
	private void SetResetTimeText()
	{
		// m_fDailyInitTime is a point on the realtimeSinceStartup clock, stored by
		// CoRefreshHeroStoryData as server seconds plus the clock at that moment, so the
		// difference is the number of seconds left.
		float aliveTime = EpicTales.s_Instance.m_fDailyInitTime - TimeManager.realtimeSinceStartup;
		// Once the time is used up, the ticket count is set to 1 on every frame and the countdown
		// label keeps its last text, until a refresh moves m_fDailyInitTime forward.
		if(aliveTime <= 0f)
		{
			//초기화
			EpicTales.s_Instance.m_iHeroStoryTicket = 1;
			SetTicketText();
		}
		else
		{
			// The int cast drops fractions, so 59.9 seconds left is shown as 59.
			resetTimeText.text = EpicTales.s_Instance.RemainTimeToString3((int)aliveTime);
		}
	}
	
	private void SetTicketText()
	{
		ticketText.text = EpicTales.s_Instance.m_iHeroStoryTicket.ToString();
	}
	
	public void ClickExchangeBtn()
	{
		UIManager.s_Instance.ShowMenu (MENUNAME_E.CoinExchangeMenu);
		UIManager.s_Instance.m_CoinExchangeMenu.ChangeCoinExchangeList(4);
	}
	
	/// <summary>
	/// The reset popup is offered only when no tickets remain; with one or more left, a notice is
	/// shown instead.
	/// </summary>
	public void ClickResetBtn()
	{
		if(EpicTales.s_Instance.m_iHeroStoryTicket > 0)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10115));
			return;
		}
		else
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.ArenaResetPopup);
			UIManager.s_Instance.m_ArenaResetPopup.SettingPopup(ArenaResetPopupKind_E.HeroStory);
		}
	}
	
}

/// <summary>
/// Screen container that holds both step pages as children, together with the arrow that leads on
/// from them.
/// </summary>
public class HeroStoryMenu : UIMenu {
	public HeroStoryFirstStep firstStep;
	public HeroStorySecondStep secondStep;
	public GameObject arrowObj;
	
	/// <summary>
	/// Sub page 0 shows the first step and any other value shows the second. The page not in use is
	/// only deactivated, not destroyed, so switching back to it reuses the same object.
	/// </summary>
	public void SettingMenu()
	{
		//첫번째페이지
		if (EpicTales.s_Instance.m_iHeroStorySubPage == 0)
		{
			if (secondStep != null)
			{
				secondStep.gameObject.SetActive(false);
			}
			
			if (firstStep == null)
			{
				// On first use the first step is loaded from a bundle path, while the second step
				// comes from a prefab held on EpicTales.
				GameObject loadFirstStep = BundleResources.Load ("Prefabs/UI/Menu/HeroStoryFirstStepMenu") as GameObject;
				GameObject goFirstStep = Instantiate (loadFirstStep) as GameObject;
				firstStep = goFirstStep.GetComponent<HeroStoryFirstStep>();
				// The page is parented after instantiation, so its scale and position are then
				// reset to place it at the centre of this menu at its normal size.
				firstStep.transform.SetParent (this.transform);
				firstStep.transform.localScale = Vector3.one;
				firstStep.transform.localPosition = Vector3.zero;
			}
			else
			{
				firstStep.gameObject.SetActive(true);
			}
			
			firstStep.SettingPage();
			//우측 넘어가는 화살표 Obj
			arrowObj.transform.SetAsLastSibling();
		}
		//두번째
		else
		{
			if (firstStep != null)
			{
				firstStep.gameObject.SetActive(false);
			}
			
			if (secondStep == null)
			{
				GameObject loadSecondStep = EpicTales.s_Instance.HeroStorySecondStepMenu;
				GameObject goSecondStep = Instantiate (loadSecondStep) as GameObject;
				secondStep = goSecondStep.GetComponent<HeroStorySecondStep>();
				secondStep.transform.SetParent (this.transform);
				secondStep.transform.localScale = Vector3.one;
				secondStep.transform.localPosition = Vector3.zero;
			}
			else
			{
				secondStep.gameObject.SetActive(true);
			}
			secondStep.SettingPage();
			// Moving the arrow to the last sibling keeps it drawn above a step page that has just
			// been parented under this menu.
			arrowObj.transform.SetAsLastSibling();
		}
		CheckArrow();
		if(EpicTales.IsTutorial(44))
		{
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(44));
		}
	}

	public void HideMenu()
	{
		UIManager.s_Instance.HideMenu(MENUNAME_E.HeroStoryMenu);
	}

	public override void ShowTooltip()
	{
		if(secondStep != null)
			secondStep.SetToolTip();
	}
	
	/// <summary>
	/// On the first step the arrow always shows. On a later sub page p, stages (p-1)*4 to p*4-1 are
	/// checked; for p = 2 that is stages 4 to 7. The arrow shows only if each of those stages has a
	/// clear count above zero and NeedGetReward set, and a single failing stage hides it.
	/// </summary>
	private void CheckArrow()
	{
		if (EpicTales.s_Instance.m_iHeroStorySubPage == 0)
		{
			arrowObj.gameObject.SetActive(true);
			return;
		}
		
		//현재 페이지의 모든 스테이지 클리어 및 보상 상태 검색
		bool isEmptyReward = true;
		for (int i = ((EpicTales.s_Instance.m_iHeroStorySubPage-1)*4) ; i < (EpicTales.s_Instance.m_iHeroStorySubPage*4) ; i ++)
		{
			if (EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[i].ClearCount <= 0 ||
				!EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[i].NeedGetReward)
			{
				isEmptyReward = false;
			}
		}
		arrowObj.gameObject.SetActive(isEmptyReward);
	}

	/// <summary>
	/// Without tickets the first page cannot move on, but later sub pages reach the confirmation
	/// even with zero tickets.
	/// </summary>
	public void ClickNextBtn()
	{
		if ((EpicTales.s_Instance.m_iHeroStoryTicket <= 0) && 
			(EpicTales.s_Instance.m_iHeroStorySubPage == 0))
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10171));
			return;
		}
		
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.ChoosePopup);
		UIManager.s_Instance.m_ChoosePopup.SettingPopup(true,
		                                                Translation.GetStr(4136),
		                                                Translation.GetStr(4137),
		                                                Translation.GetStr(10125),
		                                                delegate(bool bok)
		                                                {
			// The request is started only while connected; otherwise the popup just closes and
			// nothing is sent.
			if(bok)
			{
				UIManager.s_Instance.HidePopup(POPUPNAME_E.ChoosePopup);
				if(NetworkMgr.IsConnected())
					StartCoroutine(CoRefreshHeroStoryData());
			}
		});
		
	}
	public IEnumerator CoRefreshHeroStoryData()
	{
		// Sends GetTopBattlePower(6) and the page being asked for, which is the current sub page
		// plus one cast to byte. The reply carries five results, which are used in order below.
		var req = NetworkMgr.GameServer.SendOPREncrypted<List<SvrHeroStory>, List<ArenaStoryDTO>, int, byte, float>("sendHeroStoryRefresh", EpicTales.s_Instance.GetTopBattlePower(6), (byte)(EpicTales.s_Instance.m_iHeroStorySubPage+1));
		
		yield return req.WaitUntilDoneWithLoadingBar();
		
		if(req.IsSucceeded)
		{
			// When the request was made from the first page, every hero in baseObjDic gets story
			// HP 100 and MP 0 before the server data is applied, and the sorted hero list is
			// rebuilt.
			if (EpicTales.s_Instance.m_iHeroStorySubPage == 0)
			{
				BaseElementDic dic = EpicTales.s_Instance.baseObjDic;
				// The keys are copied into a list first, so each entry can be reached by position
				// inside the index loop.
				List<int> dicKeys = new List<int>(dic.Keys);
				
				for (int i = 0 ; i < dic.Count ; i ++)
				{
					dic[dicKeys[i]].m_HeroStoryHp = 100;
					dic[dicKeys[i]].m_HeroStoryMp = 0;
				}
				EpicTales.s_Instance.SetSortAdventureHeroBaseObjList();
			}
			
			for (int i = 0 ; i < req.Result1.Count ; i ++)
			{
				EpicTales.s_Instance.SetHeroStoryInfo(req.Result1[i]);
			}

			EpicTales.s_Instance.m_ArenaStoryPartner = req.Result2;
			
			EpicTales.s_Instance.m_iHeroStoryTicket = req.Result3;
			EpicTales.s_Instance.m_iHeroStorySubPage = req.Result4;
			// Stores the reset point as a clock value: a reply of 3600 at clock 100 gives 3700,
			// and at clock 700 the first page shows 3000 seconds left.
			EpicTales.s_Instance.m_fDailyInitTime = req.Result5 + TimeManager.realtimeSinceStartup;
			
			// Redraws with the sub page just received, so the screen switches steps if the server
			// changed the page.
			SettingMenu();
			if (EpicTales.s_Instance.m_iHeroStoryResetCnt < 1)
			{
				EpicTales.s_Instance.SetRetention("HeroBattle_Start");
			}	
			
			if(EpicTales.IsTutorial(45))
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(45));
			}


			DBG.Log("Refresh HeroStory Succese");
		}
		else
		{
			// Three return codes get their own notice, and any other failure goes to the shared
			// error handler.
			if (req.ReturnCode == 17)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10172));
			}
			else if(req.ReturnCode == 13)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4138));
			}
			else if(req.ReturnCode == 101)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(314));
			}
			else
			{
				NetworkMgr.Instance.ProcessError(req);
				DBG.Log (req.ReturnCode);
			}
		}
		
		// Runs after both success and failure, so the confirmation popup is closed once the
		// request is over.
		if (UIManager.s_Instance.m_ChoosePopup)
			UIManager.s_Instance.HidePopup(POPUPNAME_E.ChoosePopup);
	}
}

public class HeroStoryStageCellInfo
{
	public int		idx;
}

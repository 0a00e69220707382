/*
 * Shows the achievement list for one of two tabs, Mission or Daily. It filters the shared
 * achievementElementDic on EpicTales.s_Instance.m_protoDataMgr into achievementElementList, sorts
 * that with SortAchievement and fills a ReuseableScroller from it. Tab buttons call
 * AchievementInitSetting, which stores achievementType and rebuilds through SettingMenu and then
 * CreateAndResetAchievement. A claim goes through GetAchievementItem: online it runs
 * CoAchievement, which writes the server's result into the shared element and then rebuilds the
 * list or removes the finished row; offline it advances iRewardStep locally. Both paths end by
 * showing the reward popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementMenu : UIMenu
{
	public ReuseableScroller m_ReuseableScroller;
	public AchievementTabBtn[] tabBtn;
	/// <summary>
	/// Tab currently shown. SettingMenu reads it to choose the filter, and AchievementInitSetting
	/// is the only place that changes it.
	/// </summary>
	AchievementType_E achievementType;
	/// <summary>
	/// Number of rows CreateAndResetAchievement adds to the scroller. SettingMenu sets it to the
	/// filtered list size before that call, so the initial 10 is never used for a rebuild.
	/// </summary>
	int mi_Count = 10;
	
	/// <summary>
	/// Filtered, sorted rows for the current tab. They are the same element objects as in the
	/// dictionary, so iRewardStep written there is seen here.
	/// </summary>
	List<AchievementElement> achievementElementList = new List<AchievementElement>();
	public void HideMenu()
	{
		UIManager.s_Instance.HideMenu(MENUNAME_E.AchievementMenu);
	}

	
	/// <summary>
	/// On first enable the list is empty and nothing is built here. On later enables the tab is
	/// rebuilt so progress that changed while hidden is shown. If the last filter produced no rows,
	/// this rebuild is skipped too.
	/// </summary>
	private void OnEnable()
	{
		if(achievementElementList.Count > 0)
		{
			SettingMenu();
		}
	}

	public void SettingMenu()
	{
		// Clears the list first so repeated calls don't stack rows; the keys are copied into a
		// list before each one is looked up.
		achievementElementList.Clear();
		List<int> achievementList = new List<int>(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.Keys);
		// The Mission tab keeps Mission elements that still have unclaimed steps. The Daily tab
		// keeps Daily elements, but hides the listed Vnums until their GetNormalAdventureClear
		// check passes.
		if(achievementType == AchievementType_E.Mission)
		{
			for(int i = 0; i < achievementList.Count; i++)
			{
				if(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]].MissionType != AchievementType_E.Mission)
				{
					continue;
				}
				
				// Drops rows whose iRewardStep has reached Step. With Step 3, iRewardStep 3 is
				// skipped and iRewardStep 2 is shown.
				if(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]].Step == EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]].iRewardStep)
				{
					continue;
				}
				
				achievementElementList.Add(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]]);
			}
			
			tabBtn[0].SetActive(true);
			tabBtn[1].SetActive(false);
			
			mi_Count = achievementElementList.Count;
		}
		else
		{
			for(int i = 0; i < achievementList.Count; i++)
			{
				if(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]].MissionType != AchievementType_E.Daily)
				{
					continue;
				}
			
				// Each check pairs one Vnum with one GetNormalAdventureClear call, and the row
				// stays hidden while that call returns false. Vnums not listed here pass
				// unchecked.
				if(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]].Vnum == 54 && !EpicTales.s_Instance.GetNormalAdventureClear(1002, 100206))
				{
					continue;
				}
				if(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]].Vnum == 53 && !EpicTales.s_Instance.GetNormalAdventureClear(1002, 100201))
				{
					continue;
				}
				if(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]].Vnum == 55 && !EpicTales.s_Instance.GetNormalAdventureClear(1004, 100406))
				{
					continue;
				}
				if(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]].Vnum == 56 && !EpicTales.s_Instance.GetNormalAdventureClear(1005, 100506))
				{
					continue;
				}
				if(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]].Vnum == 52 && !EpicTales.s_Instance.GetNormalAdventureClear(1001, 100112))
				{
					continue;
				}
				if(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]].Vnum == 58 && !EpicTales.s_Instance.GetNormalAdventureClear(1001, 100103))
				{
					continue;
				}
				
				if(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]].Vnum == 62 && !EpicTales.s_Instance.GetNormalAdventureClear(1003, 100306))
				{
					continue;
				}
				
				if(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]].Vnum == 63 && !EpicTales.s_Instance.GetNormalAdventureClear(1004, 100412))
				{
					continue;
				}
				
				if(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]].Vnum == 64 && !EpicTales.s_Instance.GetNormalAdventureClear(1001, 100104))
				{
					continue;
				}
 
				achievementElementList.Add(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]]);
			}
			
			tabBtn[0].SetActive(false);
			tabBtn[1].SetActive(true);
			
			mi_Count = achievementElementList.Count;
		}
		
		
		// Notification dots for both tabs are recomputed from the whole dictionary, not only from
		// the visible rows.
		tabBtn[0].notiImg.gameObject.SetActive(getAchievementMissionNotifyCheck());
		tabBtn[1].notiImg.gameObject.SetActive(getAchievementDailyNotifyCheck());
		
		// Sorting runs after filtering and before the scroller is filled, so the scroller shows
		// rows in SortAchievement order.
		achievementElementList.Sort(new SortAchievement());
		
		CreateAndResetAchievement();
	}
	
	void CreateAndResetAchievement()
	{
		// Clears the scroller so rows from the previous tab don't remain. When there are zero
		// rows, no focus or refresh happens.
		m_ReuseableScroller.Clear();

		for (int i = 0; i < mi_Count; i++)
		{
			m_ReuseableScroller.Add(achievementElementList[i]);
		}
		
		if (m_ReuseableScroller.Count > 0)
		{
			m_ReuseableScroller.FocusIndex(0);
			m_ReuseableScroller.RefreshAll();
		}
	}
	
	
	/// <summary>
	/// tabClick is true when the call comes from AchievementTabBtn.Click, so clicking the tab
	/// already shown does nothing. Calls with tabClick false always rebuild, and CoAchievement uses
	/// this to refresh the same tab.
	/// </summary>
	public void AchievementInitSetting(AchievementType_E mi, bool tabClick = false)
	{
		if(tabClick && achievementType == mi)
		{
			return;
		}

		achievementType = mi;
		SettingMenu();
	}

	public void GetAchievementItem(int iAchievementVnum)
	{
		// Offline, iRewardStep is advanced by one but never past Step. With Step 3, a value of 2
		// becomes 3, and a value of 3 stays 3.
		if (NetworkMgr.IsConnected())
		{
			StartCoroutine(CoAchievement(iAchievementVnum));
		}
		else
		{
			if(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[iAchievementVnum].iRewardStep < EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[iAchievementVnum].Step)
			{
				EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[iAchievementVnum].iRewardStep++;
			}
			
			m_ReuseableScroller.RefreshAll();
			
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.AchievementRewardPopup);
			UIManager.s_Instance.m_AchievementRewardPopup.SettingPopup(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[iAchievementVnum]);
		}
	}
	
	public IEnumerator CoAchievement(int iAchievementVnum)
	{
		// Going by the inline names, Result1 is the granted items and Result2 the new reward step;
		// Result3 goes into m_iBlackStone only when Result4 is true.
		var response = NetworkMgr.GameServer.SendOPREncrypted<List<SvrRewardItem>, 
				int,            // rewardStep
				int,            // bs
				bool>           // bchange
				("sendAchievenemt", iAchievementVnum);
			
		yield return response.WaitUntilDoneWithLoadingBar();
		// On success the response is applied to the element and the UI. Two known return codes
		// show notice popups, and every other failure goes to NetworkMgr.Instance.ProcessError.
		if (response.IsSucceeded)
		{
			for (int i = 0; i < response.Result1.Count; i++)
			{
				EpicTales.s_Instance.AddRewardItemToInven(response.Result1[i]);
				
				DBG.Log("sendAchievenemt Vnum : " + response.Result1[i].Vnum);
			}

			EpicTales.s_Instance.m_InfoNotifyData.setNotify();
			AchievementElement m = EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[iAchievementVnum];
			// The server's step replaces the local value instead of being incremented here.
			m.iRewardStep = response.Result2;
			
			DBG.Log("Reward Step : " + response.Result2);
			EpicTales.s_Instance.SetLordExp(m.LordExp);

			if (response.Result4)
				EpicTales.s_Instance.m_iBlackStone = response.Result3;

			MainUserInfo.sInstance.SetUserInfo();
			
			// For Daily rows, a returned step of 0 or less resets the progress fields and the tab
			// is rebuilt. When myGuildId is above 0, one Coin3 is also added.
			if(m.MissionType == AchievementType_E.Daily)
			{
				//데일리는 리셋이 있다.
				if(m.iRewardStep <= 0)
				{
					//기본값으로 리셋
					m.bReward = false;
					m.iValue = 0;
				}
				
				AchievementInitSetting(achievementType);
				
				if (EpicTales.s_Instance.myGuildId > 0)
				{
					//내 길드가
					//퀘스트데일리 버튼누르면 길드일퀘 호박이자 지급
					EpicTales.s_Instance.AddCoin(eItemKind.Coin3, 1);
				}
			}
			else
			{
				// A Mission element that is fully claimed is removed from the scroller directly,
				// matching the SettingMenu filter. Otherwise the tab is rebuilt so the row shows
				// its next step.
				if(m.iRewardStep == m.Step)
				{
					for(int i=0; i< m_ReuseableScroller.Count; i++)
					{
						AchievementElement ae = (AchievementElement)m_ReuseableScroller[i];
						if(ae.Vnum == iAchievementVnum)
						{
							m_ReuseableScroller.Remove(ae);
						}
					}
				}
				else
				{
					AchievementInitSetting(achievementType);
				}
			}

			// Dots are refreshed only after iRewardStep is updated, because both checks read it.
			tabBtn[0].notiImg.gameObject.SetActive(getAchievementMissionNotifyCheck());
			tabBtn[1].notiImg.gameObject.SetActive(getAchievementDailyNotifyCheck());
			EpicTales.s_Instance.m_InfoNotifyData.setAchievementNotify();
				
			if(EpicTales.IsTutorial(2))
			{
				EpicTales.SetTutorial(2);
			}
			
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.AchievementRewardPopup);
			UIManager.s_Instance.m_AchievementRewardPopup.SettingPopup(m);
		}
		else if (response.ReturnCode == (int)ErrorCode.erroe_busyAchithemt)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4192));
		}
		else if(response.ReturnCode == (int)ErrorCode.erroe_lackachithemt)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4193));
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}
	
	/// <summary>
	/// Returns true at the first Mission element where iValue/GiveValue exceeds iRewardStep. With
	/// integer division, iValue 25 and GiveValue 10 give 2, so iRewardStep 1 counts as claimable
	/// and 2 does not.
	/// </summary>
	public bool getAchievementMissionNotifyCheck()
	{
		List<int> achievementList = new List<int>(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.Keys);
		
		for(int i=0; i< achievementList.Count; i++)
		{
			AchievementElement m = EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]];
			int achievementKey = m.Vnum;
			
			AchievementElement ele = EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementKey];
			if(ele.MissionType != AchievementType_E.Mission)
			{
				continue;
			}
			
			if(ele.iValue/ele.GiveValue > ele.iRewardStep)
			{
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// Applies the same claimable test to Daily elements.
	/// </summary>
	public bool getAchievementDailyNotifyCheck()
	{
		List<int> achievementList = new List<int>(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.Keys);
		
		for(int i=0; i< achievementList.Count; i++)
		{
			AchievementElement m = EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementList[i]];
			int achievementKey = m.Vnum;
			
			AchievementElement ele = EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[achievementKey];
			if(ele.MissionType != AchievementType_E.Daily )
			{
				continue;
			}
			
			if(ele.iValue/ele.GiveValue > ele.iRewardStep)
			{
				return true;
			}
		}

		return false;
	}
}

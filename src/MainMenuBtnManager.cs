/*
 * Drives the main menu's notification badges and its step-by-step guide button. Awake registers
 * the static instance and allocates the per-kind flags, and Start sets the day-reward, event and
 * package badges from saved keys and game state. SettingGuide builds a queue of guide entries, at
 * most one per AlramGuide_E kind, in enum order. ClickGuideBtn opens the popup for the current
 * entry, and ClickHideGuide advances to the next one, hiding the button once the queue is used up.
 * Each later OnEnable rebuilds the queue from the current game state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuBtnManager : MonoBehaviour
{
	public static MainMenuBtnManager sInstance = null;

	public GameObject dayRewardNotiObj;

	public GameObject eventBtn;

	public GameObject eventNotiObj;

	public GameObject packageBtn;

	public GameObject packageNotiObj;

	public GameObject mg_GuideBtn;

	public GameObject mg_GuideAlram;

	public MainMenuGuideFuntionPopup m_MainMenuGuideFuntionPopup;

	/// <summary>
	/// One flag per guide kind, indexed by the AlramGuide_E value; it must hold at least 8 entries
	/// because SettingGuide walks values 0 to 7.
	/// </summary>
	private bool[] mb_InfoSetState;

	/// <summary>
	/// Position of the next guide entry to show in mlst_Guide; only ClickHideGuide advances it.
	/// </summary>
	private int mi_GuideIndex;

	/// <summary>
	/// Stays false until Start has run once, so OnEnable leaves the first build to Start.
	/// </summary>
	private bool mb_SetShowGuide;

	private List<GuideInfo> mlst_Guide = new List<GuideInfo>();

	private void Awake()
	{
		sInstance = this;
		// The event button is hidden when NetworkMgr.isReviewVer is set, and Start then skips
		// SetEvent.
		eventBtn.SetActive((!NetworkMgr.isReviewVer) ? true : false);
		mb_InfoSetState = new bool[8];
	}

	private void Start()
	{
		RefreshDayRewardNoti();
		if (!NetworkMgr.isReviewVer)
		{
			SetEvent();
		}
		SetPackage();
		mi_GuideIndex = 0;
		// The flags must be cleared before SettingGuide, because every case stops searching once
		// its flag is set; stale flags would leave kinds out.
		for (int i = 0; i < 8; i++)
		{
			mb_InfoSetState[i] = false;
		}
		SettingGuide();
		mb_SetShowGuide = true;
	}

	/// <summary>
	/// Rebuilds the guide queue from the current state whenever the menu is shown again after its
	/// first start, and restarts from the first entry.
	/// </summary>
	private void OnEnable()
	{
		if (mb_SetShowGuide)
		{
			mi_GuideIndex = 0;
			for (int i = 0; i < 8; i++)
			{
				mb_InfoSetState[i] = false;
			}
			SettingGuide();
		}
	}

	/// <summary>
	/// The badge shows until a "Package" key exists in PlayerPrefsMgr; its presence hides it.
	/// </summary>
	public void SetPackage()
	{
		if (!PlayerPrefsMgr.HasKey("Package"))
		{
			packageNotiObj.SetActive(true);
		}
		else
		{
			packageNotiObj.SetActive(false);
		}
	}

	public void SetEvent()
	{
		if (!PlayerPrefsMgr.HasKey("Event"))
		{
			eventNotiObj.SetActive(true);
		}
		else
		{
			eventNotiObj.SetActive(false);
		}
	}

	/// <summary>
	/// The badge is hidden once the attendance count reaches 28, whatever m_AttendReward says. For
	/// example, a count of 27 with m_AttendReward false shows it, and a count of 28 hides it.
	/// </summary>
	public void RefreshDayRewardNoti()
	{
		if (EpicTales.s_Instance.m_AttendCount >= 28)
		{
			dayRewardNotiObj.SetActive(false);
		}
		else
		{
			dayRewardNotiObj.SetActive(EpicTales.s_Instance.m_AttendReward ? false : true);
		}
	}

	public void ClickDayRewardPopup()
	{
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.DayRewardPopup, false);
		UIManager.s_Instance.m_DayRewardPopup.SettingPopup();
	}

	public void ClickEventPopup()
	{
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.EventPopup, false);
		UIManager.s_Instance.m_EventPopup.SettingPopup();
	}

	public void ClickNotificationBtn()
	{
		// executeHome runs only in device builds, so the button does nothing in the editor.
		if (!Application.isEditor)
		{
			GLink.sharedInstance().executeHome();
		}
	}

	public void ClickPackageBtn()
	{
		// The menu is shown before shopType is set and SettingMenu runs, so the shop opens on the
		// package tab.
		UIManager.s_Instance.ShowMenu(MENUNAME_E.ShopMenu);
		UIManager.s_Instance.m_ShopMenu.shopType = ShopType.Package;
		UIManager.s_Instance.m_ShopMenu.SettingMenu();
	}

	public void ClickGuideBtn()
	{
		m_MainMenuGuideFuntionPopup.gameObject.SetActive(true);
		// The current entry is read by index, so this relies on the button being visible only
		// while mi_GuideIndex is inside mlst_Guide.
		m_MainMenuGuideFuntionPopup.SettingPopup(mlst_Guide[mi_GuideIndex]);
	}

	/// <summary>
	/// Each dismissal moves to the next entry. For example, with two entries, the second dismissal
	/// makes the index 2, which is not less than Count, so the button and its alarm are hidden.
	/// </summary>
	public void ClickHideGuide()
	{
		mi_GuideIndex++;
		if (mi_GuideIndex >= mlst_Guide.Count)
		{
			mg_GuideBtn.SetActive(false);
			mg_GuideAlram.SetActive(false);
		}
		m_MainMenuGuideFuntionPopup.gameObject.SetActive(false);
	}

	private void SettingGuide()
	{
		// The list of heroes is fetched after setGradeSortBaseObjList runs, so heroes are checked
		// in the order that call leaves.
		mlst_Guide.Clear();
		EpicTales.s_Instance.setGradeSortBaseObjList();
		List<BaseObj> mlst_BaseObj = EpicTales.s_Instance.mlst_BaseObj;
		for (AlramGuide_E alramGuide_E = AlramGuide_E.Day; (int)alramGuide_E < 8; alramGuide_E++)
		{
			BaseObj baseObj = null;
			GuideInfo guideInfo = new GuideInfo();
			guideInfo.m_GuideKind = alramGuide_E;
			switch (guideInfo.m_GuideKind)
			{
			case AlramGuide_E.Day:
				// The Day kind scans achievement elements. It resolves each element through its
				// Vnum and adds the guide on the first daily mission whose iRewardStep is 0 or
				// less.
				if (mb_InfoSetState[(int)guideInfo.m_GuideKind])
				{
					break;
				}
				guideInfo.mi_MsgId = 525;
				{
					List<int> list = new List<int>(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.Keys);
					for (int i = 0; i < list.Count; i++)
					{
						AchievementElement achievementElement = EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[list[i]];
						int vnum = achievementElement.Vnum;
						AchievementElement achievementElement2 = EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[vnum];
						if (achievementElement2.MissionType == AchievementType_E.Daily && achievementElement2.iRewardStep <= 0)
						{
							mb_InfoSetState[(int)guideInfo.m_GuideKind] = true;
							mlst_Guide.Add(guideInfo);
							break;
						}
					}
				}
				break;
			// Entries are added in enum order, so the guide walks kinds from Day to WakeUp.
			case AlramGuide_E.EquipReinforce:
				for (int j = 0; j < mlst_BaseObj.Count; j++)
				{
					baseObj = mlst_BaseObj[j];
					if (mb_InfoSetState[(int)guideInfo.m_GuideKind])
					{
						break;
					}
					guideInfo.mi_MsgId = 526;
					if (EpicTales.s_Instance.m_InfoNotifyData.getHeroAllPartyEquipNotify(baseObj.m_iVnum))
					{
						guideInfo.mi_HeroVnum = baseObj.m_iVnum;
						guideInfo.m_HeroPlaceSubMenu = HeroPlaceRightMenu_E.HeroInfo;
						List<bool> state = EpicTales.s_Instance.m_InfoNotifyData.getProtoHeroNotify(baseObj.m_iVnum).getState(NotifyType_e.EquipGradeUp);
						List<bool> state2 = EpicTales.s_Instance.m_InfoNotifyData.getProtoHeroNotify(baseObj.m_iVnum).getState(NotifyType_e.EquipUpgrade);
						// num holds the first slot where either grade-up or upgrade is flagged,
						// and stays -1 if none is.
						int num = -1;
						for (int k = 0; k < state.Count; k++)
						{
							if ((state[k] || state2[k]) && num == -1)
							{
								num = k;
							}
						}
						guideInfo.mi_HeroEquipSlot = num;
						mb_InfoSetState[(int)guideInfo.m_GuideKind] = true;
						mlst_Guide.Add(guideInfo);
					}
				}
				break;
			case AlramGuide_E.SkillLevelUp:
				for (int l = 0; l < mlst_BaseObj.Count; l++)
				{
					baseObj = mlst_BaseObj[l];
					if (mb_InfoSetState[(int)guideInfo.m_GuideKind])
					{
						break;
					}
					guideInfo.mi_MsgId = 527;
					// The first hero with a skill notify is picked only while the player has skill
					// points above zero.
					if (EpicTales.s_Instance.m_iSkillPoint <= 0 || !EpicTales.s_Instance.m_InfoNotifyData.getHeroAllPartySkillNotify(baseObj.m_iVnum))
					{
						continue;
					}
					guideInfo.mi_HeroVnum = baseObj.m_iVnum;
					guideInfo.m_HeroPlaceSubMenu = HeroPlaceRightMenu_E.Skill;
					mb_InfoSetState[(int)guideInfo.m_GuideKind] = true;
					mlst_Guide.Add(guideInfo);
				}
				break;
			case AlramGuide_E.LevelUp:
				for (int m = 0; m < mlst_BaseObj.Count; m++)
				{
					baseObj = mlst_BaseObj[m];
					if (mb_InfoSetState[(int)guideInfo.m_GuideKind])
					{
						break;
					}
					guideInfo.mi_MsgId = 528;
					if (EpicTales.s_Instance.m_InfoNotifyData.getHeroAllPartyLevelUpNotify(baseObj.m_iVnum))
					{
						guideInfo.mi_HeroVnum = baseObj.m_iVnum;
						guideInfo.m_HeroPlaceSubMenu = HeroPlaceRightMenu_E.HeroInfo;
						mb_InfoSetState[(int)guideInfo.m_GuideKind] = true;
						mlst_Guide.Add(guideInfo);
					}
				}
				break;
			case AlramGuide_E.Training:
				for (int n = 0; n < mlst_BaseObj.Count; n++)
				{
					baseObj = mlst_BaseObj[n];
					if (mb_InfoSetState[(int)guideInfo.m_GuideKind])
					{
						break;
					}
					guideInfo.mi_MsgId = 529;
					if (EpicTales.s_Instance.m_InfoNotifyData.getHeroAllPartyTrainingNotify(baseObj.m_iVnum))
					{
						guideInfo.mi_HeroVnum = baseObj.m_iVnum;
						guideInfo.m_HeroPlaceSubMenu = HeroPlaceRightMenu_E.HeroInfo;
						mb_InfoSetState[(int)guideInfo.m_GuideKind] = true;
						mlst_Guide.Add(guideInfo);
					}
				}
				break;
			case AlramGuide_E.SoulStone:
				for (int num2 = 0; num2 < mlst_BaseObj.Count; num2++)
				{
					baseObj = mlst_BaseObj[num2];
					if (mb_InfoSetState[(int)guideInfo.m_GuideKind])
					{
						break;
					}
					guideInfo.mi_MsgId = 530;
					if (EpicTales.s_Instance.m_InfoNotifyData.getHeroAllPartySoulStoneSlotNotify(baseObj.m_iVnum))
					{
						guideInfo.mi_HeroVnum = baseObj.m_iVnum;
						guideInfo.m_HeroPlaceSubMenu = HeroPlaceRightMenu_E.Solidarity;
						mb_InfoSetState[(int)guideInfo.m_GuideKind] = true;
						mlst_Guide.Add(guideInfo);
					}
				}
				break;
			case AlramGuide_E.Evolution:
				for (int num3 = 0; num3 < mlst_BaseObj.Count; num3++)
				{
					baseObj = mlst_BaseObj[num3];
					if (mb_InfoSetState[(int)guideInfo.m_GuideKind])
					{
						break;
					}
					// Evolution only considers heroes with a grade above zero. WakeUp below takes
					// grade zero with the same grade-up notify, so a hero feeds at most one of the
					// two kinds.
					if (baseObj.m_iGrade <= 0)
					{
						continue;
					}
					guideInfo.mi_MsgId = 531;
					if (EpicTales.s_Instance.m_InfoNotifyData.getHeroAllPartyHeroGradeUpNotify(baseObj.m_iVnum))
					{
						guideInfo.mi_HeroVnum = baseObj.m_iVnum;
						guideInfo.m_HeroPlaceSubMenu = HeroPlaceRightMenu_E.HeroInfo;
						mb_InfoSetState[(int)guideInfo.m_GuideKind] = true;
						mlst_Guide.Add(guideInfo);
					}
				}
				break;
			case AlramGuide_E.WakeUp:
				for (int num4 = 0; num4 < mlst_BaseObj.Count; num4++)
				{
					baseObj = mlst_BaseObj[num4];
					if (mb_InfoSetState[(int)guideInfo.m_GuideKind])
					{
						break;
					}
					if (baseObj.m_iGrade != 0)
					{
						continue;
					}
					guideInfo.mi_MsgId = 533;
					if (EpicTales.s_Instance.m_InfoNotifyData.getHeroAllPartyHeroGradeUpNotify(baseObj.m_iVnum))
					{
						guideInfo.mi_HeroVnum = baseObj.m_iVnum;
						guideInfo.m_HeroPlaceSubMenu = HeroPlaceRightMenu_E.HeroInfo;
						mb_InfoSetState[(int)guideInfo.m_GuideKind] = true;
						mlst_Guide.Add(guideInfo);
					}
				}
				break;
			}
		}
		// Everything is hidden first, and the popup closed, so a rebuild that finds nothing leaves
		// no stale button visible.
		mg_GuideBtn.SetActive(false);
		mg_GuideAlram.SetActive(false);
		m_MainMenuGuideFuntionPopup.gameObject.SetActive(false);
		if (mlst_Guide.Count > 0)
		{
			mg_GuideBtn.SetActive(true);
			mg_GuideAlram.SetActive(true);
		}
	}
}

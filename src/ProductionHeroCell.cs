/*
 * Fills one hero row of a reusable scroll list from a ProductionHeroCellInfo and forwards taps on
 * it. OnVisible passes the info to SettingCell, which copies the index and hero, sets the icon,
 * frame, class and level, and then shows either the grade label or the seed marker. When the
 * nine-unit selection popup is open, the row shows race icons. Otherwise it marks a hero already
 * dispatched to a town slot whose reward is pending. Click sends the stored index to whichever of
 * those two screens is active.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Per-row data for the hero list. mi_Index is the row's position in the scroller, which Click
/// hands back to the selection screens, and mb_Select drives the selection highlight.
/// </summary>
public class ProductionHeroCellInfo
{
	public int mi_Index;
	public BaseObj m_BaseObj;
	public bool mb_Select;
}

public class ProductionHeroCell : MonoBehaviour
{
	public Image mi_HeroIcon;
	public Image mi_Frame;
	public Image mi_BattleType;
	public Image mi_RaceIcon;
	public Image mi_RaceCheckIcon;
	public UIImageFont mt_Level;
	public Text mt_Grade;

	public GameObject mg_Seed;
	public GameObject mg_Dispatch;
	public GameObject mg_Select;

	int mi_Index;
	BaseObj m_BaseObj;

	public void OnVisible (ProductionHeroCellInfo info)
	{
		SettingCell (info);
	}
	
	void SettingCell (ProductionHeroCellInfo info)
	{
		mi_Index = info.mi_Index;
		m_BaseObj = info.m_BaseObj;

		mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon (m_BaseObj.heroElement.heroIcon);
		mi_Frame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG (m_BaseObj.m_iUpgrade);
		mi_BattleType.sprite = EpicTales.s_Instance.getHeroClassIcon (m_BaseObj.m_eHeroClass);
		
		// 레벨 
		mt_Level.SetText (m_BaseObj.m_iHeroLevel.ToString ());
		
		// 칸 초기화 
		mt_Grade.transform.parent.gameObject.SetActive(false);
		mg_Seed.SetActive (false);
		
		// 등급 
		if (m_BaseObj.m_iGrade > 0) 
		{
			mt_Grade.transform.parent.gameObject.SetActive(true);
			mt_Grade.text = m_BaseObj.m_iGrade.ToString ();
		}
		else
		{
			mg_Seed.SetActive (true);
		}
		
		// The dispatch marker is reset here so a reused row never keeps the marker from a previous
		// hero; only the else branch below can turn it on again.
		mg_Select.SetActive (info.mb_Select);
		mg_Dispatch.SetActive (false);

		// Whether the nine-unit popup exists and is active decides the mode. Click repeats the
		// same test, so what the row shows and what a tap does stay in step.
		if(UIManager.s_Instance.m_NineUnitSelectPopup != null && UIManager.s_Instance.m_NineUnitSelectPopup.gameObject.activeSelf)
		{
			mi_RaceIcon.gameObject.SetActive(true);
			mi_RaceIcon.sprite = EpicTales.s_Instance.getHeroFrameRaceIcon(info.m_BaseObj.m_eHeroRace);

			// In Golden Islands stages the check icon is hidden first and shown again only for
			// superiority or inferiority against the stored solo race, so a neutral matchup shows
			// no check icon.
			if(EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
			{
				mi_RaceCheckIcon.gameObject.SetActive(false);

				eSuperiorityType supType = UIManager.s_Instance.GetSuperiorityType(EpicTales.s_Instance.m_goldenIslandSoloRaceType, m_BaseObj.m_eHeroRace);

				if(supType == eSuperiorityType.Superiority)
				{
					mi_RaceCheckIcon.gameObject.SetActive(true);
					mi_RaceCheckIcon.sprite = UIManager.s_Instance.m_NineUnitSelectPopup.superioritySprite;
				}
				else if(supType == eSuperiorityType.Inferiority)
				{
					mi_RaceCheckIcon.gameObject.SetActive(true);
					mi_RaceCheckIcon.sprite = UIManager.s_Instance.m_NineUnitSelectPopup.inferioritySprite;
				}
			}
		}
		else
		{
			mi_RaceIcon.gameObject.SetActive(false);
			mi_RaceCheckIcon.gameObject.SetActive(false);
		
			// The keys are copied into a list before the dictionary is indexed. The scan stops at
			// the first slot that holds this hero with Reward set.
			List<int> keys = new List<int>(EpicTales.s_Instance.townProductionDic.Keys);
			for(int i = 0; i < keys.Count; i++)
			{
				if(EpicTales.s_Instance.townProductionDic[keys[i]].HeroID == m_BaseObj.m_iVnum && EpicTales.s_Instance.townProductionDic[keys[i]].Reward)
				{
					mg_Dispatch.SetActive (true);
					break;
				}
			}
		}
	}

	public void Click ()
	{
		if(UIManager.s_Instance.m_NineUnitSelectPopup != null && UIManager.s_Instance.m_NineUnitSelectPopup.gameObject.activeSelf)
		{
			// Tapping the hero that is already selected clears the selection by passing -1; a tap
			// on any other row selects that row.
			if(UIManager.s_Instance.m_NineUnitSelectPopup.supporterSelectPopup.currentClickHeroIdx == mi_Index)
				UIManager.s_Instance.m_NineUnitSelectPopup.supporterSelectPopup.SetCurrentClickTabIdx(-1);
			else
				UIManager.s_Instance.m_NineUnitSelectPopup.supporterSelectPopup.SetCurrentClickTabIdx(mi_Index);
		}
		else
			UIManager.s_Instance.m_TownPopup.m_HeroSelect.HeroSelect(mi_Index);	
	}
	
}

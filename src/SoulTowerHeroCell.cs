/*
 * Fills one row of a hero list from a SoulTowerCellInfo, and forwards clicks to the hero select
 * canvas and the summon popup. OnVisible first hides every optional group, then turns on the
 * groups for the row's style. Hero rows (Have, Avatar, NotHave) call SettingCell, while tab and
 * Hide rows show only a header or nothing. SettingCell stores the row's BaseObj and calls
 * GetHeroCheck, which sets mb_isHave. Click, Reset and the equip and summon handlers all read that
 * stored BaseObj and flag, so SettingCell must run before them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SoulTowerHeroCell : MonoBehaviour
{		
	/// <summary>
	/// Copied from the info in SettingCell; tab and hidden rows leave it unchanged.
	/// </summary>
	public int mi_ListIndex;

	public Text mt_Title;
	public Text mt_HeroName;
	public UIImageFont mt_HeroLevel;

	public Image mi_Race;
	public Image mi_Grade;
	public Image mi_CellBG;
	/// <summary>
	/// Entry 0 is used for Have and Avatar rows and entry 1 for NotHave rows, so the array needs at
	/// least two sprites.
	/// </summary>
	public Sprite[] msp_CellBG;
	public Image[] mi_Equip;
	public UIImageFont[] mt_EquipReinforce;
	public GameObject[] mg_EquipNotifys;
	public Image mi_BattleType;
	public Image mi_HeroIcon;

	public Image mi_Frame;
	public GameObject mg_SelectBG;
	public Text mt_Transcendence;
	public GameObject mg_NotifyIcon;

	public Image mi_AvatarTargetImage;
	public Image mi_NoHaveTargetImage;
	public Text mt_NoHaveMsg;	

	public GameObject mg_BG;

	public GameObject mg_NotHaveTab;
	public GameObject mg_AvatarTab;

	public GameObject mg_SubInfoHave;
	public GameObject mg_SubInfoAvatar;
	public GameObject mg_SubInfoNotHave;

	public GameObject mg_BaseInfo;

	public UIProgressBar m_Progressbar;
	public Text mt_StoneCount;

	/// <summary>
	/// Set by GetHeroCheck for hero rows and forced false for tab and hidden rows; Click ignores
	/// rows where it is false.
	/// </summary>
	private bool mb_isHave;
	private BaseObj	m_BaseObj;

	public SoulTowerHeroCell()
	{
	}

	public void OnVisible(SoulTowerCellInfo info)
	{
		// Every group starts hidden, so a recycled cell shows nothing left over from the style it
		// had before.
		this.mg_AvatarTab.SetActive(false);
		this.mg_NotHaveTab.SetActive(false);

		this.mg_SubInfoHave.SetActive(false);
		this.mg_SubInfoAvatar.SetActive(false);
		this.mg_SubInfoNotHave.SetActive(false);

		this.mg_BaseInfo.SetActive(false);

		this.mg_BG.SetActive(false);

		switch (info.m_CellStyle)
		{
		case HeroPlaceHeroSelectCell_E.Have:
			this.mg_BaseInfo.SetActive(true);
			this.mg_SubInfoHave.SetActive(true);

			this.mg_BG.SetActive(true);
			this.mi_CellBG.sprite = this.msp_CellBG[0];
			// SettingCell runs before the first-select check because GetHeroCheck inside it sets
			// mb_isHave for this hero.
			this.SettingCell(info);
			this.SelectCell(info.mb_isSelect);
		
			// Only the row flagged as first in a freshly built list selects itself, and only when
			// the hero counts as owned.
			if (info.mb_FirstSelect && mb_isHave)
			{
				this.Click();
			}
			break;
		case HeroPlaceHeroSelectCell_E.Avatar:
			this.mi_CellBG.sprite = this.msp_CellBG[0];
			this.mg_BaseInfo.SetActive(true);
			this.mg_SubInfoAvatar.SetActive(true);
			
			this.mg_BG.SetActive(true);
			this.SelectCell(info.mb_isSelect);
			this.SettingCell(info);
			break;
		case HeroPlaceHeroSelectCell_E.NotHave:
			this.mi_CellBG.sprite = this.msp_CellBG[1];
			this.mg_BaseInfo.SetActive(true);
			this.mg_SubInfoNotHave.SetActive(true);
			
			this.mg_BG.SetActive(true);
			this.SelectCell(info.mb_isSelect);
			this.SettingCell(info);
			break;
		case HeroPlaceHeroSelectCell_E.AvatarTab:
			this.mg_AvatarTab.SetActive(true);
			this.mg_SelectBG.SetActive(false);
			// Tab rows clear the flag, so clicking a header never selects a hero.
			this.mb_isHave = false;

			break;
		case HeroPlaceHeroSelectCell_E.NoHaveTab:
			this.mg_NotHaveTab.SetActive(true);
			this.mg_SelectBG.SetActive(false);
			this.mb_isHave = false;

			this.mt_Title.text = Translation.GetStr(188);
			break;
		case HeroPlaceHeroSelectCell_E.NoWakeUpTab:
			this.mg_NotHaveTab.SetActive(true);
			this.mg_SelectBG.SetActive(false);
			this.mb_isHave = false;
			
			this.mt_Title.text = Translation.GetStr(189);
			break;
		case HeroPlaceHeroSelectCell_E.WakeUpTab:
			this.mg_NotHaveTab.SetActive(true);
			this.mg_SelectBG.SetActive(false);
			this.mb_isHave = false;
			
			this.mt_Title.text = Translation.GetStr(190);
			break;
		case HeroPlaceHeroSelectCell_E.Hide:
			this.mg_SelectBG.SetActive(false);
			this.mb_isHave = false;
			break;
		}
	}
	
	public void SettingCell(SoulTowerCellInfo info)
	{
		this.mi_ListIndex = info.mi_Index;
		this.m_BaseObj = info.m_BaseObj;

		// Name, level, race, class and icon are set for every hero style; the NotHave branch below
		// overwrites the icon and name.
		this.mt_HeroName.text = Translation.GetStr(this.m_BaseObj.heroElement.heroNameID);
		if (mt_Transcendence != null)
		{
			mt_Transcendence.text = string.Empty;
			
			// Zero or negative counts leave the text empty, so only heroes with at least one
			// transcendence show a number.
			if(this.m_BaseObj.m_iTranscendence > 0)
				mt_Transcendence.text = m_BaseObj.m_iTranscendence.ToString();
		}
		
		this.mt_HeroLevel.SetText(info.m_BaseObj.m_iHeroLevel.ToString());
		
		this.mi_Race.sprite = EpicTales.s_Instance.getHeroRaceSmallIcon(this.m_BaseObj.heroElement.heroRace);
		this.mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(this.m_BaseObj.heroElement.heroIcon);
		this.mi_BattleType.sprite = EpicTales.s_Instance.getHeroClassIcon(this.m_BaseObj.heroElement.heroClass);

		GetHeroCheck();
		this.mt_HeroLevel.gameObject.SetActive(true);

		HeroElement he;

		switch (info.m_CellStyle)
		{
		case HeroPlaceHeroSelectCell_E.Have:
			// Each equip notify marker reads the entry at its own index from both state lists, so
			// each list needs at least as many entries as mg_EquipNotifys. A marker shows when
			// either upgrade or grade-up is flagged for that slot.
			this.mg_NotifyIcon.SetActive(EpicTales.s_Instance.m_InfoNotifyData.getHeroAllNotify(this.m_BaseObj.m_iVnum));

			List<bool> upgradeStates = EpicTales.s_Instance.m_InfoNotifyData.getProtoHeroNotify(this.m_BaseObj.m_iVnum).getState(NotifyType_e.EquipUpgrade);
			List<bool> gradeUpStates = EpicTales.s_Instance.m_InfoNotifyData.getProtoHeroNotify(this.m_BaseObj.m_iVnum).getState(NotifyType_e.EquipGradeUp);

			for (int i  = 0; i < this.mg_EquipNotifys.Length; i++)
			{
				if(upgradeStates[i] || gradeUpStates[i])
				{
					this.mg_EquipNotifys[i].SetActive(true);
				}
				else
				{
					this.mg_EquipNotifys[i].SetActive(false);
				}
			}

			for (int i  = 0; i < this.mi_Equip.Length; i++)
			{
				// Only the first three equip images are filled; any extra images keep whatever
				// they showed before.
				if(i >= 3) continue;

				// A Vnum of zero marks an empty slot, so its icon is hidden.
				if(info.m_BaseObj.equipSlot[i].Vnum == 0)
				{
					this.mi_Equip[i].gameObject.SetActive(false);
				}
				else
				{
					this.mi_Equip[i].gameObject.SetActive(true);
					this.mi_Equip[i].sprite = EpicTales.s_Instance.getEquipIcon(info.m_BaseObj.equipSlot[i].equipElement.EquipIcon);

					// The reinforce label is hidden by default and shown only for a total upgrade
					// above zero; for example, 3 shows "3".
					if(this.mt_EquipReinforce.Length > i)
					{
						this.mt_EquipReinforce[i].gameObject.SetActive(false);

						if(info.m_BaseObj.equipSlot[i].totalUpgrade > 0)
						{
							this.mt_EquipReinforce[i].gameObject.SetActive(true);
							this.mt_EquipReinforce[i].SetText(info.m_BaseObj.equipSlot[i].totalUpgrade.ToString());
						}
					}
				}
			}
			break;
		case HeroPlaceHeroSelectCell_E.Avatar:
			this.mg_NotifyIcon.SetActive(EpicTales.s_Instance.m_InfoNotifyData.getHeroAllNotify(this.m_BaseObj.m_iVnum));
			he = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[this.m_BaseObj.m_iVnum];
			int curStone = this.m_BaseObj.m_iSoulStone;
			int maxStone = 0;
			// The stone target sums heroGradeMaterial from index 0 through startGrade inclusive.
			// With startGrade 2 and materials 10, 20 and 30, the target is 60, so 15 stones shows
			// "15/60" with the bar at 0.25.
			for (int i = 0; i <= he.startGrade; i++)
			{
				maxStone += EpicTales.s_Instance.m_protoDataMgr.heroGradeMaterial[i];
			}
			this.m_Progressbar.Value = (float)curStone/(float)maxStone;
			this.mt_StoneCount.text = string.Format("{0}/{1}", curStone, maxStone);
			break;
		case HeroPlaceHeroSelectCell_E.NotHave:
			this.mg_NotifyIcon.SetActive(false);
			// The icon and name come from the element keyed by this hero's heroID plus 2000, and
			// the level is hidden.
			he = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[this.m_BaseObj.heroElement.heroID + 2000];
			this.mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(he.heroIcon);
			this.mt_HeroName.text = Translation.GetStr(he.heroNameID);
			this.mt_HeroLevel.gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Recomputes the frame, grade icon and owned flag from the stored BaseObj, so it needs
	/// SettingCell to have run.
	/// </summary>
	public void Reset()
	{
		this.GetHeroCheck();	
	}
	
	private void GetHeroCheck()
	{
		int temp_grade = this.m_BaseObj.m_iGrade;
		int temp_upgrade = this.m_BaseObj.m_iUpgrade;
		
		mi_Frame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(temp_upgrade);

		// Grade 0 counts as owned only with soul stones: grade 0 with 3 stones is owned, grade 0
		// with none is not, and any other grade is owned. The grade icon is hidden when the hero
		// is not owned.
		if(temp_grade == 0)
		{
			if(this.m_BaseObj.m_iSoulStone > 0)
				this.mb_isHave = true;
			else 
				this.mb_isHave = false;
		}

		else
		{
			this.mb_isHave = true;
		}
		
		this.mi_Grade.gameObject.SetActive(this.mb_isHave);
		this.mi_Grade.sprite = EpicTales.s_Instance.getHeroGradeIcon(temp_grade);
		this.mi_Grade.SetNativeSize();
	}

	public void SelectCell(bool state)
	{
		this.mg_SelectBG.SetActive(state);
	}

	public void Click()
	{
		if(this.mb_isHave == false)
		{
			return;
		}

		// The selection goes through only while the hero select canvas exists and is active.
		if (UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf == true)
		{
			UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(this.mb_isHave, this.m_BaseObj.heroElement);
		}
		
	}

	public void ClickEquip(int EquipSlot)
	{
		// Passes the owned flag and slot number on without checking them, unlike Click.
		UIManager.s_Instance.m_HeroSelectCanvas.SelectEquip(this.mb_isHave, this.m_BaseObj.heroElement, EquipSlot);
	}

	public void ClickDoNotSummon()
	{
		// Both summon handlers open the same popup and fill it with this row's BaseObj.
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroSummonPopup, false);
		UIManager.s_Instance.m_HeroSummonPopup.SettingPopup(this.m_BaseObj);
	}

	public void ClickSummon()
	{
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroSummonPopup, false);
		UIManager.s_Instance.m_HeroSummonPopup.SettingPopup(this.m_BaseObj);
	}
}

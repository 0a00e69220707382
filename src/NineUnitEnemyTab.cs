/*
 * One enemy slot on the nine-unit stage panel. SettingTabImage draws the slot from a
 * NineUnitPanelCellInfo. Dungeon and golden island stages get only an icon and a fixed frame.
 * Other stage types also get level, class, race, grade and star, plus an HP bar or death mark on
 * hero story stages. Grades and levels come from the adventure table for adventure stages and from
 * the last round of the current stage info otherwise. The stored info then drives the press
 * handler, which picks a tooltip by stage type and hero id; SettingEnemyEmptyImage clears it so no
 * tooltip shows.
 */
using UnityEngine;

using System.Collections.Generic;
using UnityEngine.UI;

public class NineUnitEnemyTab : ToolTipButton 
{
	public Image iconImage = null;
	public Image frameImage = null;
	public Image starImage = null;
	public Text  gradeText = null;
	public AutoMakeSpriteNumber spriteLevelNum;
	public Image myEmptyImage = null;
	public Image classImage;
	public Image raceImage;
	public Transform	progressTrans;
	public Image hpProgress;
	public Image dieImage;

	/// <summary>
	/// Set from outside and used to index HeroStoryMonsterHpList, while info.idx indexes the grade
	/// and level lists.
	/// </summary>
	[HideInInspector]
	public int panelIdx = 0;
	
	/// <summary>
	/// Null means an empty slot, which the press handler checks.
	/// </summary>
	NineUnitPanelCellInfo myInfo;

	public void SettingTabImage(NineUnitPanelCellInfo info)
	{
		myInfo = info;
		myEmptyImage.gameObject.SetActive(false);
		frameImage.gameObject.SetActive(true);
		iconImage.gameObject.SetActive(true);

		// Dungeon and golden island stages skip the grade and level lists entirely.
		if (EpicTales.s_Instance.stageInfo.stageType != eStageType.Dungeon
				&& EpicTales.s_Instance.stageInfo.stageType != eStageType.GoldenIslands
				)
		{
			List<int> grage = null;
			List<int> level = null;
			if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
			{
				StageElement sInfo = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
				grage = sInfo.ShowEnemyGradeList;
				level = sInfo.ShowEnemyLevelList;
			}
			else
			{
				// Non-adventure stages read the final entry of roundInfo, so roundInfo must not be
				// empty.
				grage = EpicTales.s_Instance.stageInfo.roundInfo[EpicTales.s_Instance.stageInfo.roundInfo.Count - 1].enemyGrade;
				level = EpicTales.s_Instance.stageInfo.roundInfo[EpicTales.s_Instance.stageInfo.roundInfo.Count - 1].enemyLevel;
			}

			spriteLevelNum.gameObject.SetActive(true);
			// level and grage are indexed by info.idx and must hold an entry for every shown slot.
			SetLevelSprite(level[info.idx]);
			
			classImage.gameObject.SetActive(true);
			SetClassImage(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[info.charVNum].heroClass);
			SetRaceImage(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[info.charVNum].heroRace);

			// The id is reduced modulo 2000, e.g. 2105 becomes 105 and 105 stays 105; ids whose
			// remainder is under 1000 take the graded path below.
			int originVnum = info.charVNum % 2000;
			if (originVnum < 1000)
			{
				starImage.gameObject.SetActive(true);
				SetStarImage(grage[info.idx]);

				// Grade 0 hides the number, but the star sprite is still set.
				if (grage[info.idx] == 0)
				{
					gradeText.gameObject.SetActive(false);
				}
				else
				{
					gradeText.gameObject.SetActive(true);
					SetGradeText(grage[info.idx]);
				}

				// Grade 5 or higher uses the icon at the reduced id, and lower grades use the icon
				// at the reduced id plus 2000; e.g. charVNum 105 at grade 3 shows the icon of
				// entry 2105.
				if (grage[info.idx] >= 5)
				{
					iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[originVnum].heroIcon);
				}
				else
				{
					iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[originVnum + 2000].heroIcon);
				}

				// Adventure frames come from the monster frame set keyed by grade; other stage
				// types use upgrade frames.
				if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
				{
					frameImage.sprite = EpicTales.s_Instance.getMonsterFrameBG(grage[info.idx]);
				}
				else
				{
					switch (EpicTales.s_Instance.stageInfo.stageType)
					{
					case eStageType.Arena:
						// Arena reads the upgrade level from the arena hero carried in info.
						frameImage.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(info.arenaHero.HeroUpGrade);
						break;
					case eStageType.HeroStory:
						StageElement sInfo = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
						// A positive GroupNo selects a story partner group, and the frame comes
						// from that group's hero at location info.idx; if none matches, the frame
						// is left as it was. A negative GroupNo uses the grade list, and zero sets
						// no frame.
						if (sInfo.GroupNo > 0)
						{
							for (int i = 0; i < EpicTales.s_Instance.m_ArenaStoryPartner.Count; i++ )
							{
								if (EpicTales.s_Instance.m_ArenaStoryPartner[i].Id == sInfo.GroupNo)
								{
									List<ArenaSystem.ArenaStoryHeroDTO> heroList = EpicTales.s_Instance.m_ArenaStoryPartner[i].heroList;
									for (int j = 0; j < heroList.Count; j++)
									{
										if(heroList[j].LocNo == info.idx)
										{
											frameImage.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(heroList[j].HeroUpGrade);
											break;
										}
									}
									break;
								}
							}
						}
						else if (sInfo.GroupNo < 0)
						{
							frameImage.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(grage[info.idx]);
						}
						break;
					default:
						frameImage.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(grage[info.idx]);
						break;
					}
				}

			}
			else
			{
				// Remainders of 1000 or more use the full id for the icon and a monster frame,
				// with no star or grade shown.
				iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[info.charVNum].heroIcon);
				frameImage.sprite = EpicTales.s_Instance.getMonsterFrameBG(grage[info.idx]);
				
				starImage.gameObject.SetActive(false);
				gradeText.gameObject.SetActive(false);
			}
			if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
			{
				StageElement sInfo = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);

				// HP is stored per panel slot as a percentage, e.g. 40 fills the bar to 0.4; 0 or
				// less shows the death mark.
				if (sInfo.HeroStoryMonsterHpList[panelIdx] <= 0)
				{
					// dieImage and progressTrans are optional and skipped when unassigned.
					if (dieImage) dieImage.gameObject.SetActive(true);
					if (progressTrans) progressTrans.gameObject.SetActive(false);
				}
				else
				{
					if (dieImage) dieImage.gameObject.SetActive(false);
					if (progressTrans)
					{
						progressTrans.gameObject.SetActive(true);
						SetProgress(sInfo.HeroStoryMonsterHpList[panelIdx] / 100f);
					}
				}
			}
			else
			{
				if (dieImage) dieImage.gameObject.SetActive(false);
				if (progressTrans) progressTrans.gameObject.SetActive(false);
			}
		}
		else
		{
			starImage.gameObject.SetActive(false);
			gradeText.gameObject.SetActive(false);
			classImage.gameObject.SetActive(false);
			spriteLevelNum.gameObject.SetActive(false);
			iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[info.charVNum].heroIcon);
			// The frame is always fetched with grade 1 here, whatever the enemy.
			frameImage.sprite = EpicTales.s_Instance.getMonsterFrameBG(1);
			raceImage.gameObject.SetActive(false);
		}
	}

	public void SettingEnemyEmptyImage(bool flag)
	{
		// Clearing myInfo makes the press handler suppress the tooltip for this slot.
		myInfo = null;
		myEmptyImage.gameObject.SetActive(flag);
		if (progressTrans) progressTrans.gameObject.SetActive(false);
	}

	void SetLevelSprite(int level)
	{
		spriteLevelNum.SetSpriteNumber(level);
	}
	
	void SetStarImage(int grade)
	{
		starImage.sprite = EpicTales.s_Instance.getHeroGradeOneStarIcon(grade);
	}
	
	void SetGradeText(int grade)
	{
		gradeText.text = grade.ToString();
	}

	void SetRaceImage(eHeroRace heroRace)
	{
		raceImage.sprite = EpicTales.s_Instance.getHeroFrameRaceIcon(heroRace);
	}

	void SetClassImage(eHeroClass heroClass)
	{
		classImage.sprite = EpicTales.s_Instance.getHeroClassIcon(heroClass);
	}

	void SetProgress(float ratioHp)
	{
		// Clamped so percentages above 100 or below 0 stay within the fill range.
		hpProgress.fillAmount = Mathf.Clamp01(ratioHp);
	}

	protected override void PrefareDownEvent()
	{
		if (myInfo != null)
		{
			isShowActive = true;
			
			// Ids under 1000 get tooltips chosen by stage type; stage types without a case here
			// set no tooltip content.
			if ( myInfo.charVNum < 1000)
			{
				switch (EpicTales.s_Instance.stageInfo.stageType)
				{
				case eStageType.Arena:
					ToolTipWindowMgr.getToolTip.ArenaHeroInfo(myInfo.arenaHero);
					break;
				case eStageType.Adventure:
					StageElement sInfo = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
					// Mirrors the icon rule: grades under 5 use the entry at id plus 2000. For ids
					// under 1000 this matches the reduced id used for the icon.
					if (sInfo.ShowEnemyGradeList[myInfo.idx] < 5)
					{
						ToolTipWindowMgr.getToolTip.CommonHeroInfo(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.charVNum + 2000]);
					}
					else
					{
						ToolTipWindowMgr.getToolTip.CommonHeroInfo(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.charVNum]);
					}

					break;
				case eStageType.Dungeon:
					ToolTipWindowMgr.getToolTip.CommonHeroInfo(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.charVNum]);
					break;
				case eStageType.HeroStory:
					StageElement sInfo1 = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
					if (sInfo1.GroupNo < 0)
					{
						// Negative groups read the grade from the last round. Positive groups
						// build an ArenaHero from the partner hero at slot info.idx so the arena
						// tooltip can show it.
						if (EpicTales.s_Instance.stageInfo.roundInfo[EpicTales.s_Instance.stageInfo.roundInfo.Count - 1].enemyGrade[myInfo.idx] < 5)
						{
							ToolTipWindowMgr.getToolTip.CommonHeroInfo(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.charVNum + 2000]);
						}
						else
						{
							ToolTipWindowMgr.getToolTip.CommonHeroInfo(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.charVNum]);
						}
					}
					else if (sInfo1.GroupNo > 0)
					{
						for (int i = 0; i < EpicTales.s_Instance.m_ArenaStoryPartner.Count; i++ )
						{
							if (EpicTales.s_Instance.m_ArenaStoryPartner[i].Id == sInfo1.GroupNo)
							{
								List<ArenaSystem.ArenaStoryHeroDTO> heroList = EpicTales.s_Instance.m_ArenaStoryPartner[i].heroList;
								for (int j = 0; j < heroList.Count; j++)
								{
									if(heroList[j].LocNo == myInfo.idx)
									{
										// Id, grade, upgrade and skill are copied into a new
										// ArenaHero because ArenaHeroInfo takes that type.
										ArenaSystem.ArenaHero arenaHero = new ArenaSystem.ArenaHero();
										arenaHero.HeroId = heroList[j].HeroId;
										arenaHero.HeroGrade = heroList[j].HeroGrade;
										arenaHero.HeroUpGrade = heroList[j].HeroUpGrade;
										arenaHero.HeroSkill = heroList[j].HeroSkill;
										ToolTipWindowMgr.getToolTip.ArenaHeroInfo(arenaHero);
										break;
									}
								}
								break;
							}
						}
					}
					break;
				}
			}
			else
			{
				// Ids of 1000 or more: in dungeons, ids above 3000 get the monster tooltip and the
				// rest the hero tooltip; every other stage type gets the monster tooltip.
				if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon) {

					StageElement sInfo = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
					if (myInfo.charVNum > 3000) {
						ToolTipWindowMgr.getToolTip.StageMonsterInfo(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.charVNum]);
					} else {
						ToolTipWindowMgr.getToolTip.CommonHeroInfo(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.charVNum]);
					}
				} else {
					ToolTipWindowMgr.getToolTip.StageMonsterInfo(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.charVNum]);
				}

			}
		}
		else
		{
			isShowActive = false;
		}
	}
}

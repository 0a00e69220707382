/*
 * Drives one stage slot of the hero story list. SettingCell takes an index into the stage list of
 * story entry 4001 and from it sets the name, battle power, enemy icons and button states. Every
 * method reads shared state in EpicTales and the sprites kept on the menu's second step. A
 * negative GroupNo means a stage against listed monsters; a positive GroupNo means a fight against
 * the arena partner whose Id matches it. With GroupNo 0 the name, power and enemies are left
 * untouched. Battle opens unit selection, and reward sends the stage to the server and rebuilds
 * the whole menu from the reply.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;
public class HeroStoryStageCell : MonoBehaviour {
	public LocalizedText stageName;
	public Image rewardImage;
	public Image rewardBtnImage;
	public Image rewardLightImage;
	public LocalizedText rewardText;
	public ButtonSound rewardBtn;
	public Image battleImage;
	public Image clearFlagImage;
	public Image battleBtnImage;
	public ButtonSound battleBtn;
	public LocalizedText battleText;
	public Image battleComplateImage;
	public AutoMakeSpriteNumber spriteNum;
	public HeroStoryShowEnemyCell[] showEnemyCellList;
	/// <summary>
	/// Set by SettingCell and read by every other method. idx is the zero-based stage index, so
	/// sub-page 1 holds 0 to 3 and the last stage is 11.
	/// </summary>
	private HeroStoryStageCellInfo myInfo;
	public void SettingCell(HeroStoryStageCellInfo info)
	{
		myInfo = info;
		SetStageName();
		SetBattlePower();
		SetEnemyCellList();
		SetRewardState();
	}
	void SetRewardState()
	{
		// Three states come from ClearCount and NeedGetReward. An uncleared stage shows a disabled
		// reward box and may allow battle. A cleared stage with NeedGetReward set shows only the
		// completion image. A cleared stage without it enables the reward button and disables
		// battle.
		if(EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx].ClearCount <= 0)
		{
			battleComplateImage.gameObject.SetActive(false);
			rewardBtnImage.gameObject.SetActive(true);
			SetBoxImage();
			rewardBtnImage.sprite = UIManager.s_Instance.m_HeroStoryMenu.secondStep.disableBG;
			rewardText.text = Translation.GetStr(10167);
			rewardBtn.enabled = false;

			rewardLightImage.gameObject.SetActive(false);
			if(myInfo.idx != 0)
			{
				// Only the stage directly before this one is checked; it must have been cleared at
				// least once for this stage's battle button to appear.
				if(EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx-1].ClearCount > 0)
				{
					battleBtnImage.gameObject.SetActive(true);
					battleBtnImage.sprite = UIManager.s_Instance.m_HeroStoryMenu.secondStep.enableBG;
					battleImage.gameObject.SetActive(true);
					clearFlagImage.gameObject.SetActive(false);
					battleText.text = Translation.GetStr(10117);
					battleBtn.enabled = true;
				}
				else
				{
					// Previous stage not cleared: the battle button is hidden, not just disabled.
					battleBtnImage.gameObject.SetActive(false);
				}
			}
			else
			{
				// The first stage has no predecessor, so its battle button is always offered while
				// it is uncleared.
				battleBtnImage.gameObject.SetActive(true);
				battleBtnImage.sprite = UIManager.s_Instance.m_HeroStoryMenu.secondStep.enableBG;
				battleImage.gameObject.SetActive(true);
				clearFlagImage.gameObject.SetActive(false);
				battleText.text = Translation.GetStr(10117);
				battleBtn.enabled = true;
			}
		}
		else if(EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx].NeedGetReward)
		{
			battleComplateImage.gameObject.SetActive(true);
			rewardBtnImage.gameObject.SetActive(false);
			battleBtnImage.gameObject.SetActive(false);
		}
		else
		{
			rewardBtnImage.gameObject.SetActive(true);
			battleBtnImage.gameObject.SetActive(true);
			battleComplateImage.gameObject.SetActive(false);
			SetBoxImage();
			rewardBtnImage.sprite = UIManager.s_Instance.m_HeroStoryMenu.secondStep.enableBG;
			rewardText.text = Translation.GetStr(10166);
			rewardBtn.enabled = true;

			rewardLightImage.gameObject.SetActive(true);
			battleBtnImage.sprite = UIManager.s_Instance.m_HeroStoryMenu.secondStep.disableBG;
			battleImage.gameObject.SetActive(false);
			clearFlagImage.gameObject.SetActive(true);
			battleText.text = Translation.GetStr(10117);
			battleBtn.enabled = false;
		}
	}
	void SetBoxImage()
	{
		rewardImage.gameObject.SetActive(true);
		// Index 11 (the last of sub-page 3) gets the high box, and 3 and 7 (the last of sub-pages
		// 1 and 2) get the mid box. All other indices get the low box.
		if(myInfo.idx == 11)
		{
			rewardImage.sprite = UIManager.s_Instance.m_HeroStoryMenu.secondStep.highBoxSprite;
		}
		else if(myInfo.idx == 3 || myInfo.idx == 7)
		{
			rewardImage.sprite = UIManager.s_Instance.m_HeroStoryMenu.secondStep.midBoxSprite;
		}
		else
		{
			rewardImage.sprite = UIManager.s_Instance.m_HeroStoryMenu.secondStep.lowBoxSprite;
		}
	}
	void SetEnemyCellList()
	{
		// Monster stages show the enemies of the last round; arena stages show the matching
		// partner's heroes.
		StageElement stageElement = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx];
		if(stageElement.GroupNo < 0)
		{
			List<int> idList = stageElement.roundElement[stageElement.roundElement.Count-1].EnemyIDList;
			List<int> levelList = stageElement.roundElement[stageElement.roundElement.Count-1].EnemyLevelList;
			List<int> gradeList = stageElement.roundElement[stageElement.roundElement.Count-1].EnemyGradeList;
			int idx = 0;
			for(int i = 0 ;  i < idList.Count; i++)
			{
				// Entries with id 0 are skipped and the rest are packed into cells from the front.
				// For example, ids {5, 0, 7} put 5 in cell 0 and 7 in cell 1. Cells after the last
				// filled one are not reset here.
				if(idList[i] == 0)
					continue;
				// The level and grade are read at the same position as the id, so the three lists
				// must line up.
				showEnemyCellList[idx++].SettingCell(idList[i],gradeList[i],levelList[i],null);
			}		
		}
		else if(stageElement.GroupNo > 0)
		{
			// Only the first partner whose Id matches GroupNo is used.
			for(int i = 0 ; i < EpicTales.s_Instance.m_ArenaStoryPartner.Count; i++)
			{
				if(EpicTales.s_Instance.m_ArenaStoryPartner[i].Id == stageElement.GroupNo)
				{
					List<ArenaSystem.ArenaStoryHeroDTO> heroList = EpicTales.s_Instance.m_ArenaStoryPartner[i].heroList;
					int idx = 0;
					for(int j = 0; j < heroList.Count; j++)
					{
						if(heroList[j].HeroId == 0)
							continue;
						showEnemyCellList[idx++].SettingCell(heroList[j].HeroId,heroList[j].HeroGrade,heroList[j].HeroLevel,heroList[j]);
					}
					break;
				}
			}
		}
	}
	void SetStageName()
	{
		StageElement stageElement = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx];
		
		if(stageElement.GroupNo < 0)
		{
			// The name is the localized prefix followed by the one-based stage number, e.g. idx 4
			// gives the prefix plus 5. Arena stages also append the partner's name in brackets.
			stageName.text = string.Format("{0}{1}",Translation.GetStr(10214),myInfo.idx + 1);
		}
		else if(stageElement.GroupNo > 0)
		{
			for(int i = 0 ; i < EpicTales.s_Instance.m_ArenaStoryPartner.Count; i++)
			{
				if(EpicTales.s_Instance.m_ArenaStoryPartner[i].Id == stageElement.GroupNo)
				{
					stageName.text = string.Format("{0}{1} ({2})",Translation.GetStr(10214),myInfo.idx + 1,EpicTales.s_Instance.m_ArenaStoryPartner[i].PlayerName);
					break;
				}
			}
		}
	}
	void SetBattlePower()
	{
		StageElement stageElement = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx];
	
		
		if(stageElement.GroupNo < 0)
		{
			// Monster stages show the estimate from GetHeroStoryBattlePower; arena stages show the
			// partner's stored BattlePower.
			spriteNum.SetSpriteNumber(GetHeroStoryBattlePower());
		}
		else if(stageElement.GroupNo > 0)
		{
			for(int i = 0 ; i < EpicTales.s_Instance.m_ArenaStoryPartner.Count; i++)
			{
				if(EpicTales.s_Instance.m_ArenaStoryPartner[i].Id == stageElement.GroupNo)
				{
					spriteNum.SetSpriteNumber(EpicTales.s_Instance.m_ArenaStoryPartner[i].BattlePower);
					break;
				}
			}
		}
	}
	
	public void ClickBattleBtn()
	{
		// For any stage after the first, battle goes ahead only when the previous stage has
		// NeedGetReward set; otherwise a notice is shown. The first stage always goes ahead.
		if(myInfo.idx != 0 && !EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx-1].NeedGetReward)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup,false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4128));
		}
		else
		{
			// The stage info is set before the unit selection popup is shown and set up. With
			// GroupNo 0, or when no partner matches, it is left as it was.
			if(EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx].GroupNo < 0)
			{
				EpicTales.s_Instance.stageInfo.SetStageInfo(4001,EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx].StageNum);
			}
			else if(EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx].GroupNo > 0)
			{
				for(int j = 0 ; j < EpicTales.s_Instance.m_ArenaStoryPartner.Count; j++)
				{
					if(EpicTales.s_Instance.m_ArenaStoryPartner[j].Id == EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx].GroupNo)
					{
						EpicTales.s_Instance.stageInfo.SetStageInfo(EpicTales.s_Instance.m_ArenaStoryPartner[j],4001,EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx].StageNum);
						break;
					}
				}
			}
			
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NineUnitSelectPopup,false);
			UIManager.s_Instance.m_NineUnitSelectPopup.SettingPopup();
		}
	}
	public void ClickRewardBtn()
	{
		// Without a connection the click does nothing.
		if(NetworkMgr.IsConnected())
			StartCoroutine(CoSendHeroStoryRewardItem());
	}
	IEnumerator CoSendHeroStoryRewardItem()
	{
		// Sends the one-based stage number and waits behind the loading bar. On success the reply
		// carries the reward list, the new story page and the new sub-page.
		var result = NetworkMgr.GameServer.SendOPREncrypted<List<SvrRewardItem>, int, byte> ("sendRewardHeroStoryOPR",
		                                                                                     myInfo.idx+1);
		yield return result.WaitUntilDoneWithLoadingBar ();
		if (result.IsSucceeded) 
		{
			for(int i = 0; i < result.Result1.Count; i++)
			{
				EpicTales.s_Instance.AddRewardItemToInven(result.Result1[i]);
			}
			// The stage is marked locally before the menu rebuild below, so SetRewardState shows
			// it as completed and the next stage's battle check passes.
			EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx].NeedGetReward = true;
			EpicTales.s_Instance.m_InfoNotifyData.setNotify();
			EpicTales.s_Instance.m_iHeroStoryPage = result.Result2;
			EpicTales.s_Instance.m_iHeroStorySubPage = result.Result3;
			UIManager.s_Instance.m_HeroStoryMenu.SettingMenu();

			// A retention event fires for pages below 10, each multiple of 10 below 100, each
			// multiple of 100 below 1000, and page 1000. For example, page 7 gives
			// HeroBattle_Clear_07, page 40 gives HeroBattle_Clear_40, and page 45 sends nothing.
			if(EpicTales.s_Instance.m_iHeroStoryPage < 10)
			{
				string retentionStr = string.Format("HeroBattle_Clear_0{0}", EpicTales.s_Instance.m_iHeroStoryPage);
				EpicTales.s_Instance.SetRetention(retentionStr);
			}
			else if(EpicTales.s_Instance.m_iHeroStoryPage < 100)
			{
				if(EpicTales.s_Instance.m_iHeroStoryPage % 10 == 0)
				{
					string retentionStr = string.Format("HeroBattle_Clear_{0}0", EpicTales.s_Instance.m_iHeroStoryPage / 10);
					EpicTales.s_Instance.SetRetention(retentionStr);
				}
			}
			else if(EpicTales.s_Instance.m_iHeroStoryPage < 1000)
			{
				if(EpicTales.s_Instance.m_iHeroStoryPage % 100 == 0)
				{
					string retentionStr = string.Format("HeroBattle_Clear_{0}00", EpicTales.s_Instance.m_iHeroStoryPage / 100);
					EpicTales.s_Instance.SetRetention(retentionStr);
				}
			}
			else if(EpicTales.s_Instance.m_iHeroStoryPage == 1000)
			{
				EpicTales.s_Instance.SetRetention("HeroBattle_Clear_1000");
			}

			DBG.Log("sendHeroStoryReardItem Successe");
			// The last stage, index 11, shows its own reward popup; every other stage uses the
			// general reward popup.
			if(myInfo.idx == 11)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroStoryLastRewardPopup, false);
				UIManager.s_Instance.m_HeroStoryLastRewardPopup.SettingPopup(result.Result1);
			}
			else
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.AchievementRewardPopup, false);
				UIManager.s_Instance.m_AchievementRewardPopup.SettingPopup(result.Result1,false);
			}
		} 
		else 
		{
			// Return codes 3, 17 and 101 show their own notices. Any other failure goes to the
			// network error handler.
			if(result.ReturnCode == 3)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10168));
			}
			else if(result.ReturnCode == 17)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10169));
			}
			else if(result.ReturnCode == 101)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup,false);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(314));
			}
			else
			{
				NetworkMgr.Instance.ProcessError(result);
				DBG.Log(result.ReturnCode);
			}
		}
	}
	public int GetHeroStoryBattlePower()
	{
		// Arena stages return the partner's BattlePower when a match exists. Otherwise the result
		// sums, for each enemy in the first round with a positive id, a weighted total of its
		// stats plus a skill bonus, and then truncates the float to an int.
		StageElement stageElement = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx];

		if(stageElement.GroupNo > 0)
		{
			for(int i = 0 ; i < EpicTales.s_Instance.m_ArenaStoryPartner.Count; i++)
			{
				if(EpicTales.s_Instance.m_ArenaStoryPartner[i].Id == EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[myInfo.idx].GroupNo)
				{
					return EpicTales.s_Instance.m_ArenaStoryPartner[i].BattlePower;
				}
			}
		}

		float tmpBattlePower = 0;
		for(int i = 0 ; i < stageElement.roundElement[0].EnemyIDList.Count; i++)
		{
			if(stageElement.roundElement[0].EnemyIDList[i] > 0)
			{
				ProtoAbility monsterAbility = new ProtoAbility();
				
				// The stat row is looked up by the enemy's level, not its id.
				StatData monstatData = EpicTales.s_Instance.m_protoDataMgr.monsterElementDic[stageElement.roundElement[0].EnemyLevelList[i]].heroStoryData;
				
				monsterAbility.AttackDamage = monstatData.AttackDamage;
				monsterAbility.AbilityPower = monstatData.AbilityPower;
				monsterAbility.HitPoint = monstatData.HitPoint;
				monsterAbility.Armor = monstatData.Armor;
				monsterAbility.Resistance = monstatData.Resistance;
				monsterAbility.CriticalChance = monstatData.CriticalChance;
				monsterAbility.CriticalDamage = monstatData.CriticalDamage;
				monsterAbility.ArmorPenetration = monstatData.ArmorPenetration;
				monsterAbility.ResistReduction = monstatData.ResistReduction;
				monsterAbility.Dodge = monstatData.Dodge;
				monsterAbility.HPRecovery = monstatData.HPRecovery;
				monsterAbility.MPRecovery = monstatData.MPRecovery;
				monsterAbility.HPSteal = monstatData.HPSteal;
				monsterAbility.HPGrow = monstatData.HPGrow;
				monsterAbility.Hit = monstatData.Hit;
				
				// Example: HitPoint 1000 and AttackDamage 100 with every other stat 0 adds 1000 *
				// 0.08 + 100 * 0.9 = 170.
				tmpBattlePower += monsterAbility.HitPoint * 0.08f;
				tmpBattlePower += monsterAbility.AttackDamage * 0.9f;
				tmpBattlePower += monsterAbility.AbilityPower * 0.7f;
				tmpBattlePower += monsterAbility.Armor * 0.8f;
				tmpBattlePower += monsterAbility.Resistance *0.6f;
				tmpBattlePower += monsterAbility.CriticalChance * 0.4f;
				tmpBattlePower += monsterAbility.CriticalDamage  * 0.2f;
				tmpBattlePower += monsterAbility.ArmorPenetration * 0.4f;
				tmpBattlePower += monsterAbility.ResistReduction * 0.35f;
				tmpBattlePower += monsterAbility.Dodge * 0.3f;
				tmpBattlePower += monsterAbility.Hit * 0.3f;
				
				int tmpSkillLevelPower = 0;
				int tempEnemyLevel = stageElement.roundElement[0].EnemyLevelList[i];
				// The level is scaled by stage index before the skill lookup and rounded up. The
				// factor is 0.1 for indices 0 and 1 and 0.2 for 2 and 3, then rises by 0.1 per
				// index to 0.9 at index 10; index 11 keeps the full level. For example, level 45
				// at index 4 gives ceil(13.5) = 14.
				if(myInfo.idx == 0 || myInfo.idx == 1)
				{
					tempEnemyLevel = Mathf.CeilToInt(tempEnemyLevel * 0.1f);
				}
				else if(myInfo.idx == 2 || myInfo.idx == 3)
				{
					tempEnemyLevel = Mathf.CeilToInt(tempEnemyLevel * 0.2f);
				}
				else if(myInfo.idx == 4)
				{
					tempEnemyLevel = Mathf.CeilToInt(tempEnemyLevel * 0.3f);
				}
				else if(myInfo.idx == 5)
				{
					tempEnemyLevel = Mathf.CeilToInt(tempEnemyLevel * 0.4f);
				}
				else if(myInfo.idx == 6)
				{
					tempEnemyLevel = Mathf.CeilToInt(tempEnemyLevel * 0.5f);
				}
				else if(myInfo.idx == 7)
				{
					tempEnemyLevel = Mathf.CeilToInt(tempEnemyLevel * 0.6f);
				}
				else if(myInfo.idx == 8)
				{
					tempEnemyLevel = Mathf.CeilToInt(tempEnemyLevel * 0.7f);
				}
				else if(myInfo.idx == 9)
				{
					tempEnemyLevel = Mathf.CeilToInt(tempEnemyLevel * 0.8f);
				}
				else if(myInfo.idx == 10)
				{
					tempEnemyLevel = Mathf.CeilToInt(tempEnemyLevel * 0.9f);
				}
				
				// Each grade point unlocks one of up to five skill tables. For each, the highest
				// required level not above the scaled level adds three times that level. If the
				// first entry already exceeds it, or if none exceed it, nothing is added.
				for(int j = 0; j < 5; j++)
				{
					// A grade of 3 unlocks tables 0, 1 and 2; grades above 5 still reach only five
					// tables.
					if(stageElement.roundElement[0].EnemyGradeList[i] > j)
					{
						for(int ii = 0 ; ii <EpicTales.s_Instance.m_protoDataMgr.skillLevelElementDic[j].skillReqLevel.Count ; ii++)
						{
							int tmpReqLevel = EpicTales.s_Instance.m_protoDataMgr.skillLevelElementDic[j].skillReqLevel[ii];
							if(tmpReqLevel > tempEnemyLevel)
							{
								if(ii > 0)
									tmpSkillLevelPower  += EpicTales.s_Instance.m_protoDataMgr.skillLevelElementDic[j].skillReqLevel[ii-1] * 3;
								break;
							}
						}
					}
				}
				
				tmpBattlePower += tmpSkillLevelPower;
			}
		}
		
		return (int)tmpBattlePower;
	}
}

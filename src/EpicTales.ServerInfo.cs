/*
 * Copies server reply data into the client state held by the EpicTales partial class: enemy
 * lineups for hero-story battles, the item inventory, production buildings, coin exchange,
 * achievements, dungeon, abyss, adventure and hero-story stage progress, the package shop, and the
 * lord's profile. Most server timers arrive as seconds remaining and are stored as points on the
 * TimeManager.realtimeSinceStartup clock by adding the clock's current value. SetLordInfo is the
 * main entry point: it calls SetPackageShop, DelBannerKey and InitAchievement, then rebuilds the
 * inventory through SetInvenItem. SetHeroStoryInfo fills the per-stage monster HP list that
 * SetServerToHeroStoryEnemyInfo later reads by slot.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Locus.NetMessage;
using SimpleJson;
using Lidgren.Network;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;

public partial class EpicTales : MonoBehaviour
{
	#region HeroStoryUser
	/// <summary>
	/// Builds the enemy array for a hero-story battle from m_ArenaHeroStory.heroList. Each hero
	/// goes in the slot given by its LocNo. Slots that no hero names, and slots whose stored HP is
	/// 0, stay null. LocNo must be below both m_monsterVnum.Length and the stage's
	/// HeroStoryMonsterHpList count.
	/// </summary>
	public void SetServerToHeroStoryEnemyInfo()
	{
		// The array is sized from m_monsterVnum, not from heroList, so a slot absent from heroList
		// stays null.
		m_battleEnemyInfo = new BaseObj[m_monsterVnum.Length];

		for(int i = 0; i < m_ArenaHeroStory.heroList.Count; i++)
		{
			// The object is created before its HP is known, so a hero with 0 HP is built and then
			// dropped at the check below.
			m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo] = new BaseObj(m_ArenaHeroStory.heroList[i].HeroId);

			m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo].m_iGrade = m_ArenaHeroStory.heroList[i].HeroGrade;
			m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo].m_iUpgrade = m_ArenaHeroStory.heroList[i].HeroUpGrade;
			m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo].m_iHeroLevel = m_ArenaHeroStory.heroList[i].HeroLevel;
			// HP comes from the stage currently selected by stageInfo, indexed by slot. This is
			// the list SetHeroStoryInfo fills from the server's MonHp values.
			m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo].m_HeroStoryHp = s_Instance.m_protoDataMgr.heroStoryElementDic[stageInfo.iMapIdx].GetStageElement(stageInfo.iStageIdx).HeroStoryMonsterHpList[m_ArenaHeroStory.heroList[i].LocNo];
			m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo].m_HeroStoryMp = 0;

			// A slot whose stored HP is 0 is nulled and skipped, so it gets neither skills nor
			// stats.
			if(m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo].m_HeroStoryHp == 0)
			{
				m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo] = null;
				continue;
			}

			// Five skill slots are filled by fixed index, so skillSlot must hold at least five
			// entries.
			m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo].skillSlot[0].m_iLevel = m_ArenaHeroStory.heroList[i].HeroSkill0;
			m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo].skillSlot[1].m_iLevel = m_ArenaHeroStory.heroList[i].HeroSkill1;
			m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo].skillSlot[2].m_iLevel = m_ArenaHeroStory.heroList[i].HeroSkill2;
			m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo].skillSlot[3].m_iLevel = m_ArenaHeroStory.heroList[i].HeroSkill3;
			m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo].skillSlot[4].m_iLevel = m_ArenaHeroStory.heroList[i].HeroSkill4;

			List<ProtoAbility> equipSumAbilityList = new List<ProtoAbility>();

			ProtoAbility sumAbility = new ProtoAbility();

			// Fields not assigned below keep whatever value Clear leaves in them.
			sumAbility.Clear();
			sumAbility.AttackDamage = m_ArenaHeroStory.heroList[i].AttackDamage;
			sumAbility.AbilityPower = m_ArenaHeroStory.heroList[i].AbilityPower;
			sumAbility.HitPoint = m_ArenaHeroStory.heroList[i].HitPoint * 2f; //(디비체력 1/2 이므로 2를 곱합)
			sumAbility.Armor = m_ArenaHeroStory.heroList[i].Armor;
			sumAbility.Resistance = m_ArenaHeroStory.heroList[i].Resistance;
			sumAbility.CriticalChance = m_ArenaHeroStory.heroList[i].CriticalChance;
			sumAbility.CriticalDamage = m_ArenaHeroStory.heroList[i].CriticalDamage;
			sumAbility.ArmorPenetration = m_ArenaHeroStory.heroList[i].ArmorPenetration;
			sumAbility.ResistReduction = m_ArenaHeroStory.heroList[i].ResistReduction;
			sumAbility.Dodge = m_ArenaHeroStory.heroList[i].Dodge;
			sumAbility.HPRecovery = m_ArenaHeroStory.heroList[i].HPRecovery;
			sumAbility.MPRecovery = m_ArenaHeroStory.heroList[i].MPRecovery;
			sumAbility.HPSteal = m_ArenaHeroStory.heroList[i].HPSteal;
			sumAbility.HPGrow = m_ArenaHeroStory.heroList[i].HPGrow;
			sumAbility.Hit = m_ArenaHeroStory.heroList[i].Hit;
		
			// All stats are gathered in sumAbility first and applied to the object in a single
			// call.
			m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo].SetServerUpdateCharStat(sumAbility);

			m_battleEnemyInfo[m_ArenaHeroStory.heroList[i].LocNo].m_iObjType = 1; // 몬스터는 0 , 캐릭터는 1 소리를 위해 설정
		}
	}
	#endregion

	#region ItemInven
	/// <summary>
	/// Returns true when Vnum is an equipment-upgrade material that a hero with a grade above 0
	/// needs for an equipped item's next upgrade and does not hold enough of. Vnum counts whether
	/// it is needed directly or up to three levels down the crafting recipes of a missing material.
	/// For example, a weapon's next tier needs A x3, one A is held, A's recipe needs B x5, and no B
	/// is held: the call with Vnum = B returns true.
	/// </summary>
	public bool CheckItemNeedHero(int Vnum)
	{
		// If the hero list is empty, it is first sorted and filled, then copied from the
		// singleton.
		if(mlst_BaseObj.Count <= 0)
		{
			setGradeSortBaseObjList();
			mlst_BaseObj = s_Instance.mlst_BaseObj;
		}

		if(!m_protoDataMgr.itemElementDic.ContainsKey(Vnum))
			return false;

		// Only items typed as upgrade materials are checked. Any other type, or an unknown Vnum,
		// returns false.
		if(m_protoDataMgr.itemElementDic[Vnum].ItemType != eItemType.EquipUpgradeMaterial)
			return false;

		for(int i = 0; i < mlst_BaseObj.Count; i++)
		{
			if(mlst_BaseObj[i].m_iGrade <= 0)
				continue;

			for(int j = 0; j < mlst_BaseObj[i].equipSlot.Length; j++)
			{
				ProtoEquip equip = mlst_BaseObj[i].equipSlot[j];

				// Equipment with no further upgrade tier, where totalUpgrade has reached the list
				// count, is skipped.
				if(equip.equipElement.EquipUpgradeInfoList.Count <= equip.totalUpgrade)
					continue;
	
				// totalUpgrade serves as the index of the next tier's material list.
				EquipUpgradeMaterial equipUpgrade = equip.equipElement.EquipUpgradeInfoList[equip.totalUpgrade];

				for(int k = 0; k < equipUpgrade.EquipUpgradeMaterialList.Count; k++)
				{
					int _Vnum = equipUpgrade.EquipUpgradeMaterialList[k].materialID;
					
					if(s_Instance.itemInven.ContainsKey(_Vnum))
					{
						// A material held in the required quantity ends the whole search with
						// false as soon as it is Vnum itself, so later heroes and slots are not
						// examined.
						if(s_Instance.itemInven[_Vnum].Count >= equipUpgrade.EquipUpgradeMaterialList[k].quantity)
						{ 
							if(_Vnum == Vnum)
							{
								return false;
							}
						}
						else
						{
							// A material that is short and is Vnum gives true at once. Otherwise
							// its recipe is searched for Vnum.
							if(_Vnum == Vnum)
							{
								return true;
							}

							ItemElement itemElement = s_Instance.m_protoDataMgr.itemElementDic[_Vnum];
							
							for(int l = 0; l < itemElement.itemMakeInfoList.Count; l++)
							{
								// ChildMaterialSetting is true only when this sub-material is Vnum
								// and is short. Any other result lets the search go one level
								// deeper.
								if(ChildMaterialSetting(itemElement.itemMakeInfoList[l].materialID, itemElement.itemMakeInfoList[l].quantity, Vnum))
								{
									return true;
								}
								
								// Every material ID met in a recipe must exist in itemElementDic,
								// because it is looked up with the indexer to descend further.
								ItemElement itemElement1 = s_Instance.m_protoDataMgr.itemElementDic[itemElement.itemMakeInfoList[l].materialID];
								
								for(int m = 0; m < itemElement1.itemMakeInfoList.Count; m++)
								{
									if(ChildMaterialSetting(itemElement1.itemMakeInfoList[m].materialID, itemElement1.itemMakeInfoList[m].quantity, Vnum))
									{
										return true;
									}
									
									ItemElement itemElement2 = s_Instance.m_protoDataMgr.itemElementDic[itemElement1.itemMakeInfoList[m].materialID];
									
									for(int l3 = 0; l3 < itemElement2.itemMakeInfoList.Count; l3++)
									{
										if(ChildMaterialSetting(itemElement2.itemMakeInfoList[l3].materialID, itemElement2.itemMakeInfoList[l3].quantity, Vnum))
										{
											return true;
										}
									}
								}
							}
						}
					}
					else
					{
						// A material missing from the inventory entirely is treated exactly like a
						// short one.
						if(_Vnum == Vnum)
						{
							return true;
						}

						ItemElement itemElement = s_Instance.m_protoDataMgr.itemElementDic[_Vnum];
						
						for(int l = 0; l < itemElement.itemMakeInfoList.Count; l++)
						{
							if(ChildMaterialSetting(itemElement.itemMakeInfoList[l].materialID, itemElement.itemMakeInfoList[l].quantity, Vnum))
							{
								return true;
							}
							
							ItemElement itemElement1 = s_Instance.m_protoDataMgr.itemElementDic[itemElement.itemMakeInfoList[l].materialID];
							
							for(int m = 0; m < itemElement1.itemMakeInfoList.Count; m++)
							{
								if(ChildMaterialSetting(itemElement1.itemMakeInfoList[m].materialID, itemElement1.itemMakeInfoList[m].quantity, Vnum))
								{
									return true;
								}
								
								ItemElement itemElement2 = s_Instance.m_protoDataMgr.itemElementDic[itemElement1.itemMakeInfoList[m].materialID];
								
								for(int l3 = 0; l3 < itemElement2.itemMakeInfoList.Count; l3++)
								{
									if(ChildMaterialSetting(itemElement2.itemMakeInfoList[l3].materialID, itemElement2.itemMakeInfoList[l3].quantity, Vnum))
									{
										return true;
									}
								}
							}
						}
					}
				}
			}
		}

		// No hero, slot or recipe path led to Vnum being short.
		return false;
	}

	/// <summary>
	/// Returns true only when Vnum equals CheckVnum and fewer than Quantity are held, including
	/// none at all. False covers both "a different item" and "enough held", so the caller cannot
	/// tell these apart.
	/// </summary>
	bool ChildMaterialSetting(int Vnum, int Quantity, int CheckVnum)
	{
		int _even = Vnum;
		int quan = Quantity;

		if(s_Instance.itemInven.ContainsKey(_even))
		{
			if(s_Instance.itemInven[_even].Count >= quan)
			{ 
				if(CheckVnum == _even)
				{
					return false;
				}
			}
			else
			{
				if(CheckVnum == _even)
				{
					return true;
				}
			}
		}
		else
		{
			if(CheckVnum == _even)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Adds to the count of item iVnum, creating the entry if needed. The default Count of -1 means
	/// "add one", so -1 cannot be passed to subtract. Other values, including 0 or negatives, are
	/// added as given.
	/// </summary>
	public void SetInvenItem(int iVnum, int Count = -1)
	{
		if(itemInven.ContainsKey(iVnum))
		{
			ProtoItem PItem = itemInven[iVnum];

			if(Count == -1)
			{
				PItem.Count++;
			}
			else
			{
				PItem.Count += Count;
			}
		}
		else
		{
			// A new item's count starts from whatever the constructor sets, and Count is added on
			// top of that.
			ProtoItem PItem = new ProtoItem(iVnum);
				
			if(Count == -1)
			{
				PItem.Count++;
			}
			else
			{
				PItem.Count += Count;
			}
			
			itemInven.Add(iVnum, PItem);
		}
	}
	
	/// <summary>
	/// Returns null rather than throwing when the item is not held.
	/// </summary>
	public ProtoItem GetInvenItem(int iVnum)
	{
		if(itemInven.ContainsKey(iVnum))
		{
			return itemInven[iVnum];
		}

		return null;
	}

	/// <summary>
	/// Returns 0 when the item is absent, the same as an entry with zero count.
	/// </summary>
	public int GetInvenItemCount(int iVnum)
	{
		if (itemInven.ContainsKey(iVnum))
		{
			return itemInven[iVnum].Count;
		}

		return 0;
	}

	/// <summary>
	/// Subtracts Count when more than Count are held. Otherwise the whole entry is removed. For
	/// example, with 3 held, removing 2 leaves 1, while removing 3 or 5 deletes the key. An absent
	/// key is a no-op.
	/// </summary>
	public void DelInvenItem(int iVnum, int Count = 1)
	{
		if(itemInven.ContainsKey(iVnum))
		{
			if(itemInven[iVnum].Count > Count)
			{
				itemInven[iVnum].Count -= Count;
			}
			else
			{
				itemInven.Remove(iVnum);
			}
		}
	}
	#endregion

	#region Production
	/// <summary>
	/// Rebuilds the three town dispatch entries, keyed 0, 1 and 2, from the message's numbered
	/// fields.
	/// </summary>
	public void SetProductionInfo(SvrProductionTown town)
	{
		// Clearing first lets the fixed keys be added again without a duplicate.
		townProductionDic.Clear();

		ProductionTown townInfo = new ProductionTown();
				
		townInfo.HeroID = town.HeroId1;
		townInfo.Reward = town.Dispatch1;
		// Stored as a deadline on the startup clock. For example, 600 seconds received when the
		// clock reads 120 is stored as 720.
		townInfo.RemainTime = town.RemainTime1 + TimeManager.realtimeSinceStartup;
				
		townProductionDic.Add(0, townInfo);

		
		townInfo = new ProductionTown();
		
		townInfo.HeroID = town.HeroId2;
		townInfo.Reward = town.Dispatch2;
		townInfo.RemainTime = town.RemainTime2 + TimeManager.realtimeSinceStartup;
		
		townProductionDic.Add(1, townInfo);

		townInfo = new ProductionTown();
		
		townInfo.HeroID = town.HeroId3;
		townInfo.Reward = town.Dispatch3;
		townInfo.RemainTime = town.RemainTime3 + TimeManager.realtimeSinceStartup;
		
		townProductionDic.Add(2, townInfo);

	}
	
	/// <summary>
	/// Replaces the mine state. The three lists are rebuilt in parallel, so SlotOpen and ItemCount
	/// must have at least as many entries as ItemVnum.
	/// </summary>
	public void SetProductionInfo(SvrProductionMine mine)
	{
		m_ProductionMine.mf_DelayTime = mine.DelayTime + TimeManager.realtimeSinceStartup;
		m_ProductionMine.mi_OpenCount = mine.OpenCount;
		m_ProductionMine.mi_UseMineCount = mine.UseMineCount;

		m_ProductionMine.mlst_SlotOpen.Clear();
		m_ProductionMine.mlst_ItemVnum.Clear();
		m_ProductionMine.mlst_ItemCount.Clear();
		
		for(int i = 0; i < mine.ItemVnum.Count; i++)
		{
			m_ProductionMine.mlst_ItemVnum.Add(mine.ItemVnum[i]);
			m_ProductionMine.mlst_SlotOpen.Add(mine.SlotOpen[i]);
			m_ProductionMine.mlst_ItemCount.Add(mine.ItemCount[i]);
		}
	}
	
	/// <summary>
	/// Stores the current magic-society production and looks up its base time by the item's grade.
	/// </summary>
	public void SetProductionInfo(SvrProductionMagicSociety MagicSociety)
	{
		m_ProductionMagicSociety.mi_Vnum = MagicSociety.ItemVnum;
		m_ProductionMagicSociety.mi_UseMakeCount = MagicSociety.UseMakeCount;
		m_ProductionMagicSociety.ml_UseMakeItemSlot = MagicSociety.UseMakeItemSlot;
		m_ProductionMagicSociety.mf_ProductionTime = MagicSociety.ProductTime + TimeManager.realtimeSinceStartup;

		int Vnum = MagicSociety.ItemVnum;
		int grade = 0;

		// Grade comes from the item's kind: a gem counts as 1, an avatar as 7, and the other kinds
		// take the value from their own table.
		switch (TYPE_COMMON.FindType(Vnum))
		{
		case eItemKind.Gem:
			grade = 1;
			break;
		case eItemKind.SoulStone:
			grade = s_Instance.m_protoDataMgr.soulStoneElementDic[Vnum].Quality;
			break;
		case eItemKind.Hero:
			grade = s_Instance.m_protoDataMgr.heroElementDic[Vnum].startGrade;
			break;
		case eItemKind.Avatar:
			grade = 7;
			break;
		case eItemKind.Item:
			grade = s_Instance.m_protoDataMgr.itemElementDic[Vnum].ItemGrade;
			break;
		// An unrecognised kind sets the start time to 0 and returns before the table lookup.
		default:
			m_ProductionMagicSociety.mf_StartProductionTime = 0;
			return;
		}

		// Grades are 1-based, so grade 7 reads index 6. The grade must be at least 1 and within
		// the list. The Time stored here is the table value, not offset by the clock.
		SpellAcademyData academyData = s_Instance.m_protoDataMgr.SpellAcademyDataElement.spellAcademyDataList[grade - 1];
		m_ProductionMagicSociety.mf_StartProductionTime = academyData.Time;

	}

	/// <summary>
	/// Replaces the port state using the same parallel-list rebuild as the mine, so SoldOut and
	/// ItemCount must be at least as long as ItemVnum.
	/// </summary>
	public void SetProductionInfo(SvrProductionPort port)
	{
		m_ProductionPort.mi_Point = port.Point;
		m_ProductionPort.mi_OpenCount = port.OpenCount;
		m_ProductionPort.mlst_ItemVnum.Clear();
		m_ProductionPort.mlst_SoldOut.Clear();
		m_ProductionPort.mlst_ItemCount.Clear();
		
		for(int i = 0; i < port.ItemVnum.Count; i++)
		{
			m_ProductionPort.mlst_ItemVnum.Add(port.ItemVnum[i]);
			m_ProductionPort.mlst_SoldOut.Add(port.SoldOut[i]);
			m_ProductionPort.mlst_ItemCount.Add(port.ItemCount[i]);
		}
	}

	public void SetProductionInfo(SvrProductionFusion fusion)
	{
		// Assigns the message's Point list directly instead of rebuilding a list.
		m_ProductionFusion.mlst_AttributePoint = fusion.Point;
	}

	/// <summary>
	/// Updates or creates the training entry for training.Slot.
	/// </summary>
	public void SetProductionTrainingInfo(SvrProductionTraining training)
	{
		if(trainingProductionDic.ContainsKey(training.Slot))
		{
			trainingProductionDic[training.Slot].Slot = training.Slot;
			trainingProductionDic[training.Slot].Grade = training.Grade;
			trainingProductionDic[training.Slot].HeroID = training.HeroId;
			trainingProductionDic[training.Slot].Point = training.Point;
			trainingProductionDic[training.Slot].UsePoint = training.UsePoint;
			trainingProductionDic[training.Slot].Status = training.Status;
			trainingProductionDic[training.Slot].LockOpen = training.LockOpen;

			// Only a positive remaining time becomes a deadline. Zero or negative values are
			// stored unchanged.
			if(training.RemainTime > 0)
			{
				trainingProductionDic[training.Slot].RemainTime = training.RemainTime + TimeManager.realtimeSinceStartup;
			}
			else
			{
				trainingProductionDic[training.Slot].RemainTime = training.RemainTime;	
			}


		}
		else
		{
			ProductionTraining productionTraining = new ProductionTraining();

			productionTraining.Slot = training.Slot;
			productionTraining.Grade = training.Grade;
			productionTraining.HeroID = training.HeroId;
			productionTraining.Point = training.Point;
			productionTraining.UsePoint = training.UsePoint;
			productionTraining.Status = training.Status;
			productionTraining.LockOpen = training.LockOpen;

			if(training.RemainTime > 0)
			{
				productionTraining.RemainTime = training.RemainTime + TimeManager.realtimeSinceStartup;
			}
			else
			{
				productionTraining.RemainTime = training.RemainTime;
			}

			// ProductTime is set only when the entry is first created. Later updates to an
			// existing slot keep the earlier value.
			productionTraining.ProductTime = training.ProductionTime;
			
			trainingProductionDic.Add(training.Slot, productionTraining);
		}
	}
	#endregion

	#region CoinExchange
	/// <summary>
	/// Builds one exchange table from four parallel lists and stores it under ExchangeType. Cnt,
	/// Coin and Reward must be at least as long as Vnum. The dictionary is not cleared here.
	/// </summary>
	public void SetCoinExchangeInfo(SvrCoinExchange coinExchange)
	{
		CoinExchangeElement coinExchangeElement = new CoinExchangeElement();
		
		coinExchangeElement.ExchangeCoin = coinExchange.ExchangeCoin;
		coinExchangeElement.ChargeCount = coinExchange.ChargeCount;
		
		for(int i=0; i<coinExchange.Vnum.Count; i++)
		{
			CoinExchangeData eData = new CoinExchangeData();
			
			eData.Vnum = coinExchange.Vnum[i];
			eData.Cnt = coinExchange.Cnt[i];
			eData.Coin = coinExchange.Coin[i];
			eData.Reward = coinExchange.Reward[i];
			
			coinExchangeElement.exchangeDataList.Add(eData);
		}
		
		coinExchangeDic.Add(coinExchange.ExchangeType, coinExchangeElement);
	}
	#endregion

	#region Achievement
	public void SetAchievementInfo(SvrAchievement achievement)
	{
		// Achievements unknown to the local table are ignored.
		if(m_protoDataMgr.achievementElementDic.ContainsKey(achievement.Vnum))
		{
			m_protoDataMgr.achievementElementDic[achievement.Vnum].iValue = achievement.Count;
			m_protoDataMgr.achievementElementDic[achievement.Vnum].iRewardStep = achievement.Step;
			m_protoDataMgr.achievementElementDic[achievement.Vnum].bReward = achievement.Reward;
		}
	}
	#endregion

	#region Dungeon
	/// <summary>
	/// Updates entry counts and timers for one dungeon map. Unknown maps are ignored.
	/// </summary>
	public void SetDungeonInfo(SvrDungeon dungeon, bool bFirst = true)
	{
		if(m_protoDataMgr.dungeonElementDic.ContainsKey(dungeon.Map))
		{
			m_protoDataMgr.dungeonElementDic[dungeon.Map].enterCount = dungeon.Count;
			m_protoDataMgr.dungeonElementDic[dungeon.Map].maxCount = dungeon.MaxCount;

			m_protoDataMgr.dungeonElementDic[dungeon.Map].enterTime = dungeon.DungeonEnterTime + TimeManager.realtimeSinceStartup;

			// The remaining-time deadline is reset only when bFirst is true. Calls with false keep
			// the earlier deadline while the enter time is still refreshed.
			if(bFirst)
				m_protoDataMgr.dungeonElementDic[dungeon.Map].remainTime = dungeon.DungeonRemainTime + TimeManager.realtimeSinceStartup;
		}
	}
	#endregion

	#region Abyss
	/// <summary>
	/// Same timer rule as SetDungeonInfo, plus the clear step. Unknown maps are ignored.
	/// </summary>
	public void SetAbyssInfo(SvrAbyss abyss, bool bFirst = true)
	{
		if(m_protoDataMgr.abyssElementDic.ContainsKey(abyss.Map))
		{
			m_protoDataMgr.abyssElementDic[abyss.Map].enterTime = abyss.AbyssEnterTime + TimeManager.realtimeSinceStartup;
			
			if(bFirst)
				m_protoDataMgr.abyssElementDic[abyss.Map].remainTime = abyss.AbyssRemainTime + TimeManager.realtimeSinceStartup;

			m_protoDataMgr.abyssElementDic[abyss.Map].ClearStep = abyss.ClearStep;
		}
	}
	#endregion

	#region Adventrue
	/// <summary>
	/// Writes each stage's counts and stars into the adventure table. Every reported map must exist
	/// in adventureElementDic.
	/// </summary>
	public void SetAdventrueInfo(DicAdventure adventure)
	{
		// The values are copied into a list so they can be walked by index.
		List<SvrAdventure> svrAdventure = new List<SvrAdventure>(adventure.stageInfo.Values);

		for(int i = 0; i < svrAdventure.Count; i++)
		{
			SvrAdventure info = svrAdventure[i];

			StageElement stageElement = s_Instance.m_protoDataMgr.adventureElementDic[info.Map].GetStageElement(info.Stage);

			stageElement.ChallengeCount = info.Count;
			stageElement.ClearStar = info.Star;
			stageElement.ClearCount = info.ClearCount;
			stageElement.ChargeCnt = info.ChargeCount;
		}
	}
	#endregion

	#region HeroStory
	/// <summary>
	/// Loads one hero-story stage from the server: clear state, enemy lineup, names and per-slot
	/// monster HP.
	/// </summary>
	public void SetHeroStoryInfo(SvrHeroStory storyInfo)
	{
		// Stage numbers are 1-based, so stage 1 reads element 0 of the map-4001 list.
		StageElement stageElement = s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[storyInfo.Stage-1];
		
		stageElement.ClearCount = storyInfo.ClearCount;
		stageElement.NeedGetReward = storyInfo.Reward;
				
		stageElement.HeroStoryMonsterHpList.Clear();
		
		// The enemy lineup and stage names are replaced only when the server's group is known
		// locally. GroupNo and the HP list are set in either case.
		if(m_protoDataMgr.heroStoryMonsterElementDic.ContainsKey(storyInfo.GroupNo))
		{
			stageElement.roundElement[0].EnemyIDList = m_protoDataMgr.heroStoryMonsterElementDic[storyInfo.GroupNo].EnemyIDList;
			stageElement.roundElement[0].EnemyLevelList.Clear();
			stageElement.roundElement[0].EnemyGradeList.Clear();
			
			for(int i = 0; i < stageElement.roundElement[0].EnemyIDList.Count; i++)
			{
				// Enemy level is the lord level plus the stage reward's level, capped at
				// Const.c_iMaxLordLevel.
				int level = storyInfo.LordLevel + stageElement.herostoryReward.Level;
				if(level > Const.c_iMaxLordLevel)
				{
					level = Const.c_iMaxLordLevel;
				}
				stageElement.roundElement[0].EnemyLevelList.Add(level);
				
				// Levels map to AI grades by band: 1–19, 20–30, 31–45, 46–60, 61–79, and
				// everything else, including 80 and above and anything below 1. For example, lord
				// level 28 plus reward 5 gives 33, which is the third band.
				if(level >= 1 && level <= 19)
				{
					stageElement.roundElement[0].EnemyGradeList.Add((int)HEROSTORY_AI_GRADE.FIRST);
				}
				else if(level >= 20 && level <= 30)
				{
					stageElement.roundElement[0].EnemyGradeList.Add((int)HEROSTORY_AI_GRADE.SECOND);
				}
				else if(level >= 31 && level <= 45)
				{
					stageElement.roundElement[0].EnemyGradeList.Add((int)HEROSTORY_AI_GRADE.THERDE);
				}
				else if(level >= 46 && level <= 60)
				{
					stageElement.roundElement[0].EnemyGradeList.Add((int)HEROSTORY_AI_GRADE.FORTH);
				}
				else if(level >= 61 && level <= 79)
				{
					stageElement.roundElement[0].EnemyGradeList.Add((int)HEROSTORY_AI_GRADE.FIFTH);
				}
				else
				{
					stageElement.roundElement[0].EnemyGradeList.Add((int)HEROSTORY_AI_GRADE.SIXTH);
				}

				stageElement.roundElement[0].EnemyBigList.Add(1.0f);
				stageElement.roundElement[0].EnemyHpList.Add(1.0f);
			}
			
			stageElement.StageName = m_protoDataMgr.heroStoryMonsterElementDic[storyInfo.GroupNo].StageName;
			stageElement.StageNameID = m_protoDataMgr.heroStoryMonsterElementDic[storyInfo.GroupNo].StageNameID;
			stageElement.StageDescID = m_protoDataMgr.heroStoryMonsterElementDic[storyInfo.GroupNo].StageDescID;
			stageElement.StageIcon = m_protoDataMgr.heroStoryMonsterElementDic[storyInfo.GroupNo].HeroIcon;
		}
		
		stageElement.GroupNo = storyInfo.GroupNo;
		
		// The HP list was cleared above, so after this it holds exactly the server's MonHp values
		// in slot order.
		for(int i = 0 ; i <storyInfo.MonHp.Count; i++)
		{
			stageElement.HeroStoryMonsterHpList.Add(storyInfo.MonHp[i]);
		}
	}
	#endregion

	#region PackageShop
	/// <summary>
	/// Copies the package-shop purchase state and then reconciles the per-package counters with the
	/// current package list.
	/// </summary>
	public void SetPackageShop(SvrPackageShop pack)
	{
		m_PackageShop.SeedPackBuyCount = pack.SeedPackBuyCount;
		m_PackageShop.SeedPackDay = pack.SeedPackDay;
		m_PackageShop.StartPackBuy = pack.StartPackBuy;
		m_PackageShop.Growth1thPackBuy = pack.Growth1thPackBuy;
		m_PackageShop.Growth2thPackBuy = pack.Growth2thPackBuy;
		m_PackageShop.LevelPackBuyStep = pack.LevelPackBuyStep;
		m_PackageShop.GrowthPackBuyCount = pack.GrowthPackBuyCount;
		m_PackageShop.PackCountIdxList = pack.PackageCountIdx;
		m_PackageShop.PackBuyCountList = pack.PackageBuyCount;

		if(RootSingleTone.s_Instance != null)
		{
			List<ProtoPackageList> packlist = new List<ProtoPackageList>(RootSingleTone.s_Instance.packageList);

			for(int i = 0; i < packlist.Count; i++)
			{
				ProtoPackageList pInfo	= packlist[i];

				// Package No is 1-based. When the stored count index differs from the package's
				// current CntIdx, the index is replaced and the buy count reset. For example, with
				// No 3 and CntIdx 7 while entry 2 holds 6, entry 2 becomes 7 and its buy count
				// becomes 0.
				if(m_PackageShop.PackCountIdxList[pInfo.No - 1] != pInfo.CntIdx)
				{
					m_PackageShop.PackCountIdxList[pInfo.No - 1] = pInfo.CntIdx;
					m_PackageShop.PackBuyCountList[pInfo.No - 1] = 0;
				}
			}
		}
	}
	#endregion

	#region LordInfo
	/// <summary>
	/// Resets every achievement's progress and reward step. Key 1 alone starts at progress 1.
	/// </summary>
	public void InitAchievement()
	{
		List<int> Keys = new List<int>(m_protoDataMgr.achievementElementDic.Keys);
		
		for(int i = 0; i < Keys.Count; i++)
		{
			if(Keys[i] == 1)
			{
				m_protoDataMgr.achievementElementDic[Keys[i]].iValue = 1;			
			}
			else
			{
				m_protoDataMgr.achievementElementDic[Keys[i]].iValue = 0;
			}
			m_protoDataMgr.achievementElementDic[Keys[i]].iRewardStep = 0;
		}

		achievementNoticeList.Clear();
	}
	
	/// <summary>
	/// Applies a full lord snapshot from the server and rebuilds the inventory, equipment and main
	/// party from it.
	/// </summary>
	public void SetLordInfo(LordInfo lordInfo)
	{
		m_Id = lordInfo.Id;
		m_playerName = lordInfo.PlayerName;
		m_iLordLevel = lordInfo.LordLevel;
		m_iLordExp = lordInfo.LordExp;
		m_iGem = lordInfo.Gem;
		m_iGold = lordInfo.Gold;
		m_iFriendShip = lordInfo.FriendShip;
		m_iLordIcon = lordInfo.LordIcon;
		m_iCoinExchangeCnt = lordInfo.CoinExchangeCnt;
		m_iBlackStoneExchangeCnt = lordInfo.BlackStoneExchangeCnt;
		m_iSkillGemExchangeCnt = lordInfo.SkillGemExchangeCnt;
		// Summon timers become deadlines on the startup clock. The trophy buy times below are
		// stored exactly as received.
		m_fSummonBuyTime1  = lordInfo.SummonBuyTime1 + TimeManager.realtimeSinceStartup;
		m_fSummonBuyTime5  = lordInfo.SummonBuyTime5 + TimeManager.realtimeSinceStartup;
		m_iSummonBuyCount5 = lordInfo.SummonBuyCount5;
		m_iGoldBuyCount5 = lordInfo.GoldBuyCount5;
		m_iShoesBuyCount5 = lordInfo.ShoesBuyCount5;
		m_iHeroStoryTicket = lordInfo.HeroStoryTicket;
		m_iHeroStoryResetCnt = lordInfo.HeroStoryResetCnt;
		m_iHeroStoryPage = lordInfo.HeroStoryPage;
		m_iHeroStorySubPage = lordInfo.HeroStorySubPage;
		m_iAbyssTicket = lordInfo.AbyssTicket;
		m_iGemBagCount = lordInfo.GemBagCount;
		m_tutoClear = lordInfo.Tuto;
		m_heroStoryTutoClear = lordInfo.HeroStoryTuto;
		m_abyssTutoClear = lordInfo.AbyssTuto;
		m_ArenaResetCnt = lordInfo.ArenaResetCnt;
		m_AttendReward = lordInfo.AttendReward;
		m_AttendCount = lordInfo.AttendCount;
		m_AttendMonth = lordInfo.AttendMonth;
		m_ShopMainHero = lordInfo.ShopMainHero;
		m_iAchievementScore = lordInfo.AchievementScore;
		m_iGemFirstBuy = lordInfo.GemFirstBuy;
		m_iTrophyShopItem1Count = lordInfo.TrophyShopItem1Count;
		m_fTrophyBuyTime3 = lordInfo.TrophyBuyTime3;
		m_fTrophyBuyTime4 = lordInfo.TrophyBuyTime4;
		m_iTrophyShoesBagCount = lordInfo.TrophyShoesBagCount;
		m_iTrophyShopFirstBuy = lordInfo.TrophyShopFirstBuy;
		m_fTrophyBuyTime5 = lordInfo.TrophyBuyTime5;
		m_iAdventureHeroStep = lordInfo.AdventureHeroStep;
		m_iAdventureCrownRewardRecv1 = lordInfo.AdventureCrownRewardRecv1;
		m_iAdventureCrownRewardRecv2 = lordInfo.AdventureCrownRewardRecv2;
		m_iAdventureCrownRewardRecv3 = lordInfo.AdventureCrownRewardRecv3;
		m_iAdventureActCrownRewardRecv1 = lordInfo.AdventureActCrownRewardRecv1;
		m_iAdventureActCrownRewardRecv2 = lordInfo.AdventureActCrownRewardRecv2;
		m_iAdventureActCrownRewardRecv3 = lordInfo.AdventureActCrownRewardRecv3;
		// Called after the lord fields are set and before the bannered packages are checked by
		// DelBannerKey.
		SetPackageShop(lordInfo.PackageShop);

		if (lordInfo.Cumulative)
		{
			// Each bracket's upper bound is inclusive. For example, 150000 gold falls in
			// "HaveGold_500", and exactly 10000 falls in "HaveGold_10".
			if (m_iGold <= 10000)
				s_Instance.SetRetention("HaveGold_10");
			else if (m_iGold <= 100000)
				s_Instance.SetRetention("HaveGold_100");
			else if (m_iGold <= 500000)
				s_Instance.SetRetention("HaveGold_500");
			else if (m_iGold <= 1000000)
				s_Instance.SetRetention("HaveGold_1000");
			else if (m_iGold <= 2000000)
				s_Instance.SetRetention("HaveGold_2000");
			else if (m_iGold <= 3000000)
				s_Instance.SetRetention("HaveGold_3000");
			else if (m_iGold <= 5000000)
				s_Instance.SetRetention("HaveGold_5000");
			else if (m_iGold <= 10000000)
				s_Instance.SetRetention("HaveGold_10000");
			else
				s_Instance.SetRetention("HaveGold_10000Over");

			if (m_iGem <= 150)
				s_Instance.SetRetention("HaveGem_150");
			else if (m_iGem <= 300)
				s_Instance.SetRetention("HaveGem_300");
			else if (m_iGem <= 600)
				s_Instance.SetRetention("HaveGem_600");
			else if (m_iGem <= 1500)
				s_Instance.SetRetention("HaveGem_1500");
			else if (m_iGem <= 3000)
				s_Instance.SetRetention("HaveGem_3000");
			else if (m_iGem <= 6000)
				s_Instance.SetRetention("HaveGem_6000");
			else if (m_iGem <= 10000)
				s_Instance.SetRetention("HaveGem_10000");
			else if (m_iGem <= 30000)
				s_Instance.SetRetention("HaveGem_30000");
			else
				s_Instance.SetRetention("HaveGem_30000Over");

			//구매 패키지 주기 
			PlayerPrefsMgr.DeleteKey("Package");
			//이벤트 출석 주기
			PlayerPrefsMgr.DeleteKey("Event");
		}

		DelBannerKey();
		// Posts CumulativeCount as a leaderboard score only when the service reports itself
		// available.
		if (LanberexService.GooglePlayServiceAvailable)
		{
			LanberexService.Google_PostScore("LEADERBOARD_ID_PLACEHOLDER", lordInfo.CumulativeCount, null);

		}

		m_NewCreateLord = lordInfo.NewLord;
		// Achievement progress is reset on every lord snapshot.
		InitAchievement();
		// The inventory is rebuilt from scratch. Each server count is added to a freshly created
		// entry.
		itemInven.Clear();

		// Casting to object makes this a plain reference check, bypassing any == operator the type
		// defines.
		if((object)lordInfo.itemInven != null)
		{
			foreach(KeyValuePair<int, SvrItemInven> item in lordInfo.itemInven)
			{
				SetInvenItem(item.Key, item.Value.Cnt);
			}
		}

		if((object)lordInfo.equipedInven != null)
		{
			// Walks a snapshot of the owned heroes' keys. Heroes with no equipment entry are left
			// unchanged.
			List<int> keys = new List<int>(baseObjDic.Keys);

			for(int i = 0; i < keys.Count; i++)
			{
				if(lordInfo.equipedInven.ContainsKey((short)keys[i]))
				{
					SetHeroEquip(lordInfo.equipedInven[(short)keys[i]].equipInfo, (short)keys[i]);
				}
			}
		}

		SyncBlackStoneFromServer(lordInfo);
		SyncSkillGemFromServer(lordInfo);
		
		// The party is applied only outside tutorial 0.
		if((object)lordInfo.partyInven != null && !IsTutorial(0))
		{
			partyDic = lordInfo.partyInven;

			if( lordInfo.partyInven.ContainsKey(0) && lordInfo.partyInven[(byte)0].partyInfo.Count > 0)
			{
				for(int i = 0; i < lordInfo.partyInven[(byte)0].partyInfo[(byte)0].HeroId.Count; i++)
				{
					// At most six hero IDs from party 0's first entry are copied. Further entries
					// are skipped.
					if(i >= 6)
						continue;
						
					m_mainCharVnum[i] = lordInfo.partyInven[(byte)0].partyInfo[(byte)0].HeroId[i];
				}
			}
		}

	}

	/// <summary>
	/// Deletes stored banner-expiry prefs that are empty or whose time has passed. Future times are
	/// kept. Package keys use a 0-based index i, unlike the 1-based package No.
	/// </summary>
	public void DelBannerKey()
	{
		if(RootSingleTone.s_Instance != null)
		{
			for(int i = 0; i < RootSingleTone.s_Instance.packageList.Count; i++)
			{
				if(PlayerPrefsMgr.HasKey("BannerPackage" + i))
				{
					string Value = PlayerPrefsMgr.LoadValueString("BannerPackage" + i, string.Empty);

					if(string.IsNullOrEmpty(Value))
					{ 
						PlayerPrefsMgr.DeleteKey("BannerPackage" + i); 
					}
					else
					{
						// The stored string is parsed with Convert.ToDateTime. A value that does
						// not parse throws a FormatException, which is not caught here.
						DateTime nowtime = Convert.ToDateTime(Value);

						if(DateTime.Now > nowtime)					
						{
							PlayerPrefsMgr.DeleteKey("BannerPackage" + i); 
						}
					}
				}
			}
		}

		// The growth-pack and start-pack banners follow the same empty-or-expired rule as the
		// package banners.
		if(PlayerPrefsMgr.HasKey("BannerGrowthPack"))
		{
			string Value = PlayerPrefsMgr.LoadValueString("BannerGrowthPack", string.Empty);

			if(string.IsNullOrEmpty(Value))
			{
				PlayerPrefsMgr.DeleteKey("BannerGrowthPack"); 
			}
			else
			{
				DateTime nowtime = Convert.ToDateTime(Value);

				if(DateTime.Now > nowtime)
				{
					PlayerPrefsMgr.DeleteKey("BannerGrowthPack"); 
				}
			}
		}

		if(PlayerPrefsMgr.HasKey("BannerStartPack"))
		{
			string Value = PlayerPrefsMgr.LoadValueString("BannerStartPack", string.Empty);
			
			if(string.IsNullOrEmpty(Value))
			{
				PlayerPrefsMgr.DeleteKey("BannerStartPack"); 
			}
			else
			{
				DateTime nowtime = Convert.ToDateTime(Value);

				if(DateTime.Now > nowtime)
				{
					PlayerPrefsMgr.DeleteKey("BannerStartPack"); 
				}
			}
		}
	}
	#endregion
}

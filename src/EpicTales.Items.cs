/*
 * Applies rewards to the player's state and hands out lazily loaded UI sprites. Server rewards can
 * be queued with SetAddRewardItem, which merges repeats of some kinds by vnum, and
 * SetApplyAddReward then applies the whole queue and empties it. The public AddRewardItemToInven
 * overloads skip the queue and apply one reward at once. Every path ends in the private
 * AddRewardItemToInven, which picks the kind from the vnum and updates hero records in baseObjDic,
 * the soul stone inventory, the currency counters through the Add* methods, or lord experience
 * through SetLordExp and AddLordExp. Hero and lord-level milestones fire SetFirstTimeExperience
 * and SetRetention calls. Each sprite getter loads a resource path on first request and keeps the
 * sprite in its own dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class EpicTales : MonoBehaviour
{
	/// <summary>
	/// Queues one server reward in m_addRewardItemInfo without applying it. Nothing reaches the
	/// inventory until SetApplyAddReward runs.
	/// </summary>
	public RewardItem SetAddRewardItem(SvrRewardItem svrRewardItem)
	{
		RewardItem item = new RewardItem(svrRewardItem);
		
		// Hero rewards count as 1 whatever the server count is. The other listed kinds copy cnt.
		// Kinds not listed here, such as LordExp or the coins, keep the totalCnt the RewardItem
		// constructor gave them.
		switch (item.itemKind)
		{
		case eItemKind.Hero:
			item.totalCnt = 1;
			break;
		case eItemKind.SoulStone:
			item.totalCnt = item.cnt;
			break;
		case eItemKind.Avatar:
			item.totalCnt = item.cnt;
			break;
		case eItemKind.Item:
			item.totalCnt = item.cnt;
			break;
		case eItemKind.Gold:     
		case eItemKind.Gem:
		case eItemKind.Shoes:
		case eItemKind.SkillGem:
			item.totalCnt = item.cnt;
			break;
		}
		
		// Set once an existing queue entry absorbs this reward, so the reward is not appended as
		// well.
		bool bLoop = false;
		
		for (int i = 0; i < m_addRewardItemInfo.Count; i++)
		{
			RewardItem ri = m_addRewardItemInfo[i];
			
			// Only Avatar, Item and Gold merge by vnum. For example, Gold with cnt 100 and then
			// cnt 50 leaves one entry with totalCnt 150. Heroes, soul stones, Gem, Shoes and
			// SkillGem get one entry per call, even when the vnum repeats.
			if (ri.vnum == item.vnum)
			{
				switch (item.itemKind)
				{
				case eItemKind.Avatar:
					ri.totalCnt += item.totalCnt;
					bLoop = true;
					break;
				case eItemKind.Item:
					ri.totalCnt += item.totalCnt;
					bLoop = true;
					break;
				case eItemKind.Gold:
					ri.totalCnt += item.totalCnt;
					bLoop = true;
					break;
				}
			}
		}
		
		if (!bLoop)
		{
			m_addRewardItemInfo.Add(item);
		}
		
		// The new object is returned even when it was merged. In that case it is not in the queue,
		// and its totalCnt holds only this call's amount.
		return item;
	}
	
	/// <summary>
	/// Applies the queued rewards in the order they were queued, then empties the queue so a second
	/// call cannot apply them again.
	/// </summary>
	public void SetApplyAddReward()
	{
		if (m_addRewardItemInfo.Count > 0)
		{
			for (int i = 0; i < m_addRewardItemInfo.Count; i++)
			{
				AddRewardItemToInven(m_addRewardItemInfo[i]);	
			}
		}
		
		// The notify runs even when the queue was empty.
		m_InfoNotifyData.setNotify();
		m_addRewardItemInfo.Clear();
	}
	
	/// <summary>
	/// Applies a single reward to the player's state. It reads totalCnt as the amount, so callers
	/// must fill it in before calling.
	/// </summary>
	private void AddRewardItemToInven(RewardItem item)
	{
		int vnum = item.vnum;
		// The kind is found again from the vnum, and item.itemKind is not read. Kinds that no case
		// matches change nothing.
		eItemKind type = TYPE_COMMON.FindType(vnum);
		
		switch (type)
		{
		case eItemKind.Hero:
			
			// The hero's start grade from the proto table decides the grade a new or
			// soul-stone-only hero receives and the size of the duplicate conversion.
			int hVnum = s_Instance.m_protoDataMgr.heroElementDic[vnum].startGrade;
			
			// A hero counts as present in the player's records once it has a grade or any soul
			// stones.
			if (s_Instance.baseObjDic[vnum].m_iGrade > 0 || s_Instance.baseObjDic[vnum].m_iSoulStone > 0)
			{
				if (s_Instance.baseObjDic[vnum].m_iGrade < hVnum)
				{
					// A grade of 0 means the record held only soul stones. Reaching the start
					// grade therefore counts as acquiring the hero and advances achievement 12.
					if (s_Instance.baseObjDic[vnum].m_iGrade == 0)
					{
						AchievementUpdate(12, 1); // 영웅 획득
						// After the increment, the achievement's iValue is checked for exact
						// milestones. Each of 10, 15, 20, 25, 30, 35, 40, 45, 50 and 56 sends a
						// retention event, and 10, 20 and 30 also record a first-time experience.
						// Other counts send nothing.
						if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 10)
						{
							s_Instance.SetFirstTimeExperience("N_GetHero10");
							s_Instance.SetRetention("GetHero_10");
						}
						else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 15)
						{
							s_Instance.SetRetention("GetHero_15");
						}
						else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 20)
						{
							s_Instance.SetFirstTimeExperience("N_GetHero20");
							s_Instance.SetRetention("GetHero_20");
						}
						else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 25)
						{
							s_Instance.SetRetention("GetHero_25");						
						}
						else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 30)
						{
							s_Instance.SetFirstTimeExperience("N_GetHero30");
							s_Instance.SetRetention("GetHero_30");
						}
						else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 35)
						{
							s_Instance.SetRetention("GetHero_35");
						}
						else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 40)
						{
							s_Instance.SetRetention("GetHero_40");
						}
						else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 45)
						{
							s_Instance.SetRetention("GetHero_45");
						}
						else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 50)
						{
							s_Instance.SetRetention("GetHero_50");
						}
						else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 56)
						{
							s_Instance.SetRetention("GetHero_56");						
						}
					}
					
					s_Instance.baseObjDic[vnum].m_iGrade = hVnum;
				}
				else
				{
					// A hero already at or above its start grade is turned into soul stones. A
					// totalCnt of exactly 21, which the bSpecial overload sets, adds 21. Any other
					// count adds seven per start grade, so a start grade of 2 adds 14.
					if (item.totalCnt == 21)
					{
						s_Instance.baseObjDic[vnum].m_iSoulStone += item.totalCnt;
					}
					else
					{
						s_Instance.baseObjDic[vnum].m_iSoulStone += (hVnum * 7);
					}
				}
			}
			else
			{
				// A new hero gets its start grade and upgrade 1. The milestone chain below repeats
				// the one used for soul-stone-only heroes.
				s_Instance.baseObjDic[vnum].m_iGrade = hVnum;
				s_Instance.baseObjDic[vnum].m_iUpgrade = 1;
				
				AchievementUpdate(12, 1); // 영웅 획득
				if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 10)
				{
					s_Instance.SetFirstTimeExperience("N_GetHero10");
					s_Instance.SetRetention("GetHero_10");
				}
				else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 15)
				{
					s_Instance.SetRetention("GetHero_15");
				}
				else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 20)
				{
					s_Instance.SetFirstTimeExperience("N_GetHero20");
					s_Instance.SetRetention("GetHero_20");
				}
				else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 25)
				{
					s_Instance.SetRetention("GetHero_25");						
				}
				else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 30)
				{
					s_Instance.SetFirstTimeExperience("N_GetHero30");
					s_Instance.SetRetention("GetHero_30");
				}
				else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 35)
				{
					s_Instance.SetRetention("GetHero_35");
				}
				else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 40)
				{
					s_Instance.SetRetention("GetHero_40");
				}
				else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 45)
				{
					s_Instance.SetRetention("GetHero_45");
				}
				else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 50)
				{
					s_Instance.SetRetention("GetHero_50");
				}
				else if (s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 56)
				{
					s_Instance.SetRetention("GetHero_56");						
				}
			}
			
			// Runs after every hero change, on all three paths.
			s_Instance.baseObjDic[vnum].SetUpdateCharStat();
			break;
		case eItemKind.Avatar:
			// An avatar's vnum minus 2000 is the key of the hero record that receives the stones,
			// so vnum 2105 updates hero 105.
			if (s_Instance.baseObjDic[vnum - 2000].m_iGrade > 0 || s_Instance.baseObjDic[vnum - 2000].m_iSoulStone > 0)
			{
				s_Instance.baseObjDic[vnum - 2000].m_iSoulStone += item.totalCnt;
			}
			else
			{
				// An unowned hero is created with grade 0 and upgrade 1, holding only the stones.
				// A later Hero reward then takes the grade-0 path and counts as a first
				// acquisition.
				s_Instance.baseObjDic[vnum - 2000].m_iGrade = 0;
				s_Instance.baseObjDic[vnum - 2000].m_iUpgrade = 1;
				s_Instance.baseObjDic[vnum - 2000].m_iSoulStone += item.totalCnt;
			}
			
			s_Instance.baseObjDic[vnum - 2000].SetUpdateCharStat();
			break;
		case eItemKind.SoulStone:
			// A soul stone is built from the server's soulStoneInfo rather than from a count.
			// totalCnt is not used on this path.
			m_InfoNotifyData.setSoulStoneNotify(true);
			
			ProtoSoulStone sProtoSoulStone = new ProtoSoulStone(item.vnum, (int)item.soulStoneInfo.MainOptionID);
			
			sProtoSoulStone.slotKey = item.soulStoneInfo.SerNum;
			sProtoSoulStone.grade = item.soulStoneInfo.Grade;
			sProtoSoulStone.totalReinforce = item.soulStoneInfo.Reinforce;
			
			// Sub-option i is written into subOption[i]. The ProtoSoulStone must therefore hold at
			// least as many slots as the server sends IDs, and SubValue must line up with
			// SubOptionID by index.
			for (int i = 0; i < item.soulStoneInfo.SubOptionID.Count; i++)
			{
				if (m_protoDataMgr.soulStoneSubOptionDataElementDic.ContainsKey(item.soulStoneInfo.SubOptionID[i]))
				{
					sProtoSoulStone.subOption[i].abilityType = m_protoDataMgr.soulStoneSubOptionDataElementDic[item.soulStoneInfo.SubOptionID[i]].AbilityType;
					sProtoSoulStone.subOption[i].Value = item.soulStoneInfo.SubValue[i];
				}
				else
				{
					// A sub-option ID missing from the proto table becomes ability None with value
					// 0 instead of being dropped, so the slot positions stay the same.
					sProtoSoulStone.subOption[i].abilityType = eAbilityType.None;
					sProtoSoulStone.subOption[i].Value = 0;
				}
			}
			
			// The inventory key is the server serial number, not the vnum.
			s_Instance.soulStoneInven.Add(item.soulStoneInfo.SerNum, sProtoSoulStone);
			break;
		case eItemKind.Item:
			// The amount is passed unchanged, and the bool results of the Add* methods are not
			// checked. A negative amount that would push a counter below zero is dropped silently.
			SetInvenItem(vnum, item.totalCnt);
			break;
		case eItemKind.Gold:     
			AddGold(item.totalCnt);
			break;
		case eItemKind.Gem:
			AddGem(item.totalCnt);
			break;
		case eItemKind.Shoes:
			AddShoes(item.totalCnt);
			break;
		case eItemKind.LordExp:
			SetLordExp(item.totalCnt);
			break;
		case eItemKind.SkillGem:
			AddSkillGem(item.totalCnt);
			break;
		case eItemKind.Coin1:
		case eItemKind.Coin2:
		case eItemKind.Coin3:
		case eItemKind.Coin4:
		case eItemKind.Coin5:
			// The kind itself tells AddCoin which exchange entry to use.
			AddCoin(type, item.totalCnt);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Applies one server reward immediately, without the queue. With bSpecial the amount is forced
	/// to 21. For a hero already at its start grade, that means exactly 21 soul stones whatever its
	/// grade.
	/// </summary>
	public void AddRewardItemToInven(SvrRewardItem item, bool bSpecial = false)
	{
		RewardItem ri = new RewardItem(item);
		
		if (bSpecial)
		{
			ri.totalCnt = 21;
		}
		else
		{
			ri.totalCnt = item.Cnt;
		}
		
		AddRewardItemToInven(ri);
	}
	
	/// <summary>
	/// Applies a mail attachment immediately. data0 serves as both cnt and totalCnt, and the kind
	/// is looked up from the vnum.
	/// </summary>
	public void AddRewardItemToInven(PostSystem.PostAttach item)
	{
		RewardItem ri = new RewardItem();
		
		ri.vnum = item.vnum;
		ri.cnt = item.data0;
		ri.itemKind = TYPE_COMMON.FindType(item.vnum);
		ri.totalCnt = item.data0;
		
		AddRewardItemToInven(ri);
	}
	
	/// <summary>
	/// Non-positive experience is ignored. Level-up handling runs only when AddLordExp reports
	/// LevelUp. A call that reaches the level cap returns MaxLevel, so this handling is skipped for
	/// it.
	/// </summary>
	public void SetLordExp(int iExp)
	{
		if (iExp <= 0)
			return;
		
		eExpType type = AddLordExp (iExp);
		
		if (type == eExpType.LevelUp)
		{
			// Table 3 of levelElementDic is indexed by the new lord level to set the base
			// black-stone value.
			m_iBasicBlackStone = m_protoDataMgr.levelElementDic[3].level[m_iLordLevel];
			
			// While tutorial 2 is active, the level-up flag is not raised.
			if (!IsTutorial (2))
			{
				m_bLordLevelUp = true;
			}
			
			// iLordLevelUpStep is written only by AddLordExp when a milestone level is reached,
			// and it is not reset here. It holds the last milestone reached, mapping steps 1 to 11
			// onto levels 10, 15, 20 and then every ten levels up to 100.
			if (iLordLevelUpStep > 0)
			{
				if (iLordLevelUpStep == 1)
				{
					s_Instance.SetFirstTimeExperience("N_Level10");
					s_Instance.SetRetention("LvUP10");
				}
				else if (iLordLevelUpStep == 2)
				{
					s_Instance.SetFirstTimeExperience("N_Level15");
				}
				else if (iLordLevelUpStep == 3)
				{
					s_Instance.SetFirstTimeExperience("N_Level20");
					s_Instance.SetRetention("LvUP20");
				}
				else if (iLordLevelUpStep == 4)
				{
					s_Instance.SetFirstTimeExperience("N_Level30");
					s_Instance.SetRetention("LvUP30");
				}
				else if (iLordLevelUpStep == 5)
				{
					s_Instance.SetFirstTimeExperience("N_Level40");
					s_Instance.SetRetention("LvUP40");
				}
				else if (iLordLevelUpStep == 6)
				{
					s_Instance.SetFirstTimeExperience("N_Level50");
					s_Instance.SetRetention("LvUP50");
				}
				else if (iLordLevelUpStep == 7)
				{
					s_Instance.SetRetention("LvUP60");
				}
				else if (iLordLevelUpStep == 8)
				{
					s_Instance.SetRetention("LvUP70");
				}
				else if (iLordLevelUpStep == 9)
				{
					s_Instance.SetRetention("LvUP80");
				}
				else if (iLordLevelUpStep == 10)
				{
					s_Instance.SetRetention("LvUP90");
				}
				else if (iLordLevelUpStep == 11)
				{
					s_Instance.SetRetention("LvUP100");
				}
			}
		}
	}

	/// <summary>
	/// Gives the same experience to every hero in the m_heroVnum slots. A vnum of 0 marks an empty
	/// slot and is skipped. Non-positive amounts do nothing.
	/// </summary>
	public void SetHeroExp(int iExp) 
	{
		if (iExp <= 0)
			return;

		for (int i = 0; i < s_Instance.m_heroVnum.Length; i++)
		{				
			if (s_Instance.m_heroVnum[i] == 0)
				continue;
						
			int vnum = s_Instance.m_heroVnum[i]; 
			baseObjDic[vnum].AddHeroExp(iExp);
		}
	}

	//경험치 추가 함수(리턴값으로 lvup 필요여부 알림)
	public eExpType AddLordExp(int iExp)
	{
		// Adds experience and climbs as many levels as it covers. Each level's table value is
		// subtracted on the way up, so the leftover carries over. Returns None, LevelUp or
		// MaxLevel.
		eExpType rValue = eExpType.None;
		int iLordNextExp = 0;

		m_iLordExp += iExp;
		
		// Table 0 holds the experience needed for each level, indexed by level. A fresh list is
		// copied from it on every call.
		List<int> levelValues = new List<int>(s_Instance.m_protoDataMgr.levelElementDic[0].level);

		while(true)
		{
			// 레벨 풀
			if (m_iLordLevel == Const.c_iMaxLordLevel)
			{
				m_iLordExp = 0;
				return eExpType.MaxLevel;
			}
			
			// The threshold is the entry for the next level. For example, at level 9 with 50
			// experience, adding 80 gives 130. If entry 10 is 100, the lord reaches level 10 with
			// 30 left, and the loop stops unless entry 11 is 30 or less.
			iLordNextExp = levelValues[m_iLordLevel + 1];
			
			if(m_iLordExp >= iLordNextExp)
			{
				m_iLordLevel = m_iLordLevel + 1;
				
				// Milestone levels record a step for SetLordExp. Levels 20 to 80 in steps of ten
				// also raise m_LordLevelUpPack. Levels 10, 15, 90 and 100 do not.
				if (m_iLordLevel == 10)
				{
					iLordLevelUpStep = 1;
				}
				else if (m_iLordLevel == 15)
				{
					iLordLevelUpStep = 2;
				}
				else if (m_iLordLevel == 20)
				{					
					iLordLevelUpStep = 3;
					m_LordLevelUpPack = true;
				}
				else if (m_iLordLevel == 30)
				{
					iLordLevelUpStep = 4;
					m_LordLevelUpPack = true;
				}
				else if (m_iLordLevel == 40)
				{
					iLordLevelUpStep = 5;
					m_LordLevelUpPack = true;
				}
				else if (m_iLordLevel == 50)
				{
					iLordLevelUpStep = 6;
					m_LordLevelUpPack = true;
				}
				else if (m_iLordLevel == 60)
				{
					iLordLevelUpStep = 7;
					m_LordLevelUpPack = true;
				}
				else if (m_iLordLevel == 70)
				{
					iLordLevelUpStep = 8;
					m_LordLevelUpPack = true;
				}
				else if (m_iLordLevel == 80)
				{
					iLordLevelUpStep = 9;
					m_LordLevelUpPack = true;
				}
				else if (m_iLordLevel == 90)
				{	
					iLordLevelUpStep = 10;
				}
				else if (m_iLordLevel == 100)
				{
					iLordLevelUpStep = 11;
				}
				
				m_iLordExp -= iLordNextExp;
				rValue = eExpType.LevelUp;
			}
			else
			{
				break;
			}
		}
		
		return rValue;
	}

	//금화 추가 함수
	public bool AddGold(int iGold)
	{
		// The amount is signed, so callers spend by passing a negative value. If the result would
		// go below zero, nothing changes and false is returned: with 100 gold, AddGold(-150)
		// returns false and gold stays 100.
		int value = m_iGold + iGold;	
		
		//골드 수량 부족
		if(value < 0)
		{
			return false;
		}

		m_iGold = value;		

		return true;
	}

	//보석 추가 함수
	public bool AddGem(int iGem)
	{
		// Works like AddGold, but on m_iGem.
		int value = m_iGem + iGem;	
		
		//보석 수량 부족
		if(value < 0)
		{
			return false;
		}

		m_iGem = value;		

		return true;
	}
	
	public bool AddShoes(int iShoes)
	{
		// Shoes are stored in m_iBlackStone, and a negative result is refused in the same way as
		// gold.
		int value = m_iBlackStone + iShoes;
		
		if(value < 0)
		{
			return false;
		}

		
		m_iBlackStone = value;		
		
		return true;
	}
	
	public bool AddSkillGem(int iSkillGem)
	{
		// Skill gems are stored in m_iSkillPoint, and a negative result is refused in the same way
		// as gold.
		int value = m_iSkillPoint + iSkillGem;
		
		//보석 수량 부족
		if(value < 0)
		{
			return false;
		}

		m_iSkillPoint = value;		
		
		return true;
	}
	
	/// <summary>
	/// Coin1 to Coin5 map to coinExchangeDic keys 1 to 5 in order. Each branch refuses a result
	/// below zero in the same way as gold.
	/// </summary>
	public bool AddCoin(eItemKind coinType, int iCoin)
	{
		if (coinType == eItemKind.Coin1)
		{
			int value = coinExchangeDic[1].ExchangeCoin + iCoin;
			
			//코인 부족
			if(value < 0)
			{
				return false;
			}
			
			coinExchangeDic[1].ExchangeCoin = value;
		}
		else if (coinType == eItemKind.Coin2)
		{
			int value = coinExchangeDic[2].ExchangeCoin + iCoin;
			
			//코인 부족
			if(value < 0)
			{
				return false;
			}
			
			coinExchangeDic[2].ExchangeCoin = value;
		}
		else if (coinType == eItemKind.Coin3)
		{
			int value = coinExchangeDic[3].ExchangeCoin + iCoin;
			
			//코인 부족
			if(value < 0)
			{
				return false;
			}
			
			coinExchangeDic[3].ExchangeCoin = value;
		}
		else if (coinType == eItemKind.Coin4)
		{
			int value = coinExchangeDic[4].ExchangeCoin + iCoin;
			
			//코인 부족
			if(value < 0)
			{
				return false;
			}
			
			coinExchangeDic[4].ExchangeCoin = value;
		}
		else if (coinType == eItemKind.Coin5)
		{
			int value = coinExchangeDic[5].ExchangeCoin + iCoin;
			
			//코인 부족
			if(value < 0)
			{
				return false;
			}
			
			coinExchangeDic[5].ExchangeCoin = value;
		}

		// A kind other than the five coins changes nothing and still returns true.
		return true;
	}

	//인벤토리 영웅 등급순 정렬
	public void setGradeSortBaseObj()
	{
		// Rebuilds baseObjDic by inserting its entries in grade order. The field is replaced with
		// a new BaseElementDic object, so any reference to the old one keeps the old order.
		Dictionary<int, BaseObj> tmpDic = new Dictionary<int, BaseObj>();

		foreach (KeyValuePair<int,BaseObj> pair in baseObjDic)
		{
			tmpDic.Add(pair.Key, pair.Value);
		}

		tmpDic = SortBaseObjDictionary(tmpDic);
		
		BaseElementDic elementData = new BaseElementDic();		
		
		foreach (KeyValuePair<int, BaseObj> pair in tmpDic) 
		{
			elementData.Add(pair.Key, pair.Value);
		}
		
		//dic 초기화 
		baseObjDic = elementData;
	}

	private Dictionary<int, BaseObj> SortBaseObjDictionary(Dictionary<int,BaseObj> data)
	{	
		List<KeyValuePair<int, BaseObj>> tmpData = new List<KeyValuePair<int, BaseObj>>(data);
		// The comparator returns the first argument's grade compared with the second's, which
		// sorts by ascending m_iGrade despite the parameter names. List.Sort is not stable, so
		// heroes with equal grades may come out in any order.
		tmpData.Sort(delegate(KeyValuePair<int,BaseObj> second, KeyValuePair<int,BaseObj> first)
		{
			return second.Value.m_iGrade.CompareTo(first.Value.m_iGrade);
		});

		// The sorted pairs are added in that order, and this ordering is what the caller copies
		// into the new BaseElementDic.
		Dictionary<int, BaseObj> sortedData = new Dictionary<int, BaseObj>();

		foreach (KeyValuePair<int, BaseObj> pair in tmpData)
		{
			sortedData.Add(pair.Key, pair.Value);
		}

		return sortedData;
	}

	//영웅 아이콘 세팅
	public Sprite getHeroIcon(int IconNum)
	{
		// Every getter below follows the same cache pattern. The first request for a key loads the
		// sprite from a path built from that key and stores it, and later requests return the
		// stored sprite without loading again.
		if(!m_HeroIconDic.ContainsKey(IconNum))
		{
			m_HeroIconDic.Add(IconNum, BundleResources.Load<Sprite>("Texture/HeroIcon/" + IconNum));
		}
		
		return m_HeroIconDic[IconNum];
	}

	//SoulStone 세팅
	public Sprite getSoulStoneIcon(int IconNum)
	{
		if(!m_SoulStoneIconDic.ContainsKey(IconNum))
		{
			m_SoulStoneIconDic.Add(IconNum, BundleResources.Load<Sprite>("Texture/SoulStoneIcon/" + IconNum));
		}
		
		return m_SoulStoneIconDic[IconNum];
	}

	//SoulStoneFrame 세팅
	public Sprite getSoulStoneFrame(int Grade)
	{
		if(!m_SoulStoneFrameDic.ContainsKey(Grade))
		{
			// The grade is appended after a fixed 0, so grade 3 loads SoulStoneFrame_03, while
			// grade 12 would load SoulStoneFrame_012.
			m_SoulStoneFrameDic.Add(Grade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/SoulStoneFrame_0" + Grade));
		}
		
		return m_SoulStoneFrameDic[Grade];
	}
	
	//영웅 공격 위치 Icon
	public Sprite getBattlePositionIcon(eBattlePosition bp)
	{
		if(!m_BattlePositionDic.ContainsKey(bp))
		{
			// Enum keys go into the path as their member names.
			m_BattlePositionDic.Add(bp, BundleResources.Load<Sprite>("Texture/UI/CommonUI/Position_" + bp));
		}
		
		return m_BattlePositionDic[bp];
	}

	//영웅 공격 위치 Icon
	public Sprite getHexagonBattlePositionIcon(eBattlePosition bp)
	{
		if(!m_HexagonBattlePositionDic.ContainsKey(bp))
		{
			// Rear is the one position whose file name differs from its enum name. It loads the
			// Back sprite.
			if(bp == eBattlePosition.Rear)
			{
				m_HexagonBattlePositionDic.Add(bp, BundleResources.Load<Sprite>("Texture/UI/CommonUI/Hexagon_Position_Back"));
			}
			else
			{
				m_HexagonBattlePositionDic.Add(bp, BundleResources.Load<Sprite>("Texture/UI/CommonUI/Hexagon_Position_" + bp));
			}
		}
		
		return m_HexagonBattlePositionDic[bp];
	}
	
	//영웅 그림
	public Sprite getHeroPic(int IconNum)
	{
		if(!m_HeroPicDic.ContainsKey(IconNum))
		{
			m_HeroPicDic.Add(IconNum, BundleResources.Load<Sprite>("Texture/HeroPic/" + IconNum));
		}
		
		return m_HeroPicDic[IconNum];
	}

	//영웅 종족 Icon
	public Sprite getHeroRaceIcon(eHeroRace hr)
	{
		if(!m_HeroRaceIconDic.ContainsKey(hr))
		{
			m_HeroRaceIconDic.Add(hr, BundleResources.Load<Sprite>("Texture/UI/CommonUI/Group_" + hr));
		}
		
		return m_HeroRaceIconDic[hr];
	}

	public Sprite getHeroHexagonRaceIcon(eHeroRace hr)
	{
		if(!m_HeroHexagonRaceIconDic.ContainsKey(hr))
		{
			m_HeroHexagonRaceIconDic.Add(hr, BundleResources.Load<Sprite>("Texture/UI/CommonUI/Hexagon_Group_" + hr));
		}
		
		return m_HeroHexagonRaceIconDic[hr];
	}
			
	public Sprite getHeroFrameRaceIcon(eHeroRace hr)
	{
		if(!m_HeroFrameRaceIconDic.ContainsKey(hr))
		{
			m_HeroFrameRaceIconDic.Add(hr, BundleResources.Load<Sprite>("Texture/UI/CommonUI/FrameRaceIcon_" + hr));
		}
		
		return m_HeroFrameRaceIconDic[hr];
	}
	
	// 종족 Icon
	public Sprite getHeroRaceSingleIcon(eHeroRace hr)
	{
		if(!m_HeroRaceSingleIconDic.ContainsKey(hr))
		{
			m_HeroRaceSingleIconDic.Add(hr, BundleResources.Load<Sprite>("Texture/UI/CommonUI/GroupIcon_" + hr));
		}
		
		return m_HeroRaceSingleIconDic[hr];
	}
	
	public Sprite getHeroRaceSmallIcon(eHeroRace hr)
	{
		if(!m_HeroRaceSmallIconDic.ContainsKey(hr))
		{
			m_HeroRaceSmallIconDic.Add(hr, BundleResources.Load<Sprite>("Texture/UI/CommonUI/Hexagon_GroupS_" + hr));
		}
		
		return m_HeroRaceSmallIconDic[hr];
	}
	
	// 영혼의 탑용
	public Sprite getHeroRaceBG(eHeroRace hr)
	{
		if(!m_HeroRaceSoulTowerBGDic.ContainsKey(hr))
		{
			// The race name comes first in this path, followed by _Bg.
			m_HeroRaceSoulTowerBGDic.Add(hr, BundleResources.Load<Sprite>("Texture/UI/SoulTowerUI/" + hr + "_Bg"));
		}
		
		return m_HeroRaceSoulTowerBGDic[hr];
	}
	
	//영웅 클래스 Icon
	public Sprite getHeroClassIcon(eHeroClass bt)
	{
		if(!m_HeroClassIconDic.ContainsKey(bt))
		{
			m_HeroClassIconDic.Add(bt, BundleResources.Load<Sprite>("Texture/UI/CommonUI/AllyPic_TypeIcon_" + bt));
		}
		
		return m_HeroClassIconDic[bt];
	}

	public Sprite getHeroPlaceClassIcon(eHeroClass bt)
	{
		if(!m_HeroPlaceClassIconDic.ContainsKey(bt))
		{
			m_HeroPlaceClassIconDic.Add(bt, BundleResources.Load<Sprite>("Texture/UI/CommonUI/Class_" + bt));
		}
		
		return m_HeroPlaceClassIconDic[bt];
	}

	public Sprite getHeroPlaceHexagonClassIcon(eHeroClass bt)
	{
		if(!m_HeroPlaceHexagonClassIconDic.ContainsKey(bt))
		{
			m_HeroPlaceHexagonClassIconDic.Add(bt, BundleResources.Load<Sprite>("Texture/UI/CommonUI/Hexagon_Class_" + bt));
		}
		
		return m_HeroPlaceHexagonClassIconDic[bt];
	}
	

	//영웅 공격 타입별 아이콘
	public Sprite getHeroBattleTypeIcon(eBattleType bp)
	{
		if(!m_HeroBattleTypeIconDic.ContainsKey(bp))
		{
			m_HeroBattleTypeIconDic.Add(bp, BundleResources.Load<Sprite>("Texture/UI/CommonUI/Range_" + bp));
		}
		
		return m_HeroBattleTypeIconDic[bp];
	}
		
	//영웅 공격 타입별 아이콘
	public Sprite getHeroHexagonBattleTypeIcon(eBattleType bp)
	{
		if(!m_HeroHexagonBattleTypeIconDic.ContainsKey(bp))
		{
			m_HeroHexagonBattleTypeIconDic.Add(bp, BundleResources.Load<Sprite>("Texture/UI/CommonUI/Hexagon_Range_" + bp));
		}
		
		return m_HeroHexagonBattleTypeIconDic[bp];
	}

	//영웅 필터
	public Sprite getHeroClassFilterIcon(eHeroClass bt)
	{
		if(!m_HeroClassFilterIconDic.ContainsKey(bt))
		{
			m_HeroClassFilterIconDic.Add(bt, BundleResources.Load<Sprite>("Texture/UI/CommonUI/Type_" + bt));
		}
		
		return m_HeroClassFilterIconDic[bt];
	}
	
	// 영웅 승급 Stamp
	public Sprite getHeroUpgradeFrameBG(int Upgrade)
	{
		if(!m_HeroStampFrameBGDic.ContainsKey(Upgrade))
		{
			// Upgrade 0 uses the same sprite as upgrade 1, but it is cached under its own key.
			if(Upgrade == 0)
			{
				m_HeroStampFrameBGDic.Add(Upgrade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/HeroFrame_01"));
			}
			else
			{
				m_HeroStampFrameBGDic.Add(Upgrade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/HeroFrame_0" + Upgrade));
			}
		}
		
		return m_HeroStampFrameBGDic[Upgrade];
	}

	// 영웅 Grade Stamp
	public Sprite getHeroGradeIcon(int grade)
	{
		if(!m_HeroGradeIconDic.ContainsKey(grade))
		{
			// Grade 0 shows the seed icon instead of a numbered grade frame.
			if(grade == 0)
			{
				m_HeroGradeIconDic.Add(grade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/HeroSeed_Icon"));
			}
			else
			{
				m_HeroGradeIconDic.Add(grade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/FrameHeroGrade_" + grade));
			}
		}
		
		return m_HeroGradeIconDic[grade];
	}
	
	// 영웅 Grade Star 1
	public Sprite getHeroGradeOneStarIcon(int grade)
	{
		if(!m_HeroGradeOneStarIconDic.ContainsKey(grade))
		{
			// Every non-zero grade loads the same single-star sprite, and each grade still gets
			// its own cache entry.
			if(grade == 0)
			{
				m_HeroGradeOneStarIconDic.Add(grade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/HeroSeed_Icon"));
			}
			else
			{
				m_HeroGradeOneStarIconDic.Add(grade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/FrameHeroGrade_0"));
			}
		}
		
		return m_HeroGradeOneStarIconDic[grade];
	}

	// 몬스터 Grade Stamp
	public Sprite getMonsterGradeIcon(int grade)
	{
		if(!m_MonsterGradeDic.ContainsKey(grade))
		{
			m_MonsterGradeDic.Add(grade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/FrameMonsterGrade_" + grade));
		}
		
		return m_MonsterGradeDic[grade];
	}

	public Sprite getHeroUpgradeNameBG(int Upgrade)
	{
		if(!m_HeroUpgradeNameBGDic.ContainsKey(Upgrade))
		{
			m_HeroUpgradeNameBGDic.Add(Upgrade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/HeroName_Bg_" + Upgrade));
		}
		
		return m_HeroUpgradeNameBGDic[Upgrade];
	}
	
	// 영웅 하단 승급 Stamp
	public Sprite getBottomUpgradeFrameBG(int Upgrade)
	{
		if(!m_BottomStampFrameBGDic.ContainsKey(Upgrade))
		{
			m_BottomStampFrameBGDic.Add(Upgrade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/AllyGrade_" + Upgrade));
		}
		
		return m_BottomStampFrameBGDic[Upgrade];
	}
	
	// 스킬 등급 Frame BG
	public Sprite getSkillGradeFrameBG(int grade)
	{
		if(!m_SkillGradeFrameBGDic.ContainsKey(grade))
		{
			m_SkillGradeFrameBGDic.Add(grade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/SkillFrame_0" + grade));
		}
		
		return m_SkillGradeFrameBGDic[grade];
	}
	
	// 장비 Icon
	public Sprite getEquipIcon(int EquipIcon)
	{
		if(!m_EquipItemIconDic.ContainsKey(EquipIcon))
		{
			// Zero or negative IDs show the empty item slot sprite.
			if(EquipIcon > 0)
			{
				m_EquipItemIconDic.Add(EquipIcon, BundleResources.Load<Sprite>("Texture/EquipIcon/" + EquipIcon));
			}
			else
			{
				m_EquipItemIconDic.Add(EquipIcon, BundleResources.Load<Sprite>("Texture/UI/CommonUI/ItemSlot"));
			}
		}
		
		return m_EquipItemIconDic[EquipIcon];
	}
	
	// 아이템 Icon
	public Sprite getItemIcon(int ItemIcon)
	{
		if(!m_ItemIconDic.ContainsKey(ItemIcon))
		{
			// As with equipment, zero or negative IDs fall back to the empty item slot sprite.
			if(ItemIcon > 0)
			{
				m_ItemIconDic.Add(ItemIcon, BundleResources.Load<Sprite>("Texture/ItemIcon/" + ItemIcon));
			}
			else
			{	
				m_ItemIconDic.Add(ItemIcon, BundleResources.Load<Sprite>("Texture/UI/CommonUI/ItemSlot"));
			}
		}
		
		return m_ItemIconDic[ItemIcon];
	}
	
	// 스킬 Icon
	public Sprite getSkillIcon(string SkillIcon)
	{
		if(!m_SkillIconDic.ContainsKey(SkillIcon))
		{
			m_SkillIconDic.Add(SkillIcon, BundleResources.Load<Sprite>("Texture/SkillIcon/" + SkillIcon));
		}
		
		return m_SkillIconDic[SkillIcon];
	}
	
	// 공통 Buff Icon
	public Sprite getCommonBuffIcon(string commonBuffName)
	{
		// getCommonBuffIcon and getSkillBuffIcon share m_BuffIconDic and key it by the bare name
		// without the folder. A name first loaded through one of them is returned from the cache
		// by the other.
		if(!m_BuffIconDic.ContainsKey(commonBuffName))
		{
			m_BuffIconDic.Add(commonBuffName, BundleResources.Load<Sprite>("Texture/BuffIcon/Common/" + commonBuffName));
		}
		
		return m_BuffIconDic[commonBuffName];
	}
	
	// 영웅스킬 Buff Icon
	public Sprite getSkillBuffIcon(string buffIconNum)
	{
		if(!m_BuffIconDic.ContainsKey(buffIconNum))
		{
			m_BuffIconDic.Add(buffIconNum, BundleResources.Load<Sprite>("Texture/BuffIcon/Skill/" + buffIconNum));
		}

		return m_BuffIconDic[buffIconNum];
	}

	// 임무 Icon
	public Sprite getMissionIcon(int IconID)
	{
		if(!m_MissionIconDic.ContainsKey(IconID))
		{
			m_MissionIconDic.Add(IconID, BundleResources.Load<Sprite>("Texture/MissionIcon/" + IconID));
		}

		return m_MissionIconDic[IconID];
	}

	// 던전 Icon
	public Sprite getDungeonIcon(int IconID)
	{
		if(!m_DungeonIconDic.ContainsKey(IconID))
		{
			m_DungeonIconDic.Add(IconID, BundleResources.Load<Sprite>("Texture/DungeonIcon/" + IconID));
		}

		return m_DungeonIconDic[IconID];
	}
	
	// Mail Icon
	public Sprite getMailIcon(int IconID)
	{
		if(!m_MailIconDic.ContainsKey(IconID))
		{
			m_MailIconDic.Add(IconID, BundleResources.Load<Sprite>("Texture/MailIcon/" + IconID));
		}
		
		return m_MailIconDic[IconID];
	}
	
	// 영웅 선택 배경
	public Sprite getHeroBG(int HeroIcon)
	{
		if(!m_HeroBGDic.ContainsKey(HeroIcon))
		{
			m_HeroBGDic.Add(HeroIcon, BundleResources.Load<Sprite>("Texture/HeroBackBg/" + HeroIcon));
		}

		return m_HeroBGDic[HeroIcon];
	}
	
	// 몬스터 등급 틀 BG
	public Sprite getMonsterFrameBG(int Grade)
	{
		if(!m_MonsterFrameDic.ContainsKey(Grade))
		{
			// As with soul stone frames, the grade follows a fixed 0, so grade 2 loads
			// MonsterFrame_02.
			m_MonsterFrameDic.Add(Grade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/MonsterFrame_0" + Grade));
		}
		
		return m_MonsterFrameDic[Grade];
	}
}

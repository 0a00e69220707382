/// <summary>
/// Holds what a battle needs about one stage: map and stage indices, text ids, music, stone cost,
/// rewards, item drop lists and per-round enemy setups. Four SetStageInfo overloads fill it from
/// one of four sources: a prototype stage table chosen by map index, an arena opponent, a golden
/// island entry, or a hero story opponent plus its table. Each overload first clears roundInfo,
/// itemID and itemChance, then overwrites the scalar fields and appends rounds, which battle code
/// reads back through GetNowRoundData.
/// </summary>
[System.Serializable]
public class StageInfo
{
	/// <summary>
	/// Creates the item lists so the Clear calls at the top of each SetStageInfo overload work on a
	/// fresh object; roundInfo comes from its field initializer instead.
	/// </summary>
	public StageInfo()
	{
		itemID = new System.Collections.Generic.List<int>();
		itemChance = new System.Collections.Generic.List<float>();
		itemCnt = new System.Collections.Generic.List<int>();
	}

	/// <summary>
	/// Map index ranges pick the table: 0 tutorial, 1001 to 1999 adventure, 2001 to 2999 dungeon,
	/// 4001 to 4999 hero story, 6001 to 6999 abyss. Bounds are exclusive, so an index such as 1000
	/// or 3500 leaves stageElement null and reading StageNum below throws NullReferenceException.
	/// </summary>
	public void SetStageInfo(int iMapIdx, int iStageIdx)
	{
		this.iMapIdx = iMapIdx;
		this.iStageIdx = iStageIdx;

		roundInfo.Clear();
		itemID.Clear();
		itemChance.Clear();

		StageElement stageElement = null;

		if (iMapIdx == 0 )
		{
			stageElement = EpicTales.s_Instance.m_protoDataMgr.tutorialElementDic[iMapIdx].GetStageElement(iStageIdx);
		}
		else if( 1000 < iMapIdx && iMapIdx < 2000 )
		{
			stageElement = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[iMapIdx].GetStageElement(iStageIdx);
		}
		else if( 2000 < iMapIdx && iMapIdx < 3000 )
		{
			stageElement = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[iMapIdx].GetStageElement(iStageIdx);
		}
		else if( 4000 < iMapIdx && iMapIdx < 5000 )
		{
			stageElement = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[iMapIdx].GetStageElement(iStageIdx);
		}
		else if( 6000 < iMapIdx && iMapIdx < 7000 )
		{
			stageElement = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[iMapIdx].GetStageElement(iStageIdx);
		}

		iStageNum		= stageElement.StageNum;
		stageType		= stageElement.StageType;
		iBattleType		= stageElement.BattleType;
		stageName		= stageElement.StageName;
		stageNameID		= stageElement.StageNameID;
		stageDescID		= stageElement.StageDescID;
		iBgmIdx			= stageElement.BgmIdx;
		iReqStone 		= stageElement.Reward.ReqStone;
		iRewardLordExp	= stageElement.Reward.RewardLordExp;
		iRewardHeroExp	= stageElement.Reward.RewardHeroExp;
		iRewardGold		= stageElement.Reward.RewardGold;

		// Copies the reward lists into new lists, so later edits to itemID, itemChance or itemCnt
		// leave the prototype reward data untouched.
		itemID			= new System.Collections.Generic.List<int>(stageElement.Reward.ItemIDList);
		itemChance		= new System.Collections.Generic.List<float>(stageElement.Reward.ItemChanceList);
		itemCnt			= new System.Collections.Generic.List<int>(stageElement.Reward.ItemCntList);

		// One RoundInfo per round element, in table order, so roundInfo[i] matches round element
		// i.
		for(int i = 0; i < stageElement.roundElement.Count; i++)
		{
			RoundElement rd = stageElement.roundElement[i];
			RoundInfo round = new RoundInfo();
			round.enemyID		= rd.EnemyIDList;
			round.enemyGrade	= rd.EnemyGradeList;
			round.enemyLevel	= rd.EnemyLevelList;
			round.enemyBig		= rd.EnemyBigList;
			round.enemyHp		= rd.EnemyHpList;
			round.dead			= rd.DeadList;
			round.iRoundNum		= rd.RoundNum;
			round.iBgNum		= rd.BgNum;
			round.sBgName		= rd.BgName;
			round.sFrontName	= rd.FrontName;
			round.fRoundTime	= rd.RoundTime;
			round.iBossSlot		= rd.BossSlot;
			roundInfo.Add(round);
		}
	}

	/// <summary>
	/// Builds an arena battle from the opponent record alone: indices, cost and rewards are zero,
	/// the type is Arena, the name is the opponent's player name, and exactly one round is added.
	/// </summary>
	public void SetStageInfo( ArenaSystem.Arena partnerInfo )
	{
		iMapIdx		= 0;
		iStageIdx	= 0;

		roundInfo.Clear();
		itemID.Clear();
		itemChance.Clear();

		arenaPartnerID		= partnerInfo.Id;
		iStageNum			= 0;
		stageType			= eStageType.Arena;
		iBattleType			= 0;
		stageName			= partnerInfo.PlayerName;
		stageNameID			= 0;
		stageDescID			= 0;
		iBgmIdx				= 0;
		iReqStone 			= 0;
		iRewardLordExp		= 0;
		iRewardHeroExp		= 0;
		iRewardGold			= 0;

		// 라운드 정보.
		RoundInfo round = new RoundInfo();
		System.Collections.Generic.List<int> enemyIDList = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> enemyGradeList = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> enemyUpGradeList = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> enemyLevelList = new System.Collections.Generic.List<int>();

		// 라운드 정보 -> 여기서 순서가 지켜져야 한다.
		for ( int i = 0; i < 9; ++i )
		{
			// Slot i (0 to 8) takes the first hero whose LocNo is i, so each list ends with nine
			// entries and list position equals slot. Example: heroes at LocNo 2 and 5 give
			// enemyIDList [0, 0, id2, 0, 0, id5, 0, 0, 0]. A later hero with a repeated LocNo is
			// skipped by the break, and a LocNo outside 0 to 8 is never used.
			bool isFind = false;

			// 전체 서버 영웅 리스트 에서 찾기.
			for ( int j = 0; j < partnerInfo.heroList.Count; ++j )
			{
				ArenaSystem.ArenaHero hero = partnerInfo.heroList[j];
				if ( hero.LocNo == i )
				{
					enemyIDList.Add( (int)hero.HeroId );
					enemyGradeList.Add( (int)hero.HeroGrade );
					enemyUpGradeList.Add( (int)hero.HeroUpGrade );
					enemyLevelList.Add( (int)hero.HeroLevel );
					isFind = true;
					break;
				}
			}
			
			if ( !isFind )
			{
				enemyIDList.Add(0);
				enemyGradeList.Add(0);
				enemyUpGradeList.Add(0);
				enemyLevelList.Add(0);
			}
		}

		round.enemyID		= enemyIDList;
		round.enemyGrade	= enemyGradeList;
		round.enemyLevel	= enemyLevelList;
		round.iRoundNum		= 0;
		round.iBgNum		= 0;
		// Arena rounds use this fixed background, no foreground and a round time of 180.
		round.sBgName		= "Battlemap/arena";
		round.sFrontName	= string.Empty;
		round.fRoundTime	= 180f;
		round.iBossSlot		= 0;
		roundInfo.Add(round);
	}

	/// <summary>
	/// Builds a golden island stage from the element's embedded stage data, taking only its first
	/// round; the map index comes from MapNum, the type is forced to GoldenIslands, and cost and
	/// rewards are zero.
	/// </summary>
	public void SetStageInfo(GoldenIslandElement ge)
	{
		iMapIdx		= ge.MapNum;
		iStageIdx	= 0;

		roundInfo.Clear();
		itemID.Clear();
		itemChance.Clear();

		iStageNum			= ge.stageElement.StageNum;
		stageType			= eStageType.GoldenIslands;
		iBattleType			= ge.stageElement.BattleType;
		stageName			= ge.stageElement.StageName;
		stageNameID			= ge.stageElement.StageNameID;
		stageDescID			= ge.stageElement.StageDescID;
		iBgmIdx				= ge.stageElement.BgmIdx;
		iReqStone 			= 0;
		iRewardLordExp		= 0;
		iRewardHeroExp		= 0;
		iRewardGold			= 0;

		RoundInfo round = new RoundInfo();
		round.enemyID = ge.stageElement.roundElement[0].EnemyIDList;
		round.enemyGrade = ge.stageElement.roundElement[0].EnemyGradeList;
		round.enemyLevel = ge.stageElement.roundElement[0].EnemyLevelList;
		round.iRoundNum = ge.stageElement.roundElement[0].RoundNum;
		round.iBgNum = ge.stageElement.roundElement[0].BgNum;
		round.sBgName = ge.stageElement.roundElement[0].BgName;
		round.sFrontName = string.Empty;
		round.fRoundTime = ge.stageElement.roundElement[0].RoundTime;
		round.iBossSlot = 0;
		// Appends just the first DeadList value to the round's dead list instead of assigning the
		// whole list; the first round element needs at least one DeadList entry.
		round.dead.Add(ge.stageElement.roundElement[0].DeadList[0]);

		roundInfo.Add(round);
	}

	/// <summary>
	/// The table entry supplies type, text ids, music, cost and rewards, while the opponent
	/// supplies the enemy lineup, the shown name and arenaPartnerID.
	/// </summary>
	public void SetStageInfo( ArenaSystem.ArenaStoryDTO partnerInfo, int iMapIdx, int iStageIdx )
	{
		this.iMapIdx		= iMapIdx;
		this.iStageIdx		= iStageIdx;

		roundInfo.Clear();
		itemID.Clear();
		itemChance.Clear();

		StageElement stageElement = null;

		// Only 4001 to 4999 selects a table; any other map index leaves stageElement null and the
		// StageNum read below throws.
		if( 4000 < iMapIdx && iMapIdx < 5000 )
		{
			stageElement = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[iMapIdx].GetStageElement(iStageIdx);
		}

		arenaPartnerID		= partnerInfo.Id;
		iStageNum			= stageElement.StageNum;
		stageType			= stageElement.StageType;
		iBattleType			= stageElement.BattleType;
		stageName			= partnerInfo.PlayerName;
		stageNameID			= stageElement.StageNameID;
		stageDescID			= stageElement.StageDescID;
		iBgmIdx				= stageElement.BgmIdx;
		iReqStone 			= stageElement.Reward.ReqStone;
		iRewardLordExp		= stageElement.Reward.RewardLordExp;
		iRewardHeroExp		= stageElement.Reward.RewardHeroExp;
		iRewardGold			= stageElement.Reward.RewardGold;

		// 라운드 정보.
		RoundInfo round = new RoundInfo();
		System.Collections.Generic.List<int> enemyIDList = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> enemyGradeList = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> enemyUpGradeList = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> enemyLevelList = new System.Collections.Generic.List<int>();

		// 라운드 정보 -> 여기서 순서가 지켜져야 한다.
		for ( int i = 0; i < 9; ++i )
		{
			bool isFind = false;

			// 전체 서버 영웅 리스트 에서 찾기.
			for ( int j = 0; j < partnerInfo.heroList.Count; ++j )
			{
				ArenaSystem.ArenaStoryHeroDTO hero = partnerInfo.heroList[j];
				if ( hero.LocNo == i )
				{
					enemyIDList.Add( (int)hero.HeroId );
					enemyGradeList.Add( (int)hero.HeroGrade );
					enemyUpGradeList.Add( (int)hero.HeroUpGrade );
					enemyLevelList.Add( (int)hero.HeroLevel );
					isFind = true;
					break;
				}
			}
			
			if ( !isFind )
			{
				enemyIDList.Add(0);
				enemyGradeList.Add(0);
				enemyUpGradeList.Add(0);
				enemyLevelList.Add(0);
			}
		}

		round.enemyID		= enemyIDList;
		round.enemyGrade	= enemyGradeList;
		round.enemyLevel	= enemyLevelList;
		// Round settings come from the table's first round only; later table rounds are not added,
		// so this stage always has a single round.
		round.iRoundNum		= stageElement.roundElement[0].RoundNum;
		round.iBgNum		= stageElement.roundElement[0].BgNum;
		round.sBgName		= stageElement.roundElement[0].BgName;
		round.sFrontName	= stageElement.roundElement[0].FrontName;
		round.fRoundTime	= stageElement.roundElement[0].RoundTime;
		round.iBossSlot		= stageElement.roundElement[0].BossSlot;
		roundInfo.Add(round);
	}

	/// <summary>
	/// Same effect as assigning iBoxCnt: stores the count and mirrors it to
	/// EpicTales.s_Instance.m_iRCnt.
	/// </summary>
	public void SetBoxCnt(int boxCnt)
	{
		iBoxCnt	= boxCnt;
		EpicTales.s_Instance.m_iRCnt	= boxCnt;
	}

	/// <summary>
	/// Zero-based; an index at or past roundInfo.Count throws ArgumentOutOfRangeException, and
	/// after the arena, hero story or golden island overloads only 0 is valid.
	/// </summary>
	public RoundInfo GetNowRoundData( int round )
	{
		return roundInfo[round];
	}

	public int					iStageNum;
	public eStageType			stageType;
	public int					iBattleType;
	public string				stageName = string.Empty;
	public int					stageNameID;
	public int					stageDescID;
	public int					iBgmIdx;
	public int					iReqStone;
	public int					iRewardLordExp;
	public int					iRewardHeroExp;
	public int					iRewardGold;
	public int					iMapIdx;
	public int					iStageIdx;
	public System.Collections.Generic.List<RoundInfo>	roundInfo = new System.Collections.Generic.List<RoundInfo>();		// 라운드 정보들.
	/// <summary>
	/// Set only by the two arena overloads; the other overloads leave its previous value in place.
	/// </summary>
	public long					arenaPartnerID;
	public System.Collections.Generic.List<int>		itemID;				// 아이템 ID 리스트
	public System.Collections.Generic.List<float>		itemChance;			// 아이템 획득 확률 리스트
	public System.Collections.Generic.List<int>		itemCnt;			// 아이템 획득 갯수 리스트
	/// <summary>
	/// Every write through this property also updates EpicTales.s_Instance.m_iRCnt.
	/// </summary>
	public int iBoxCnt
	{
		get { return iBoxCntValue; }
		set { iBoxCntValue = value; EpicTales.s_Instance.m_iRCnt = value; }
	}
	/// <summary>
	/// Writing this public backing field directly skips the m_iRCnt mirror.
	/// </summary>
	public int iBoxCntValue;
}

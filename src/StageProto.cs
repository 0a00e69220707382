/*
 * Serializable stage table records. A StageElement holds its rounds and six reward records; each
 * round lists its enemies, and the reward records hold item ID and count lists or probability
 * tables. The types store data only, and every list and nested record is created at construction
 * except conditionElement, which has no initializer.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RoundElement
{
    public int RoundNum;
    public int BgNum;
    public string BgName = "None";
    public string FrontName = "None";
    public float RoundTime;
    public int BossSlot;

    /// <summary>
    /// Five enemy lists kept apart. Any per-enemy lookup by index across them needs equal lengths,
    /// which nothing here enforces.
    /// </summary>
    public List<int> EnemyIDList = new List<int>();
    public List<int> EnemyGradeList = new List<int>();
    public List<int> EnemyLevelList = new List<int>();
    public List<float> EnemyBigList = new List<float>();
    public List<float> EnemyHpList = new List<float>();

    public List<int> DeadList = new List<int>();
}

[Serializable]
public class AbyssAttrElement
{
    public StatData abyssData = new StatData();

    public int abyssSkillID;
    public float furyTime;

    public int propensity;         // 성향 (천적)
    public List<int> breathEff = new List<int>();   // 생존 블럭 (호흡) 효율;
    public List<int> mastery = new List<int>();        // 숙련급 [ 4개 ]
    public int runeType;           // 룬발동 조건
    public int attackEff;          // 공격 효율
    public int weakness;           // 취약 성향
}

[Serializable]
public class StageElement
{
    public int StageNum;
    public eStageType StageType;
    public int BattleType;
    public int StageNameID;
    public int StageDescID;
    public int RequireLv;
    public string StageName = "None";
    public int BgmIdx;
    public int BattlePower;
    public int RepeatCnt;
    public float cellPosX;
    public float cellPosY;
    public int mainHero;
    public eHeroRace mainRace;

    public int ChallengeCount;
    public int ClearStar;
    public int ClearCount;

    
    public int ChargeCnt;       // 입장권 필요 갯수

    public int StageIcon;
    
    public int GroupNo;
    
    /// <summary>
    /// Has no initializer, unlike every reward member below it, so code reading it cannot count on
    /// a constructed value.
    /// </summary>
    public ConditionElement conditionElement;
    public bool NeedGetReward;

    public List<RoundElement> roundElement = new List<RoundElement>();

    /// <summary>
    /// Typed short, so each value is limited to the range -32768 to 32767.
    /// </summary>
    public List<short> HeroStoryMonsterHpList = new List<short>();
    public List<int> ShowEnemyList = new List<int>();
    public List<int> ShowEnemyGradeList = new List<int>();
    public List<int> ShowEnemyLevelList = new List<int>();

    /// <summary>
    /// All six reward records exist from construction, so a stage with no reward of a kind still
    /// carries an empty record.
    /// </summary>
    public RewardElement Reward = new RewardElement();
    public AdvanceRewardElement advanceReward = new AdvanceRewardElement();
    public ServerRewardElement ServerReward = new ServerRewardElement();
    public AddRewardElement AddReward = new AddRewardElement();
    public HeroStoryRewardElement herostoryReward = new HeroStoryRewardElement();
    public AbyssRewardElement abyssReward = new AbyssRewardElement();
}

[Serializable]
public class AbyssRewardElement
{
    public int StageNum;
    /// <summary>
    /// The First and Repeat pairs each split an item's ID and count across two lists that are
    /// matched only by position.
    /// </summary>
    public List<int> FirstItemIDList = new List<int>();
    public List<int> FirstItemCntList = new List<int>();
    public List<int> RepeatItemIDList = new List<int>();
    public List<int> RepeatItemCntList = new List<int>();
}

[Serializable]
public class HeroStoryRewardGoldElement
{
    public int LordLevel;
    public List<int> GoldList = new List<int>();
}

[Serializable]
public class HeroStoryRoundMonsterElement
{
    public int Num;
    public int StageIcon;
    public int HeroIcon;
    public int StageNameID;
    public int StageDescID;
    public string StageName = "None";
    public List<int> EnemyIDList = new List<int>();
}


[Serializable]
public class HeroStoryRewardElement
{
    public int StageNum;
    public int Stage;
    public int Coin;
    public int AddCoin;
    public int Level;

    public List<SummonDropData> rewardDropDataList = new List<SummonDropData>();
}

[Serializable]
public class RewardElement
{
    public int StageNum;
    public int ReqStone;
    public int RewardLordExp;
    public int RewardHeroExp;
    public int RewardGold;

    public List<int> ItemIDList = new List<int>();
    /// <summary>
    /// Chance values sit in their own float list beside IDs and counts. Matching them up relies on
    /// all three lists having the same order and length.
    /// </summary>
    public List<float> ItemChanceList = new List<float>();
    public List<int> ItemCntList = new List<int>();
}

[Serializable]
public class ServerRewardElement
{
    public int StageNum;
 
    public List<int> ItemIDList = new List<int>();
    public List<float> ItemChanceList = new List<float>();
    public List<int> ItemCntList = new List<int>();
}



[Serializable]
public class AddRewardElement
{
    public int StageNum;

    public List<int> ItemIDList = new List<int>();
    public List<int> ItemCntList = new List<int>();
}

[Serializable]
public class RewardDropData
{
    public List<BoxProbData> boxProbDataList = new List<BoxProbData>();
    /// <summary>
    /// Kept beside boxProbDataList rather than computed from it, so changing the list does not
    /// update it.
    /// </summary>
    public float TotalProb;
}

[Serializable]
public class AdvanceRewardElement
{
    public int StageNum;
    /// <summary>
    /// Two separate drop tables are created up front; repeatRewardData is not derived from
    /// rewardData.
    /// </summary>
    public RewardDropData rewardData = new RewardDropData();
    public RewardDropData repeatRewardData = new RewardDropData();
}

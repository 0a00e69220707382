/*
 * Defines the serializable row types that make up the prototype tables: stage containers,
 * achievement records, drop and production probability rows, soul stone, sound and reward records,
 * and form messages with sender, title and body. Most are plain public-field holders marked
 * System.Serializable so Unity can serialize their public fields. Their lists are created empty,
 * so a row with no data has zero entries instead of a null list. Six containers share one lookup,
 * GetStageElement, a linear scan matching StageNum. ConditionElement alone parses text, turning
 * comma-separated integers into its Race and Class arrays, and GoldenIslandElement derives a
 * league type from its map number.
 */
using UnityEngine;
/// <summary>
/// Keeps its stages in a list searched by GetStageElement, plus a separate integer-keyed attribute
/// table in abyssAttrElement.
/// </summary>
[System.Serializable]
public class AbyssElement
{

    public int AbyssNum;
    public string AbyssName = "None";
    public int AbyssNameID;
    public int AbyssDescID;
    public int AbyssIcon;
    public short ClearStep = 0;
    public System.Collections.Generic.List<bool> OpenDay = new System.Collections.Generic.List<bool>();
    public System.Collections.Generic.List<StageElement> stageElement = new System.Collections.Generic.List<StageElement>();
    public IntAbyssAttrElementDic abyssAttrElement = new IntAbyssAttrElementDic();

    public float enterTime;
    public float remainTime;
    /// <summary>
    /// Walks stageElement in order and returns the first entry whose StageNum equals stageIdx, or
    /// null when none does; stageIdx is a stage number, not a list index. With StageNum values 1,
    /// 2, 3, stageIdx 2 returns the second entry and stageIdx 0 returns null. Cost grows linearly
    /// with the stage count.
    /// </summary>
    public StageElement GetStageElement(int stageIdx)
    {
        StageElement ret = null;
        for (int i = 0; i < stageElement.Count; i++)
        {
            if (stageElement[i].StageNum == stageIdx)
            {
                ret = stageElement[i];
                break;
            }
        }
        return ret;
    }
}

/// <summary>
/// Request row with two item id and count pairs, ReqGem, FinishReward and its own stage list.
/// </summary>
[System.Serializable]
public class RequestElement
{
    public int RequestNum;
    public string RequestName = "None";
    public int LordLevel;
    public int Lorddfdf;

    public int RequestFinish;

    public int ItemId1;
    public int ItemCnt1;
    public int ItemId2;
    public int ItemCnt2;

    public int ReqGem;

    public int FinishReward;
    public bool GemFinish = false;

    public System.Collections.Generic.List<StageElement> stageElement = new System.Collections.Generic.List<StageElement>();

    /// <summary>
    /// Same first-match scan as the other stage containers: duplicate StageNum values resolve to
    /// the earliest entry, and an empty list returns null.
    /// </summary>
    public StageElement GetStageElement(int stageIdx)
    {
        StageElement ret = null;
        for (int i = 0; i < stageElement.Count; i++)
        {
            if (stageElement[i].StageNum == stageIdx)
            {
                ret = stageElement[i];
                break;
            }
        }
        return ret;
    }
}

/// <summary>
/// Holds only an act number and its stages; stage lookups go through GetStageElement.
/// </summary>
[System.Serializable]
public class HeroStoryElement
{
    public int ActNumber;
    public System.Collections.Generic.List<StageElement> stageElement = new System.Collections.Generic.List<StageElement>();


    /// <summary>
    /// Returns null for a stage number not in the list, so callers must check before using the
    /// result.
    /// </summary>
    public StageElement GetStageElement(int stageIdx)
    {
        StageElement ret = null;
        for (int i = 0; i < stageElement.Count; i++)
        {
            if (stageElement[i].StageNum == stageIdx)
            {
                ret = stageElement[i];
                break;
            }
        }
        return ret;
    }

}

/// <summary>
/// Dungeon row pairing display IDs and RepeatCnt with its stage list, the OpenDay flags, and
/// enterCount and maxCount fields.
/// </summary>
[System.Serializable]
public class DungeonElement
{
    public int MapNum;
    public string MapName = "None";
    public int MapNameID;
    public int MapDescID;
    public int MapIcon;
    public int RepeatCnt;
    public System.Collections.Generic.List<bool> OpenDay = new System.Collections.Generic.List<bool>();

    public System.Collections.Generic.List<StageElement> stageElement = new System.Collections.Generic.List<StageElement>();
    public float enterTime;
    public float remainTime;

    public int enterCount;
    public int maxCount;

    /// <summary>
    /// Linear search by StageNum; break stops at the first match, so a later entry with the same
    /// StageNum is never returned.
    /// </summary>
    public StageElement GetStageElement(int stageIdx)
    {
        StageElement ret = null;
        for (int i = 0; i < stageElement.Count; i++)
        {
            if (stageElement[i].StageNum == stageIdx)
            {
                ret = stageElement[i];
                break;
            }
        }
        return ret;
    }
}

/// <summary>
/// Unlike the other stage holders it keeps exactly one StageElement and one RoundElement, both
/// created at construction, alongside two pairs of integer grade and start-level lists.
/// </summary>
[System.Serializable]
public class GoldenIslandElement
{
    public int MapNum;
    public string MapName = "None";
    public int MapNameID;
    public int MapDescID;
    public int MapIcon;
    public int RepeatCnt;
    public StageElement stageElement = new StageElement();
    public RoundElement pointMonsterData = new RoundElement();

    public System.Collections.Generic.List<int> GradeList = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<int> StartLvList = new System.Collections.Generic.List<int>();

    public System.Collections.Generic.List<int> PointMobGradeList = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<int> PointMobStartLvList = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Derived from MapNum alone with a single threshold: any MapNum below 7100 gives 0, and 7100
    /// or above gives 1. For example MapNum 7099 yields 0 and 7100 yields 1; negative map numbers
    /// also yield 0.
    /// </summary>
    public int GetLeagueType
    {
        get
        {
            if (MapNum < 7100)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
    }

}

/// <summary>
/// InitCount is a byte, so it holds only 0 to 255.
/// </summary>
[System.Serializable]
public class AdvanceElement
{
    public int MapNum;
    public string MapName = "None";
    public byte InitCount;

    public System.Collections.Generic.List<StageElement> stageElement = new System.Collections.Generic.List<StageElement>();

    /// <summary>
    /// Returns the first stage whose StageNum matches, or null if the list is empty or has no
    /// match.
    /// </summary>
    public StageElement GetStageElement(int stageIdx)
    {
        StageElement ret = null;
        for (int i = 0; i < stageElement.Count; i++)
        {
            if (stageElement[i].StageNum == stageIdx)
            {
                ret = stageElement[i];
                break;
            }
        }
        return ret;
    }
}

/// <summary>
/// ProtoDataMgr stores both adventure acts and hunting island entries with this type.
/// </summary>
[System.Serializable]
public class AdventureElement
{
    public int ActNumber;
    public string ActName = "None";
    public int ActNameID;
    public int RequireLv;
    public int SoulStoneItemVnum;

    public System.Collections.Generic.List<StageElement> stageElement = new System.Collections.Generic.List<StageElement>();

    /// <summary>
    /// First-match linear search by StageNum; null when no stage matches.
    /// </summary>
    public StageElement GetStageElement(int stageIdx)
    {
        StageElement ret = null;
        for (int i = 0; i < stageElement.Count; i++)
        {
            if (stageElement[i].StageNum == stageIdx)
            {
                ret = stageElement[i];
                break;
            }
        }
        return ret;
    }

}

/// <summary>
/// Race and Class stay null until setRace or setClass receives a non-empty string.
/// </summary>
[System.Serializable]
public class ConditionElement
{
    public int Condition;
    public int DeathCnt;
    public int[] Race;
    public int[] Class;

    public int PartyCnt = 5;


    /// <summary>
    /// Sizes Race from the count of Split pieces, then walks the string character by character,
    /// storing each non-empty run between commas at the next index. With "1,2,3" Split gives three
    /// pieces, so Race becomes {1,2,3}. Empty runs between commas are skipped without advancing
    /// idx, so "1,,2" gives a three-slot array {1,2,0}.
    /// </summary>
    public void setRace(string data)
    {
        // An empty string returns early and leaves any earlier Race array in place; a null string
        // throws NullReferenceException here.
        if (data.Length <= 0)
            return;

        string[] temp = data.Split(',');
        int cnt = temp.Length;
        Race = new int[cnt];
        string str = string.Empty;
        int idx = 0;

        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] == ',')
            {
                // Only non-empty runs are stored, so repeated or leading commas leave unfilled
                // zero slots at the end of the array instead of being parsed.
                if (str != string.Empty)
                {
                    Race[idx] = int.Parse(str);
                    str = string.Empty;
                    idx++;
                }
            }
            else
                str += data[i].ToString();
        }
        // Stores the run after the last comma. If the string ends with a comma this run is empty
        // and int.Parse throws FormatException; any non-numeric run fails the same way.
        Race[idx] = int.Parse(str);
    }

    /// <summary>
    /// Same parsing as setRace, filling Class instead: the array length is the Split piece count
    /// and empty runs leave trailing zeros, so "3,,5" gives {3,5,0}.
    /// </summary>
    public void setClass(string data)
    {
        // Empty input returns with Class unchanged, possibly still null.
        if (data.Length <= 0)
            return;

        string[] temp = data.Split(',');
        int cnt = temp.Length;
        Class = new int[cnt];
        string str = string.Empty;
        int idx = 0;

        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] == ',')
            {
                if (str != string.Empty)
                {
                    Class[idx] = int.Parse(str);
                    str = string.Empty;
                    idx++;
                }
            }
            else
                str += data[i].ToString();
        }
        // Final value after the last comma; a trailing comma makes this int.Parse throw
        // FormatException.
        Class[idx] = int.Parse(str);
    }
}

[System.Serializable]
public class AchievementRewardData
{
    public int RewardType;
    public int RewardValue;
};

/// <summary>
/// Groups reward entries under one Step; an achievement's rewardList can hold several of these,
/// each tagged with its own Step.
/// </summary>
[System.Serializable]
public class AchievementReward
{
    public int Step;
    public System.Collections.Generic.List<AchievementRewardData> rewardDataList = new System.Collections.Generic.List<AchievementRewardData>();
}

/// <summary>
/// Mixes table data such as mission type, name and description IDs, MaxValue and rewards with
/// iValue, iRewardStep and bReward, which have no initializer and start at 0 and false.
/// </summary>
[System.Serializable]
public class AchievementElement
{
    public int Vnum;
    public bool used = false;
    public AchievementType_E MissionType = AchievementType_E.DailyMission;
    public int MissionNameID = 0;
    public int MissionDescID = 0;
    public string MissionName = string.Empty;
    public string MissionDesc = string.Empty;
    public int Index;
    public int MaxValue;
    public int GiveValue;
    public int Step;
    public System.Collections.Generic.List<AchievementReward> rewardList = new System.Collections.Generic.List<AchievementReward>();
    public int LordExp = 0;
    public int IconType = 0;

    public int iValue;
    public int iRewardStep;
    public bool bReward;
};

[System.Serializable]
public class BoxProbData
{
    public int ItemID;
    public int ItemCnt;
    public float ItemProb;
};

/// <summary>
/// TotalProb is a stored field kept beside the per-item ItemProb values in boxProbDataList; nothing
/// here computes it from them or checks that they agree.
/// </summary>
[System.Serializable]
public class SummonDropData
{
    public int DropCnt;
    public float TotalProb;
    public System.Collections.Generic.List<BoxProbData> boxProbDataList = new System.Collections.Generic.List<BoxProbData>();
};

/// <summary>
/// A drop entry is a list of SummonDropData, each with its own DropCnt and item probability list.
/// </summary>
[System.Serializable]
public class SummonDropElement
{
    public System.Collections.Generic.List<SummonDropData> summonDropDataList = new System.Collections.Generic.List<SummonDropData>();
};

[System.Serializable]
public class ExchangeProbData
{
    public int ItemID;
    public int ItemCnt;
    public float ItemProb;
    public int ItemCoin;
};

/// <summary>
/// Same shape as SummonDropData, but each item row also carries an ItemCoin value.
/// </summary>
[System.Serializable]
public class CoinExchangeDropData
{
    public int DropCnt;
    public float TotalProb;
    public System.Collections.Generic.List<ExchangeProbData> coinProbDataList = new System.Collections.Generic.List<ExchangeProbData>();
};

[System.Serializable]
public class CoinExchangeDropElement
{
    public System.Collections.Generic.List<CoinExchangeDropData> coinExchangeDataList = new System.Collections.Generic.List<CoinExchangeDropData>();
};

[System.Serializable]
public class ProductionTownData
{
    public int ItemID;
    public int ItemCnt;
};
[System.Serializable]
public class ProductionTownElement
{
    public System.Collections.Generic.List<ProductionTownData> productionTownDataList = new System.Collections.Generic.List<ProductionTownData>();
}
[System.Serializable]
public class ProductionSpellElement
{
    public System.Collections.Generic.List<int> productionSpellDataList = new System.Collections.Generic.List<int>();
}
[System.Serializable]
public class ProductionProbData
{
    public int ItemID;
    public int ItemCnt;
    public float ItemProb;
    public int Point;
};

/// <summary>
/// Shares ProductionProbData with the port table, so mine and port rows both carry an ItemProb and
/// a Point per item under one stored TotalProb.
/// </summary>
[System.Serializable]
public class ProductionMineElement
{
    public float TotalProb;
    public System.Collections.Generic.List<ProductionProbData> productionProbDataList = new System.Collections.Generic.List<ProductionProbData>();
}

[System.Serializable]
public class ProductionPortElement
{
    public float TotalProb;
    public System.Collections.Generic.List<ProductionProbData> productionProbDataList = new System.Collections.Generic.List<ProductionProbData>();
}
[System.Serializable]
public class PortData
{
    public int Gem;
    public int Gold;
};

/// <summary>
/// Holds only an ordered list of Gem and Gold pairs.
/// </summary>
[System.Serializable]
public class PortElement
{
    public System.Collections.Generic.List<PortData> portDataList = new System.Collections.Generic.List<PortData>();
};

[System.Serializable]
public class SpellAcademyData
{
    public float Time;
    public int Gem;
    public int Gold;
};
[System.Serializable]
public class SpellAcademyElement
{
    public System.Collections.Generic.List<SpellAcademyData> spellAcademyDataList = new System.Collections.Generic.List<SpellAcademyData>();
};


[System.Serializable]
public class FusionElement
{
    public int AttributeGrade;
    public int UpgradeNeedCrystalVnum;
    public int UpgradeNeedCrystal;
    public int UpgradeNeedPoint;
    public int ExtractionPoint;
    public int UpgradeGold;
    public int ExtractionGold;
}

[System.Serializable]
public class FusionExtractionElement
{
    public System.Collections.Generic.List<int> SoulStoneGradeDataList = new System.Collections.Generic.List<int>();
}

/// <summary>
/// Training rows are held in ProtoDataMgr's trainingDataList in list order with no key.
/// </summary>
[System.Serializable]
public class ProductionTrainingData
{
    public float Time;
    public int Gem;
    public int Level;
}

[System.Serializable]
public class FriendShipProbData
{
    public int ItemID;
    public int ItemCnt;
    public float ItemProb;
};

/// <summary>
/// Stored TotalProb next to per-item ItemProb values, as in the other probability tables.
/// </summary>
[System.Serializable]
public class FriendShipDropElement
{
    public float TotalProb;
    public System.Collections.Generic.List<FriendShipProbData> friendShipDropDataList = new System.Collections.Generic.List<FriendShipProbData>();
};

[System.Serializable]
public class EvolutionMaterialElement
{
    public int Low;
    public int Medium;
    public int Upper;
};

[System.Serializable]
public class EvolutionMaterialComposeElement
{
    public int Count;
    public int Gold;
};

[System.Serializable]
public class ArenaTopRankRewardElement
{
    public float GemReward;
    public float GoldReward;
}

[System.Serializable]
public class ArenaDailyRewardElement
{
    public int GemReward;
    public int GoldReward;
    public int tokenReward;
    public int itemID;
    public int itemCount;
}

[System.Serializable]
public class SteelIslandWeekRewardElement
{
    public int Step;
    //0 : 1vs1 1:길드. 
    public int Type;
    public int itemID;
    public int itemCount;
}

[System.Serializable]
public class SoundData
{
    public int skillVnum = -1;
    public string AttackSound = string.Empty;
    public string HitSound = string.Empty;
}

/// <summary>
/// Per-hero sound set: victory and death sounds plus SoundData entries tagged by skillVnum;
/// playSoundList is a separate list of names, empty at construction.
/// </summary>
[System.Serializable]
public class SoundElement
{
    public int heroID;
    public string VictorySound = string.Empty;
    public string DieSound = string.Empty;
    public System.Collections.Generic.List<SoundData> soundDataList = new System.Collections.Generic.List<SoundData>();

    public System.Collections.Generic.List<string> playSoundList = new System.Collections.Generic.List<string>();
}

[System.Serializable]
public class FormElement
{
    public int formID;
    public string SenderName = string.Empty;
    public string Title = string.Empty;
    public string Body = string.Empty;
}

/// <summary>
/// One main option with float InitValue, ReinforceValue and FinishReinforceValue.
/// </summary>
[System.Serializable]
public class SoulStoneMainOption
{
    public int OptionID;
    public float InitValue;
    public float ReinforceValue;
    public float FinishReinforceValue;
}

/// <summary>
/// Groups main options under one Quality value.
/// </summary>
[System.Serializable]
public class SoulStoneMainOptionElement
{
    public int Quality;
    public System.Collections.Generic.List<SoulStoneMainOption> soulStoneMainOptionList = new System.Collections.Generic.List<SoulStoneMainOption>();
}

[System.Serializable]
public class SoulStoneSubOption
{
    public int OptionID;
    public int MinValue;
    public int MaxValue;
}

/// <summary>
/// Groups sub options under one Quality, each sub option with an integer MinValue and MaxValue.
/// </summary>
[System.Serializable]
public class SoulStoneSubOptionElement
{
    public int Quality;
    public System.Collections.Generic.List<SoulStoneSubOption> soulStoneSubOptionList = new System.Collections.Generic.List<SoulStoneSubOption>();
}

[System.Serializable]
public class SoulStoneOptionDataElement
{
    public int OptionID;
    public eAbilityType AbilityType;
    public int ValueType;
}

[System.Serializable]
public class SoulStoneAffiliationElement
{
    public int AffiliationID;
    public string AffiliationName = string.Empty;
    public eAbilityType AffiliationType;
    public int AffiliationValue;
    public int AffiliationValueType;
}

/// <summary>
/// GoldList and ProbList are separate lists; nothing here keeps their lengths equal.
/// </summary>
[System.Serializable]
public class SoulStoneReinforceElement
{
    public int Reinforce;
    public System.Collections.Generic.List<int> GoldList = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<float> ProbList = new System.Collections.Generic.List<float>();
}

[System.Serializable]
public class SoulStoneClearGoldElement
{
    public System.Collections.Generic.List<int> GoldList = new System.Collections.Generic.List<int>();
}

[System.Serializable]
public class SoulStoneGetStageElement
{
    public System.Collections.Generic.List<ItemGetInfo> ItemGetInfo = new System.Collections.Generic.List<ItemGetInfo>();
}

/// <summary>
/// OptionDataID is a string, unlike the integer IDs elsewhere in this row.
/// </summary>
[System.Serializable]
public class SoulStoneElement
{
    public int SoulStoneID;
    public int SoulStoneNameID;
    public string SoulStoneName = string.Empty;
    public string OptionDataID = string.Empty;
    public int SoulStoneIcon;
    public int SoulStoneSlot;
    public int Quality;
    public int Affiliation1;
    public int Affiliation2;
    public int Sell;
}

[System.Serializable]
public class AttendRewardData
{
    public int ItemId;
    public int ItemCnt;
};

[System.Serializable]
public class AttendRewardElement
{
    public System.Collections.Generic.List<AttendRewardData> attendRewardDataList = new System.Collections.Generic.List<AttendRewardData>();
};

/// <summary>
/// Item IDs and counts sit in two parallel lists with nothing tying their lengths together, so code
/// pairing them by index must stay within both.
/// </summary>
[System.Serializable]
public class GuildAttendRewardElement
{
    public System.Collections.Generic.List<int> ItemIDList = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<int> ItemCntList = new System.Collections.Generic.List<int>();
}

/// <summary>
/// One item with a Min and Max bound.
/// </summary>
[System.Serializable]
public class GuildMeetingRewardElement
{
    public int ItemId;
    public int Min;
    public int Max;
}

/// <summary>
/// Pairs an amount with a count for a shop limit row.
/// </summary>
[System.Serializable]
public class ShopLimitData
{
    public int amount;
    public int count;
}

[System.Serializable]
public class LegendEquipProductMaterialData
{
    public int ItemId;
    public int ItemCnt;
}

[System.Serializable]
public class LegendEquipProductMaterialElement
{
    public System.Collections.Generic.List<LegendEquipProductMaterialData> legendEquipProductMaterialDataList = new System.Collections.Generic.List<LegendEquipProductMaterialData>();
}

[System.Serializable]
public class LegendEquipProductProbElement
{
    public System.Collections.Generic.List<float> legendEquipProductProbList = new System.Collections.Generic.List<float>();
}

[System.Serializable]
public class LegendEquipUpgradeExpElement
{
    public System.Collections.Generic.List<int> legendEquipUpgradeExpList = new System.Collections.Generic.List<int>();
}

[System.Serializable]
public class LegendEquipUpgradeGoldElement
{
    public System.Collections.Generic.List<int> legendEquipUpgradeGoldList = new System.Collections.Generic.List<int>();
}

[System.Serializable]
public class LegendEquipProductGoodsElement
{
    public int Gold;
    public int Gem;
}

/// <summary>
/// Parallel ItemIDList and ItemCntList, read by matching index like the guild attendance reward.
/// </summary>
[System.Serializable]
public class AdventureHeroActRewardElement
{
    public System.Collections.Generic.List<int> ItemIDList = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<int> ItemCntList = new System.Collections.Generic.List<int>();
}

[System.Serializable]
public class AdventureHeroCrownRewardElement
{
    public System.Collections.Generic.List<AdventureHeroCrownRewardData> HeroCrownDataList = new System.Collections.Generic.List<AdventureHeroCrownRewardData>();
}


[System.Serializable]
public class AdventureHeroCrownRewardData
{
    public int Setp;
    public int Count;
    public int ItemID;
    public int ItemCnt;
}

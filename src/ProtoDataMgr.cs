/*
 * Keeps the game's prototype tables as public fields on a Unity MonoBehaviour, so other code
 * reaches them through this component. The tables are integer-keyed element dictionaries for
 * heroes, monsters, equipment, stages, drops, production, soul stones and rewards, plus flat lists
 * and single elements for cost and limit tables. Every field is created empty when the component
 * is constructed, so reading a table before anything fills it sees an empty container rather than
 * null. Nothing in this class fills the tables. The lookup methods read heroElementDic and
 * equipElementDic and return null when a key is missing or a prefab load gives nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using Locus.NetMessage;

public class ProtoDataMgr : MonoBehaviour
{
    /// <summary>
    /// Keyed by integer vnum. GetCharObj(int) looks here first and loads the prefab named by the
    /// element's prefabPath.
    /// </summary>
    public IntHeroElementDic heroElementDic = new IntHeroElementDic();
    public IntMonsterElementDic monsterElementDic = new IntMonsterElementDic();
    public IntMonsterOptionElementDic monsterOptionElementDic = new IntMonsterOptionElementDic();


    /// <summary>
    /// Keyed by integer vnum; GetEquipElement reads it and turns a missing key into null.
    /// </summary>
    public IntEquipElementDic equipElementDic = new IntEquipElementDic();
    public IntEquipOptionElementDic equipOptionElementDic = new IntEquipOptionElementDic();
    public IntEquipOptionPackageElementDic equipOptionPackageElementDic = new IntEquipOptionPackageElementDic();
    public IntEquipUpgradeElementDic equipUpgradeElementDic = new IntEquipUpgradeElementDic();
    public IntEquipReinforcementGoldElementDic equipReinforcementGoldElementDic = new IntEquipReinforcementGoldElementDic();

    public IntLegendEquipProductMaterialElementDic legendEquipProductMaterialElementDic = new IntLegendEquipProductMaterialElementDic();
    public IntLegendEquipProductProbElementDic legendEquipProductProbElementDic = new IntLegendEquipProductProbElementDic();
    public IntLegendEquipUpgradeExpElementDic legendEquipUpgradeExpElementDic = new IntLegendEquipUpgradeExpElementDic();
    public IntLegendEquipUpgradeGoldElementDic legendEquipUpgradeGoldElementtDic = new IntLegendEquipUpgradeGoldElementDic();
    /// <summary>
    /// One element rather than a keyed table, holding a single Gold and Gem pair.
    /// </summary>
    public LegendEquipProductGoodsElement legendEquipProductGoodsElement = new LegendEquipProductGoodsElement();

    public IntItemElementDic itemElementDic = new IntItemElementDic();
    /// <summary>
    /// Unkeyed lists like this one can only be read by position, so an index at or past Count
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public List<int> itemComposeGold = new List<int>();

    public IntSkillLevelElementDic skillLevelElementDic = new IntSkillLevelElementDic();
    public IntSkillTableElementDic skillTableElementDic = new IntSkillTableElementDic();
    public List<int> skillGemBuyGem = new List<int>();

    public IntLevelElementDic levelElementDic = new IntLevelElementDic();

    public IntHeroStoryElementDic heroStoryElementDic = new IntHeroStoryElementDic();
    public IntHeroStoryRewardGoldElementDic heroStoryRewardGoldElementDic = new IntHeroStoryRewardGoldElementDic();
    public IntHeroStoryMonsterElementDic heroStoryMonsterElementDic = new IntHeroStoryMonsterElementDic();

    public IntAdventureElementDic adventureElementDic = new IntAdventureElementDic();

    public IntTutorialElementDic tutorialElementDic = new IntTutorialElementDic();

    public IntDungeonElementDic dungeonElementDic = new IntDungeonElementDic();

    public IntGoldenIslandElementDic goldenIslandElementDic = new IntGoldenIslandElementDic();

    public IntAbyssElementDic abyssElementDic = new IntAbyssElementDic();


    public IntAchievementElementDic achievementElementDic = new IntAchievementElementDic();


    public IntSummonDropElementDic summonDropElementDic = new IntSummonDropElementDic();
    /// <summary>
    /// Same dictionary type as summonDropElementDic but a separate instance, so the same key can
    /// map to different drop data in each.
    /// </summary>
    public IntSummonDropElementDic specialSummonDropElementDic = new IntSummonDropElementDic();
    public IntRandomBoxDropElementDic randomBoxDropElementDic = new IntRandomBoxDropElementDic();

    public IntCoinExchangeDropElementDic coinExchangeDropElementDic = new IntCoinExchangeDropElementDic();
    public IntCoinExchangeAmountElementDic coinExchangeAmountElementDic = new IntCoinExchangeAmountElementDic();

    public IntRequestElementDic requestElementDic = new IntRequestElementDic();
    public IntArenaTopRankRewardDic arenaTopRankElementDic = new IntArenaTopRankRewardDic();
    public IntArenaDailyRewardDic arenaDailyElementDic = new IntArenaDailyRewardDic();
    public IntFormListElementDic formListElementDic = new IntFormListElementDic();

    public IntProductionTownElementDic productionTownElementDic = new IntProductionTownElementDic();
    public IntProductionMineElementDic productionMineElementDic = new IntProductionMineElementDic();
    public IntProductionPortElementDic productionPortElementDic = new IntProductionPortElementDic();
    public IntProductionSpellElementDic productionSpellElementDic = new IntProductionSpellElementDic();
    /// <summary>
    /// Single port element whose portDataList holds Gem and Gold pairs; unlike the production
    /// dictionaries above it has no key.
    /// </summary>
    public PortElement portDataElement = new PortElement();
    public SpellAcademyElement SpellAcademyDataElement = new SpellAcademyElement();

    /// <summary>
    /// Training rows with Time, Gem and Level, held in list order with no key.
    /// </summary>
    public List<ProductionTrainingData> trainingDataList = new List<ProductionTrainingData>();

    /// <summary>
    /// Uses the adventure element type, so hunting island entries get ActNumber, RequireLv and
    /// GetStageElement exactly as adventure acts do.
    /// </summary>
    public IntAdventureElementDic huntingIslandElementDic = new IntAdventureElementDic();

    public IntSteelIslandWeekAloneRewardDic steelIslandWeekAloneRewardElementDic = new IntSteelIslandWeekAloneRewardDic();
    public IntSteelIslandWeekGuildRewardDic steelIslandWeekGuildRewardElementDic = new IntSteelIslandWeekGuildRewardDic();

    public IntFusionElementDic fusionElementDic = new IntFusionElementDic();
    public IntFusionExtractionDataElementDic fusionExtractionDataElement = new IntFusionExtractionDataElementDic();
    public IntFusionDropElementDic fusionDropElementDic = new IntFusionDropElementDic();

    public IntSoulStoneMainOptionElementDic soulStoneMainOptionElementDic = new IntSoulStoneMainOptionElementDic();
    public IntSoulStoneMainOptionDataElementDic soulStoneMainOptionDataElementDic = new IntSoulStoneMainOptionDataElementDic();
    public IntSoulStoneSubOptionElementDic soulStoneSubOptionElementDic = new IntSoulStoneSubOptionElementDic();
    public IntSoulStoneSubOptionDataElementDic soulStoneSubOptionDataElementDic = new IntSoulStoneSubOptionDataElementDic();
    public IntSoulStoneAffiliationElementDic soulStoneAffiliationElementDic = new IntSoulStoneAffiliationElementDic();
    public IntSoulStoneReinforceElementDic soulStoneReinforceElementDic = new IntSoulStoneReinforceElementDic();
    public IntSoulStoneClearGoldElementDic soulStoneClearGoldElementDic = new IntSoulStoneClearGoldElementDic();
    public IntSoulStoneGetStageElementDic soulStoneGetStageElementDic = new IntSoulStoneGetStageElementDic();
    public IntSoulStoneElementDic soulStoneElementDic = new IntSoulStoneElementDic();


    public IntSoundListDic soundListDic = new IntSoundListDic();



    //승급재료
    public List<int> heroGradeMaterial = new List<int>();
    public List<int> heroGradeGold = new List<int>();

    public List<int> heroTranscendenceMaterial = new List<int>();
    public List<int> heroTranscendenceGold = new List<int>();

    public List<int> heroReincarnationMaterial = new List<int>();

    public List<int> heroUpgradeGold = new List<int>();
    /// <summary>
    /// Float list, unlike the integer gold lists beside it; nothing here ties its length to
    /// heroUpgradeGold.
    /// </summary>
    public List<float> heroUpgradeRatio = new List<float>();

    /// <summary>
    /// Each ShopLimitData pairs an amount with a count, and the gold and shoes shops keep separate
    /// lists.
    /// </summary>
    public List<ShopLimitData> goldShopLimit = new List<ShopLimitData>();
    public List<ShopLimitData> shoesShopLimit = new List<ShopLimitData>();

    public List<int> specialMainHeroList = new List<int>();

    public IntSummonEvolutionMaterialElementDic summonEvolutionMaterialElementDic = new IntSummonEvolutionMaterialElementDic();
    public IntSummonEvolutionMaterialComposeElementDic summonEvolutionMaterialComposeElementDic = new IntSummonEvolutionMaterialComposeElementDic();

    public List<int> summonEvolutionGold = new List<int>();
    public List<int> summonAbsorbExp = new List<int>();
    public List<int> summonAbsorbGold = new List<int>();


    public IntAttendRewardElementDic attendRewardElementDic = new IntAttendRewardElementDic();
    /// <summary>
    /// A single element with parallel ItemIDList and ItemCntList, not a keyed table.
    /// </summary>
    public GuildAttendRewardElement guildAttendRewardElement = new GuildAttendRewardElement();
    /// <summary>
    /// Ordered list of meeting rewards, each with an item id and a Min to Max range.
    /// </summary>
    public List<GuildMeetingRewardElement> guildMeetingRewardList = new List<GuildMeetingRewardElement>();

    public IntAdventureHeroActRewardElementDic adventureHeroActRewardElementDic = new IntAdventureHeroActRewardElementDic();
    public IntAdventureHeroCrownRewardElementDic adventureHeroCrownRewardElementDic = new IntAdventureHeroCrownRewardElementDic();

    /// <summary>
    /// Checks the key first so the indexer never throws KeyNotFoundException for an unknown vnum. A
    /// known vnum loads a CharObj through BundleResources from that hero's prefabPath. A missing
    /// key and a null load result both return null, so callers cannot tell them apart and must
    /// null-check.
    /// </summary>
    public CharObj GetCharObj(int iVnum)
    {
        if (heroElementDic.ContainsKey(iVnum) == false)
        {
            return null;
        }

        CharObj ret = BundleResources.Load<CharObj>(heroElementDic[iVnum].prefabPath);
        if (ret == null)
        {
            return null;
        }
        return ret;
    }

    /// <summary>
    /// Loads directly from a caller-given path with no heroElementDic lookup, so the path need not
    /// belong to any hero row; a null load result is returned as null.
    /// </summary>
    public CharObj GetCharObj(string prefabPath)
    {
        CharObj ret = BundleResources.Load<CharObj>(prefabPath);
        if (ret == null)
        {
            return null;
        }
        return ret;
    }

    /// <summary>
    /// Guards the indexer with ContainsKey so an unknown vnum returns null instead of throwing
    /// KeyNotFoundException; callers must null-check the result.
    /// </summary>
    public EquipElement GetEquipElement(int iVnum)
    {
        if (equipElementDic.ContainsKey(iVnum))
        {
            return equipElementDic[iVnum];
        }
        return null;
    }

    void Start()
    {

    }

    void Update()
    {

    }
}

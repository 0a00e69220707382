/*
 * Declares closed, non-generic subclasses of UnityDictionary, each marked [System.Serializable],
 * that fix the key and value types of one lookup table so that fields of these types can be
 * declared and serialized by Unity. None of them adds members, so all behavior comes from
 * UnityDictionary. Most are keyed by int, a few by long or short, and one nests a dictionary as
 * its value. Several distinct classes share the same value type, so the class name, not the value
 * type, tells which table a field holds.
 */
using UnityEngine;

/// <summary>
/// Each declaration is a single line with an empty body, so adding a table means adding one line
/// that names its key and value types.
/// </summary>
[System.Serializable] public class IntHeroElementDic : UnityDictionary<int, HeroElement> { }
[System.Serializable] public class IntMonsterElementDic : UnityDictionary<int, MonsterElement> { }
[System.Serializable] public class IntMonsterOptionElementDic : UnityDictionary<int, MonsterOptionElement> { }
[System.Serializable] public class IntEquipElementDic : UnityDictionary<int, EquipElement> { }
[System.Serializable] public class IntEquipOptionElementDic : UnityDictionary<int, EquipOptionElement> { }
[System.Serializable] public class IntEquipOptionPackageElementDic : UnityDictionary<int, EquipOptionPackageElement> { }
[System.Serializable] public class IntEquipUpgradeElementDic : UnityDictionary<int, EquipUpgradeElement> { }
[System.Serializable] public class IntEquipReinforcementGoldElementDic : UnityDictionary<int, EquipReinforcementGoldElement> { }
[System.Serializable] public class IntLegendEquipProductMaterialElementDic : UnityDictionary<int, LegendEquipProductMaterialElement> { }
[System.Serializable] public class IntLegendEquipProductProbElementDic : UnityDictionary<int, LegendEquipProductProbElement> { }
[System.Serializable] public class IntLegendEquipUpgradeExpElementDic : UnityDictionary<int, LegendEquipUpgradeExpElement> { }
[System.Serializable] public class IntLegendEquipUpgradeGoldElementDic : UnityDictionary<int, LegendEquipUpgradeGoldElement> { }
[System.Serializable] public class IntItemElementDic : UnityDictionary<int, ItemElement> { }
[System.Serializable] public class IntSkillLevelElementDic : UnityDictionary<int, SkillLevelElement> { }
[System.Serializable] public class IntSkillTableElementDic : UnityDictionary<int, SkillTableElement> { }
[System.Serializable] public class IntLevelElementDic : UnityDictionary<int, LevelElement> { }
[System.Serializable] public class IntHeroStoryElementDic : UnityDictionary<int, HeroStoryElement> { }
[System.Serializable] public class IntHeroStoryRewardGoldElementDic : UnityDictionary<int, HeroStoryRewardGoldElement> { }
/// <summary>
/// The value type here is HeroStoryRoundMonsterElement, even though the class name leaves out the
/// Round part.
/// </summary>
[System.Serializable] public class IntHeroStoryMonsterElementDic : UnityDictionary<int, HeroStoryRoundMonsterElement> { }
[System.Serializable] public class IntAdventureElementDic : UnityDictionary<int, AdventureElement> { }
/// <summary>
/// Holds AdventureElement values, the same row type as IntAdventureElementDic, so rows in this
/// table are read with the same layout as that table.
/// </summary>
[System.Serializable] public class IntTutorialElementDic : UnityDictionary<int, AdventureElement> { }
[System.Serializable] public class IntDungeonElementDic : UnityDictionary<int, DungeonElement> { }
[System.Serializable] public class IntAbyssElementDic : UnityDictionary<int, AbyssElement> { }
[System.Serializable] public class IntAchievementElementDic : UnityDictionary<int, AchievementElement> { }
[System.Serializable] public class IntSummonDropElementDic : UnityDictionary<int, SummonDropElement> { }
/// <summary>
/// Stores SummonDropElement rather than its own element type; IntSummonDropElementDic above and
/// IntFusionDropElementDic further down use the same value type.
/// </summary>
[System.Serializable] public class IntRandomBoxDropElementDic : UnityDictionary<int, SummonDropElement> { }
[System.Serializable] public class IntCoinExchangeDropElementDic : UnityDictionary<int, CoinExchangeDropElement> { }
/// <summary>
/// Maps int to a plain int instead of to an element class, so a lookup returns the number directly.
/// </summary>
[System.Serializable] public class IntCoinExchangeAmountElementDic : UnityDictionary<int, int> { }
[System.Serializable] public class IntRequestElementDic : UnityDictionary<int, RequestElement> { }

/// <summary>
/// BaseElementDic and SummonElementDic both hold BaseObj values, but as distinct classes an
/// instance of one cannot be assigned to a field of the other.
/// </summary>
[System.Serializable] public class BaseElementDic : UnityDictionary<int, BaseObj> { }
[System.Serializable] public class SummonElementDic : UnityDictionary<int, BaseObj> { }

[System.Serializable] public class MyStateSkillDic : UnityDictionary<int, StateSkillData> { }
/// <summary>
/// Unlike the Int...ElementDic tables, this one stores ProtoItem values rather than an element
/// class.
/// </summary>
[System.Serializable] public class ItemElementDic : UnityDictionary<int, ProtoItem> { }
/// <summary>
/// Keyed by long rather than int, so keys outside the int range fit.
/// </summary>
[System.Serializable] public class SoulStoneElementDic : UnityDictionary<long, ProtoSoulStone> { }
/// <summary>
/// Two-level lookup: the outer short key selects an inner SoulStoneElementDic, and that table's
/// long keys then select ProtoSoulStone entries.
/// </summary>
[System.Serializable] public class EquipedSoulStoneElementDic : UnityDictionary<short, SoulStoneElementDic> { }
/// <summary>
/// The soul-bound monster of each hero, keyed by the hero's short id like EquipedSoulStoneElementDic.
/// </summary>
[System.Serializable] public class EquipedMonsterElementDic : UnityDictionary<short, ProtoSoulBind> { }


[System.Serializable] public class IntDialogueElementDic : UnityDictionary<int, DialogueElement> { }
[System.Serializable] public class IntLordMemoryElementDic : UnityDictionary<int, MemoryElement> { }

[System.Serializable] public class IntArenaTopRankRewardDic : UnityDictionary<int, ArenaTopRankRewardElement> { }
[System.Serializable] public class IntArenaDailyRewardDic : UnityDictionary<int, ArenaDailyRewardElement> { }	//일일 보상
/// <summary>
/// The weekly alone and guild tables share SteelIslandWeekRewardElement as their value type, so
/// both hold rows of the same shape in separate dictionaries.
/// </summary>
[System.Serializable] public class IntSteelIslandWeekAloneRewardDic : UnityDictionary<int, SteelIslandWeekRewardElement> { }	//강철 섬
[System.Serializable] public class IntSteelIslandWeekGuildRewardDic : UnityDictionary<int, SteelIslandWeekRewardElement> { }	//강철 섬

[System.Serializable] public class IntSoundListDic : UnityDictionary<int, SoundElement> { }
[System.Serializable] public class IntFormListElementDic : UnityDictionary<int, FormElement> { }

[System.Serializable] public class IntProductionTownElementDic : UnityDictionary<int, ProductionTownElement> { }
[System.Serializable] public class IntProductionMineElementDic : UnityDictionary<int, ProductionMineElement> { }
/// <summary>
/// Holds CoinExchangeDropElement, the same value type as IntCoinExchangeDropElementDic, rather than
/// an element type of its own.
/// </summary>
[System.Serializable] public class IntProductionPortElementDic : UnityDictionary<int, CoinExchangeDropElement> { }
[System.Serializable] public class IntProductionSpellElementDic : UnityDictionary<int, ProductionSpellElement> { }

[System.Serializable] public class IntSoulStoneMainOptionElementDic : UnityDictionary<int, SoulStoneMainOptionElement> { }
/// <summary>
/// The main and sub option data tables both store SoulStoneOptionDataElement, while the main and
/// sub option tables use different element types.
/// </summary>
[System.Serializable] public class IntSoulStoneMainOptionDataElementDic : UnityDictionary<int, SoulStoneOptionDataElement> { }
[System.Serializable] public class IntSoulStoneSubOptionElementDic : UnityDictionary<int, SoulStoneSubOptionElement> { }
[System.Serializable] public class IntSoulStoneSubOptionDataElementDic : UnityDictionary<int, SoulStoneOptionDataElement> { }
[System.Serializable] public class IntSoulStoneAffiliationElementDic : UnityDictionary<int, SoulStoneAffiliationElement> { }
[System.Serializable] public class IntSoulStoneReinforceElementDic : UnityDictionary<int, SoulStoneReinforceElement> { }
[System.Serializable] public class IntSoulStoneClearGoldElementDic : UnityDictionary<int, SoulStoneClearGoldElement> { }
[System.Serializable] public class IntSoulStoneGetStageElementDic : UnityDictionary<int, SoulStoneGetStageElement> { }
[System.Serializable] public class IntSoulStoneElementDic : UnityDictionary<int, SoulStoneElement> { }

[System.Serializable] public class IntAttendRewardElementDic : UnityDictionary<int, AttendRewardElement> { }
[System.Serializable] public class IntAbyssAttrElementDic : UnityDictionary<int, AbyssAttrElement> { }
[System.Serializable] public class IntFusionExtractionDataElementDic : UnityDictionary<int, FusionExtractionElement> { }
[System.Serializable] public class IntFusionElementDic : UnityDictionary<int, FusionElement> { }
/// <summary>
/// Another table that holds SummonDropElement values.
/// </summary>
[System.Serializable] public class IntFusionDropElementDic : UnityDictionary<int, SummonDropElement> { }
[System.Serializable] public class IntSummonEvolutionMaterialElementDic : UnityDictionary<int, EvolutionMaterialElement> { }
[System.Serializable] public class IntSummonEvolutionMaterialComposeElementDic : UnityDictionary<int, EvolutionMaterialComposeElement> { }
[System.Serializable] public class IntGoldenIslandElementDic : UnityDictionary<int, GoldenIslandElement> { }


[System.Serializable] public class IntAdventureHeroActRewardElementDic : UnityDictionary<int, AdventureHeroActRewardElement> { }
[System.Serializable] public class IntAdventureHeroCrownRewardElementDic : UnityDictionary<int, AdventureHeroCrownRewardElement> { }

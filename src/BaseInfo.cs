/*
 * Holds shared data definitions: a base record type whose instances start marked dirty, a subclass
 * that adds a sync flag, the game limits and costs in Const, and integer ids for heroes and
 * summoned units in HEROTYPE. These types only store values. BaseDBInfo and SyncInfo carry flags
 * through virtual auto-properties. Const and HEROTYPE are lookup tables that other code reads by
 * name.
 */
using UnityEngine;

/// <summary>
/// Base for stored records: dirty and del are plain flags, and because the properties are virtual a
/// subclass can override how they are read or stored.
/// </summary>
[System.Serializable]
public class BaseDBInfo
{

    /// <summary>
    /// Every new record starts with dirty set to true and del left at false, so an object built in
    /// code counts as changed until something clears the flag.
    /// </summary>
    public BaseDBInfo()
    {
        dirty = true;
    }

    public virtual bool dirty { get; set; }
    /// <summary>
    /// del defaults to false; nothing in this type acts on it, it is only carried with the record.
    /// </summary>
    public virtual bool del { get; set; }
}

/// <summary>
/// Record that adds a sync flag on top of the dirty and del flags it inherits.
/// </summary>
[System.Serializable]
public class SyncInfo : BaseDBInfo
{
    /// <summary>
    /// Calls the base constructor explicitly, so a new SyncInfo also starts with dirty set to true.
    /// </summary>
    public SyncInfo()
        : base()
    {
    }

    /// <summary>
    /// Not set by the constructor, so it holds the default value of eSyncFlagData until assigned.
    /// </summary>
    public virtual eSyncFlagData sync { get; set; }
}



/// <summary>
/// Members declared const are compiled into every caller as literal values, so changing one needs
/// all code that uses it rebuilt; the last three are static fields instead, so they are read at run
/// time and can be reassigned.
/// </summary>
public static class Const
{
    /// <summary>
    /// Lord portrait ids; 0 or less means no icon came from the server.
    /// </summary>
    public enum E_LordIcon
    {
        /// <summary>
        /// Lancer is the only named id, so any other positive value has no member name, though an
        /// int cast to this enum still holds it.
        /// </summary>
        Lancer = 1,
    }

    public const int c_iMaxGold = 8000000;
    public const int c_iMaxGem = 80000;
    public const int c_iMaxFood = 80000;
    public const int c_iMaxWork = 80000;
    public const int c_iMaxFriendShip = 500;
    public const int c_iMaxBlackStone = 300;
    public const int c_iMaxSkillPoint = 300;
    /// <summary>
    /// Declared as short, unlike the int limits around it, so a caller storing it needs a short or
    /// wider type.
    /// </summary>
    public const short c_iMaxSweep = 999;
    public const int c_iMaxCoinExchangeCnt = 10;
    public const int c_iMaxBlackStoneExChangeCnt = 10;
    /// <summary>
    /// Despite the c_f prefix these regen times are int constants, so they carry no fractional
    /// part.
    /// </summary>
    public const int c_fBlackStoneRegenTime = 300;
    public const int c_fSkillPointRegenTime = 300;
    public const int c_iMaxSoulStoneInven = 200;
    public const int c_iMaxMailInven = 100;
    public const int c_iMaxFriendCount = 50;
    public const int c_iMaxRecommandFriendCount = 20;
    public const int c_iMaxRequestFriendCount = 20;
    public const int c_iMaxDeleteFriendCount = 10;
    public const int c_iMaxGuildMemberCount = 50;
    public const int c_iMinPlayerNameLength = 4;
    public const int c_iMaxPlayerNameLength = 16;
    public const int c_iMaxAdventureResetCnt = 3;
    public const int c_iMineOpenCount = 5;
    public const int c_iUseMineMaxCount = 3;
    public const int c_iHeroWakeUpGrade = 5;
    public const int c_iMaxPortPoint = 10000;
    public const int c_iPortItemBaseCoin = 10;
    public const int c_iMaxAbyssStageCnt = 20;
    public const int c_iMaxAbyssTicket = 6;
    public const int c_iMaxLeaguePlayCount = 3;
    public const int c_iMaxSummonBuyCount = 5;
    public const int c_iOpenAdventure = 15;
    public const int c_iTrainingSlotCount = 6;
    public const int c_iTrainingMaxPt = 10;
    public const int c_iMaxSkillGemExchangeCnt = 20;
    public const int c_iMagicSocietyMaxMakeCount = 5;
    public const int c_iHeroStoryLimitLevel = 1;
    public const int c_iHeroStoryResetGem = 200;
    public const int c_iHeroStoryResetMaxCnt = 1;
    /// <summary>
    /// Three separate gem costs rising from 100 to 300 to 500; they are independent constants, not
    /// an array indexed by reset count.
    /// </summary>
    public const int c_iAdventureEliteResetGemCnt1 = 100;
    public const int c_iAdventureEliteResetGemCnt2 = 300;
    public const int c_iAdventureEliteResetGemCnt3 = 500;
    public const int c_iArenaMaxResetCnt = 2;
    public const int c_iMaxArenaChallengeCount = 5;
    public const int c_iArenaResetGem = 100;
    public const int c_iCreateGuildLevel = 10;
    public const int c_iCreateGuildGold = 200000;
    public const int c_iGuildMeetingPt = 30000;
    public const int c_iFusionMaxPoint = 10000;
    public const int c_iMaxRequestGuildNum = 10;
    public const int c_iChangeNamePrice = 100;
    public const int c_iMaxAdventureLevel = 5;
    public const int c_iMaxAdventureHeroLevel = 3;
    public const int c_iMaxSoulStoneReinforce = 15;
	/// <summary>
	/// Static, not const: these three can change while the game runs, and any change is seen by
	/// every reader of Const.
	/// </summary>
	public static int c_iMaxLordLevel = 100;
	public static int c_iMaxHeroLevel = 80;
	public static int c_iMaxSummonLevel = 120;
}
//-- 영웅 종류에 대한 정보.

//-- 영웅은 종류별(HeroType)로 유니크 하다.
//-- 즉 모든 비교는 HeroType으로.
public class HEROTYPE
{
    /// <summary>
    /// Ids are plain ints in blocks starting at 1, 101 and 201, with unit ids from 1009 up and
    /// another block from 4001; since they are int constants and not an enum, any int can be
    /// compared against them and the compiler does not check that a value is one of these.
    /// </summary>
    public const int ROLAND = 1;
    public const int DOHA = 2;
    public const int DAMEROS = 3;
    public const int RIPUDAN = 4;
    public const int VANDARK = 5;
    public const int ANGRYMUSTACHE = 6;
    public const int VERONICA = 7;
    public const int MIKA = 8;
    public const int HALDAIN = 9;
    public const int PERIEL = 10;
    public const int GAIGANTO = 11;
    public const int HALPHAS = 12;
    public const int GRAYLORD = 13;
    public const int LYCAN = 14;
    public const int UMBADIHUM = 15;
    public const int ROKTAU = 16;
    public const int ITO = 17;
    public const int DASON = 18;
    public const int IMHOTEP = 19;
    public const int TALLI = 101;
    public const int RUMIKO = 102;
    public const int HAKARURU = 103;
    public const int OGONG = 104;
    public const int YUI = 105;
    public const int HENRIETTE = 106;
    public const int CAPTAINSILVER = 107;
    public const int ANGELE = 108;
    public const int XIAOTIAN = 109;
    public const int CAMI = 110;
    public const int OYUKI = 111;
    public const int GOLDENWING = 112;
    public const int AMON = 113;
    public const int PHOENIX = 114;
    public const int INNEK = 115;
    public const int ANGMAR = 116;
    public const int STRAUSS = 117;
    public const int ARAKNIA = 118;
    public const int YAWMANU = 119;    
    public const int ELLING = 201;
    public const int ARCANE = 202;
    public const int ESTIA = 203;
    public const int TEZMO = 204;
    public const int BAYANTEMUR = 205;
    public const int MIHO = 206;
    public const int MARIO = 207;
    public const int GLAURUNG = 208;
    public const int DOLOREAS = 209;
    public const int IRAVAN = 210;
    public const int JANE = 211;
    public const int MORGULAIK = 212;
    public const int BARUKA = 213;
    public const int MADRIA = 214;
    public const int THRYM = 215;
    public const int DAEHO = 216;
    public const int LILITH = 217;
    public const int NASR = 218;

    //-- 소환수들
    //-- -- 스켈레톤 계열
    public const int SUMMON_SKELETON = 1009;
    public const int SUMMON_ONE = 1010;
    public const int SUMMON_TWO = 1011;
    public const int SUMMON_THREE = 1012;
    public const int SUMMON_FOUR = 1013;
    //-- -- 이임호프 계열
    public const int IMHOTEP_MUMMY = 1019;
    //-- -- 오궁 계열
    public const int OGONG_LOW_ILLUSION = 1103;
    public const int OGONG_ILLUSION = 1104;
    public const int OGONG_SMALL = 1105;
    public const int NULU = 1106;
    public const int NUTO = 1107;
    public const int GUIMIANWA = 1110;
    public const int SPIDER_SMALL = 1118;
    public const int TOTEMHEAL = 1119;
    public const int TOTEMDEFENSE = 1120;
    public const int TOTEMRESIST = 1121;
    //-- -- 텍모 계열
    public const int SPELL_SPHERE = 1202;
    public const int TEZMO_DRON = 1204;
    //-- -- 미오 계열
    public const int EMILY = 1207;
    //-- -- 마리오 계열
    public const int MARIO_SMALL = 1208;
    //-- -- 글라우룽 계열
    public const int EARTH_DRAGON = 4001;
    public const int GOLD_DRAGON = 4002;
    public const int PHEONIX_DRAGON = 4003;
    public const int WATER_DRAGON = 4004;
    public const int BONE_DRAGON = 4005;

}

/// <summary>
/// DB : EffectData 에서 사용 할 Target 을 분류하는 열거체 입니다.
/// </summary>
public enum eTargetType
{
    /// <summary>
    /// NEARENEMY is 0, so an unset target means the nearest enemy; append new targets after
    /// RANDOMDEVILONE to keep the numbers.
    /// </summary>
    NEARENEMY,
    
    SELF,
    
    ALLENEMY,
    
    RANDOM,
    
    ENEMYCENTER,
    
    PARTY,
    
    CENTER,
    
    ONEALLY,
    
    NEARONERANDOM,

    HPLOWALLY,
    
    MANAMAXENEMY,
    
    HPLOWENEMY,
    
    HPMAXANDLOWALLY,
    
    FARENEMY,
    
    RANDOM8,
    
    HPLOWENEMY3,
    
    NEARRANDOM3,
    
    FARRANDOMCOUNT,
    
    NEARGOODBUFF,
    
    NEARLONGENEMY,
    
    LONGALLY,
    
    NOFLIGHTENEMY,
    
    RANDOMCOUNT,
    
    LONGENEMY,
    
    ALLYCENTER,
    
    RANGEENEMY,
    
    RANGEALLY,
    
    RANGERANDOMCOUNT,
    
    SHORTONEALLYRANDOM,
    
    ALLDEVIL,

    RANDOMALLY,

    RANDOMDEVILONE,

    /// <summary>
    /// The names ProtoSkill's target branches use. Each is a second name for the member above
    /// whose rule its branch carries out, so the numbers stored in the skill data stay the same.
    /// </summary>
    ENEMY = NEARENEMY,
    ALL_ENEMY = ALLENEMY,
    RANDOM_ONE = CENTER,
    NEAR_MARK = NEARONERANDOM,
    HP_percent10_BELOW = HPLOWALLY,
    ManaMaxEnemy = MANAMAXENEMY,
    LowHPEnemy = HPLOWENEMY,
    LowHPAlly = HPMAXANDLOWALLY,
    FarEnemy = FARENEMY,
    RandomEnem8 = RANDOM8,
    RandomEnemy3 = HPLOWENEMY3,
    NearEnem3 = NEARRANDOM3,
    FarAlly = FARRANDOMCOUNT,
    BuffAlly = NEARGOODBUFF,
    ShortEnemy = NEARLONGENEMY,
    LongEnemy = LONGALLY,
    FLY_Enemy = NOFLIGHTENEMY,
    RandomEnem = RANDOMCOUNT,
    RangeEnemy = ALLYCENTER,
    EnemyRangeAll_P2 = RANGEENEMY,
    EnemyRangeAll = RANGEALLY,
    RandomAllyOne = RANDOMALLY,
}

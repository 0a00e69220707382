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
}

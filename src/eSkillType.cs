/// <summary>
/// 스킬 구분.
/// </summary>
public enum eSkillType
{
    /// <summary>
    /// 일반 공격.
    /// </summary>
    ATTACK,
    
    /// <summary>
    /// 필살기.
    /// </summary>
    FINAL,
    
    /// <summary>
    /// 액티브 스킬.
    /// </summary>
    ACTIVE,
    
    /// <summary>
    /// 패시브 스킬1
    /// </summary>
    PASSIVE,
    
    /// <summary>
    /// 패시브 스킬2.
    /// </summary>
    PASSIVE2,
    
    /// <summary>
    ///  패시브스킬3
    /// </summary>
    PASSIVE3,
    
    /// <summary>
    /// 파티스킬1.
    /// </summary>
	PARTY,

    /// <summary>
    /// 파티스킬2.
    /// </summary>
    PARTY2,

    /// <summary>
    /// 마법(스펠) 스킬.
    /// </summary>
    SPELL,

    /// <summary>
    /// AUTO1 jumps to 11, leaving 9-10 free after SPELL (8); AUTO2 and AUTO3 follow as 12 and 13.
    /// </summary>
    AUTO1 = 11,
    AUTO2,
    AUTO3,
}

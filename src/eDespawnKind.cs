/// <summary>
/// eNone is 0, the default when a monster has no spawn entry; append new kinds after ePrologue.
/// </summary>
public enum eDespawnKind
{
    /// <summary>
    /// 스폰 정보 없음
    /// </summary>
    eNone,

    /// <summary>
    /// 시작할 때 스폰하는 몬스터 
    /// </summary>
    eStart,
    
    /// <summary>
    /// 시간에 맞춰서 스폰하는 몬스터
    /// </summary>
    eBreath,
    
    /// <summary>
    /// 처치할 시에 스폰하는 몬스터
    /// </summary>
    eDie,

    /// <summary>
    /// 프롤로그용 몬스터
    /// </summary>
    ePrologue
}

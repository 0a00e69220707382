/// <summary>
/// 영웅 스킬 사격형 타입
/// </summary>
public enum eShooterType
{
    Attack,//일반공격
    Final,//필살기
    Active,//액티브
    Auto1,
    Auto2,
    Auto3,
    /// <summary>
    /// None is 6, not 0, so a default value means Attack rather than no firing.
    /// </summary>
    None,//사격금지
    Party,//파티
    Passive,//패시브
}

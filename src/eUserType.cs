/// <summary>
/// 유저 종류.
/// </summary>
public enum eUserType
{
    /// <summary>
    /// None is 0, so a default user type names no login provider; Kakao is 4.
    /// </summary>
    None,
    
    /// <summary>
    /// 구글.
    /// </summary>
    Google,
    
    /// <summary>
    /// 페이스북.
    /// </summary>
    Facebook,
    
    /// <summary>
    /// 게스트.
    /// </summary>
    Guest,
    
    /// <summary>
    /// 카카오.
    /// </summary>
    Kakao,
}

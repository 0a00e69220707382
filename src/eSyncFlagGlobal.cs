/// <summary>
/// The first three values match eSyncFlagData; Deleted is 3, AllSync is 4 and Unknown is 5.
/// </summary>
public enum eSyncFlagGlobal : byte
{
    /// <summary>
    /// 아무 정보도 없을 때.
    /// </summary>
    None,
    
    /// <summary>
    /// 데이터가 조각난 상태에서 다른 조각이 Set될 때.
    /// </summary>
    InfoChanged,
    
    /// <summary>
    /// [Tmp]서버에서 해당 인스턴스를 Add해줄 때
    /// </summary>
    Added,

    /// <summary>
    /// [Tmp]서버에서 해당 인스턴스를 Remove해줄 때
    /// </summary>
    Deleted,

    /// <summary>
    /// 모든 변경사항을 무조건 넣어줌
    /// </summary>
    AllSync,
    /// <summary>
    /// 아직 동기화하지 않았을 때.
    /// </summary>
    Unknown,
}

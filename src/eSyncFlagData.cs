/// <summary>
/// Byte-backed; the first three values match eSyncFlagGlobal, which adds Deleted and AllSync.
/// </summary>
public enum eSyncFlagData : byte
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
}

/// <summary>
/// RemoveBuff removes this buff itself; BuffIndex tells buffs apart.
/// </summary>
public interface iRemoveAbleBuff
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프 삭제
    /// </summary>
    void RemoveBuff();
}

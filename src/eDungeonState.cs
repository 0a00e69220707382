/// <summary>
/// 던전 상태을 정의해놓은 곳.
/// </summary>
public enum eDungeonState
{
    /// <summary>
    /// 던전을 열수 있는 상태.
    /// </summary>
    Open,
    /// <summary>
    /// 던전을 열수 없는 상태.
    /// </summary>
    Close,
    /// <summary>
    /// 던전을 열수 있으나 쿨타임이 지나야하는 상태.
    /// </summary>
    Wait,
    /// <summary>
    /// 던전은 클리어해서 더이상 입장할수 없는 상태.
    /// </summary>
    Finish,
    /// <summary>
    /// 일정시간이 경과해서 던전이 닫힌 상태.
    /// </summary>
    Limit
}

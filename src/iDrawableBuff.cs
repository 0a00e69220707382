/// <summary>
/// Each call loads the buff icon and returns it as a GameObject.
/// </summary>
public interface iDrawableBuff
{
    /// <summary>
    /// 버프 아이콘을 로드해서 리턴한다.
    /// </summary>
    /// <returns>The on draw buff.</returns>
    UnityEngine.GameObject OnDrawBuff();
}

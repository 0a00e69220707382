/// <summary>
/// 디버프를 디스펠하기 위해 체크하는 인터페이스.
/// </summary>
public interface iDebuff
{
    /// <summary>
    /// 이버프의 디스펠 여부 반환.
    /// </summary>
    /// <returns>return 값 이 참이면 디스펠 가능, 거짓이면 불가능 상태</returns>
    bool CheckDispel();
}

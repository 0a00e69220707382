/// <summary>
/// 행동불가(군중제어) 상태이상 표시용 인터페이스.
/// A buff carrying it keeps the character from acting while it sits on the character.
/// </summary>
public interface iCrowdControl
{
}

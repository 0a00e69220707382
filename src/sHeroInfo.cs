/// <summary>
/// 전투 중 캐릭터 상태. The character hands a copy to its AI, which returns it with the state to
/// play next.
/// </summary>
public struct sHeroInfo
{
	public AnimState state;
	public CharObj heroObj;
	public CharObj targetObj;
	public bool autoBattle;
	public bool bActiveSkill;

	public void Init()
	{
		state = AnimState.none;
		heroObj = null;
		targetObj = null;
		autoBattle = false;
		bActiveSkill = false;
	}
}

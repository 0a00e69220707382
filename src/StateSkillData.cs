/// <summary>
/// 특수효과 상태 한개. Kept per effect id in CharObj.m_MyStateSkillDic.
/// </summary>
[System.Serializable]
public class StateSkillData
{
	public CharObj attacker;
	public bool mb_TargetState;
	public float mf_NowTime;
	public bool clear;
}

/// <summary>
/// 소환수 설정. Set on the summon's prefab; the flags say which attacks and effects may reach the
/// summon and how it moves and ends.
/// </summary>
[System.Serializable]
public class SummonData
{
	public bool bBump;			// 길찾기(충돌) 사용
	public bool bExtinction;	// 소멸 대상
	public bool bWithDead;		// 소환자와 함께 사망

	public bool bLongTarget;
	public bool bShortTarget;
	public bool bRangeTarget;
	public bool bSkillTarget;
	public bool bRegion;

	public bool bGoodEffect;
	public bool bBadEffect;
	public bool bHeal;
	public bool bContinueDamage;
}

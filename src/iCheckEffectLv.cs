/// <summary>
/// Effects from different skills with the same GroupNum compete; CheckCrowControlApply decides
/// whether this one applies.
/// </summary>
public interface iCheckEffectLv
{
    /// <summary>
    /// set이펙트효과
    /// </summary>
	float EffectLv{ get; }

    /// <summary>
    /// 그룹번호
    /// </summary>
	int GroupNum{ get;}

    /// <summary>
    /// 값을 할당함
    /// </summary>
    /// <param name="skillInfo">버프 스킬 정보</param>
    /// <param name="lvVal">값</param>
	void SetBuffLv( ProtoSkill skillInfo, float lvVal );

    /// <summary>
    /// 서로다른 스킬이펙트에서 그룹번호가 같으면 마지막이 중첩되서 걸린다
    /// 이것을 조건을 비교하여 실행시킨다
    /// </summary>
    /// <returns></returns>
	bool CheckCrowControlApply();
}

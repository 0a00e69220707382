/// <summary>
/// 버프 한개의 데이터.
/// The values come from the casting skill: mf_Value1 to mf_Value3 are its skillinfo.val[0] to
/// val[2], clearType and buffType its clear flag and buff type, attackerLevel the caster's hero
/// level that a clear is rolled against.
/// </summary>
[System.Serializable]
public class BuffData
{
	public eBuffType buffType = eBuffType.None;
	public bool clearType;
	public float attackerLevel;

	public bool mb_IsDeBuff;
	public bool mb_Permanent;

	public float mf_Value1;
	public float mf_Value2;
	public float mf_Value3;

	public BuffData(ProtoSkill _skill, CharObj _caster)
	{
		if (_skill != null)
		{
			buffType = _skill.skillinfo.buffType;
			clearType = _skill.skillinfo.clear;
			mf_Value1 = _skill.skillinfo.val[0];
			mf_Value2 = _skill.skillinfo.val[1];
			mf_Value3 = _skill.skillinfo.val[2];
		}
		if (_caster != null && _caster.baseObj != null)
			attackerLevel = _caster.baseObj.m_iHeroLevel;
	}
}

using UnityEngine;

/// <summary>
/// 기본 AI. A character type may have its own "&lt;name&gt;_AI" class derived from this one. The
/// character hands its sHeroInfo to the AI at round start, when it may attack and when it is hit,
/// and takes back what the AI returns.
/// </summary>
public class Base_AI
{
	public virtual sHeroInfo OnRoundInit(sHeroInfo info)
	{
		info.state = AnimState.stand;
		return info;
	}

	/// <summary>
	/// Picks what to play next: in auto battle the final skill once it is ready, else the first
	/// learned auto skill off cooldown, else the basic attack.
	/// </summary>
	public virtual sHeroInfo OnAttack(sHeroInfo info)
	{
		CharObj hero = info.heroObj;
		info.state = AnimState.attack;
		if (hero == null)
			return info;

		if (info.autoBattle && hero.IsMaxMana() && IsReady(hero, eSkillType.FINAL))
		{
			info.state = AnimState.skill_final;
			return info;
		}

		if (IsReady(hero, eSkillType.AUTO1))
			info.state = AnimState.skill_auto1;
		else if (IsReady(hero, eSkillType.AUTO2))
			info.state = AnimState.skill_auto2;
		else if (IsReady(hero, eSkillType.AUTO3))
			info.state = AnimState.skill_auto3;

		return info;
	}

	public virtual sHeroInfo OnHit(sHeroInfo info)
	{
		return info;
	}

	protected bool IsReady(CharObj hero, eSkillType skillType)
	{
		int idx = hero.baseObj.GetSkillIndex(skillType);
		if (idx < 0)
			return false;

		ProtoSkill skill = hero.baseObj.skillSlot[idx];
		if (skill == null || !skill.learnSkill)
			return false;

		return hero.skillCoolTime[idx] <= 0f;
	}
}

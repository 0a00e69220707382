/*
 * Lets a character's basic attacks try to put a crowd-control effect on their target. CastTo rolls
 * the chance first, then builds the effect class that matches ccType; each nested class sets level
 * and duration in its constructor, and its Apply runs the resistance check, CheckDispel, drawing
 * and AddBuffAttr in that order. A null result means nothing was applied.
 */
using System;
using UnityEngine;

/// <summary>
/// 평타 상태이상. Put on a character, its basic attack hits give ccType for durationTime seconds
/// with a percent chance, at the attacker's hero level.
/// </summary>
public class OnAttackController : MonoBehaviour
{
	/// <summary>
	/// With None, CastTo always returns null, so the component does nothing.
	/// </summary>
	public BasicCCType ccType = BasicCCType.None;
	public float durationTime = 3f;
	public float percent = 100f;

	public iBuffAttribute CastTo(ProtoSkill skill, CharObj attacker, CharObj target)
	{
		// The roll happens before any buff object is made, so a failed roll costs no allocation or
		// checks.
		if (ccType == BasicCCType.None || !CharObj.IsEffectResist(percent))
			return null;

		// The attacker's hero level becomes the effect level passed to SetBuffLv; ParalyzeAttr and
		// SilenceAttr compare it with the target's effectResistLevel.
		float level = attacker.baseObj.m_iHeroLevel;
		switch (ccType)
		{
		case BasicCCType.Stun:
			return new OnAttackStun(skill, attacker, target, level, durationTime).Apply();
		case BasicCCType.Paralyze:
			return new OnAttackParalyze(skill, attacker, target, level, durationTime).Apply();
		case BasicCCType.Captivate:
			return new OnAttackCaptivate(skill, attacker, target, level, durationTime).Apply();
		case BasicCCType.Silence:
			return new OnAttackSilence(skill, attacker, target, level, durationTime).Apply();
		case BasicCCType.Sleep:
			return new OnAttackSleep(skill, attacker, target, level, durationTime).Apply();
		case BasicCCType.Deportation:
			return new OnAttackDeportation(skill, attacker, target, level, durationTime).Apply();
		case BasicCCType.Freeze:
			// Freeze ignores durationTime and the hero level: DragonFreezeDebuff uses its fixed 5
			// seconds and buffData.mf_Value2, and skips CheckCrowControlApply.
			return DragonFreezeDebuff.CastToBuff(skill, attacker, target);
		case BasicCCType.Bleeding:
			// Bleeding takes no level, and its Apply skips CheckCrowControlApply.
			return new OnAttackBleeding(skill, attacker, target, durationTime).Apply();
		}
		return null;
	}

	class OnAttackStun : StunAttr
	{
		public OnAttackStun(ProtoSkill _skill, CharObj _caster, CharObj _target, float _level, float _time) : base(_skill, _caster, _target)
		{
			SetBuffLv(_skill, _level);
			// Set after the base constructor, so durationTime replaces the base class's default
			// duration.
			lifeTime = _time;
		}

		public iBuffAttribute Apply()
		{
			if (!CheckCrowControlApply() || !CheckDispel())
				return null;
			OnDrawBuff();
			effectedTarget.AddBuffAttr(this);
			return this;
		}
	}

	class OnAttackParalyze : ParalyzeAttr
	{
		public OnAttackParalyze(ProtoSkill _skill, CharObj _caster, CharObj _target, float _level, float _time) : base(_skill, _caster, _target)
		{
			SetBuffLv(_skill, _level);
			// Replaces ParalyzeAttr's 3-second default.
			lifeTime = _time;
		}

		public iBuffAttribute Apply()
		{
			// CheckCrowControlApply runs first: on a failed roll CheckDispel never runs, so an
			// existing paralyze is not refreshed either.
			if (!CheckCrowControlApply() || !CheckDispel())
				return null;
			OnDrawBuff();
			effectedTarget.AddBuffAttr(this);
			return this;
		}
	}

	class OnAttackCaptivate : CaptivateAttr
	{
		public OnAttackCaptivate(ProtoSkill _skill, CharObj _caster, CharObj _target, float _level, float _time) : base(_skill, _caster, _target)
		{
			SetBuffLv(_skill, _level);
			lifeTime = _time;
		}

		public iBuffAttribute Apply()
		{
			if (!CheckCrowControlApply() || !CheckDispel())
				return null;
			OnDrawBuff();
			effectedTarget.AddBuffAttr(this);
			return this;
		}
	}

	class OnAttackSilence : SilenceAttr
	{
		public OnAttackSilence(ProtoSkill _skill, CharObj _caster, CharObj _target, float _level, float _time) : base(_skill, _caster, _target)
		{
			SetBuffLv(_skill, _level);
			lifeTime = _time;
		}

		public iBuffAttribute Apply()
		{
			if (!CheckCrowControlApply() || !CheckDispel())
				return null;
			// OnDrawBuff runs before AddBuffAttr, so fSilenceTime is already set when the buff
			// joins the target's list.
			OnDrawBuff();
			effectedTarget.AddBuffAttr(this);
			return this;
		}
	}

	class OnAttackSleep : SleepAttr
	{
		public OnAttackSleep(ProtoSkill _skill, CharObj _caster, CharObj _target, float _level, float _time) : base(_skill, _caster, _target, 0f)
		{
			SetBuffLv(_skill, _level);
			lifeTime = _time;
		}

		public iBuffAttribute Apply()
		{
			if (!CheckCrowControlApply() || !CheckDispel())
				return null;
			OnDrawBuff();
			effectedTarget.AddBuffAttr(this);
			return this;
		}
	}

	class OnAttackDeportation : DeportationAttr
	{
		public OnAttackDeportation(ProtoSkill _skill, CharObj _caster, CharObj _target, float _level, float _time) : base(_skill, _caster, _target)
		{
			SetBuffLv(_skill, _level);
			lifeTime = _time;
		}

		public iBuffAttribute Apply()
		{
			if (!CheckCrowControlApply() || !CheckDispel())
				return null;
			OnDrawBuff();
			effectedTarget.AddBuffAttr(this);
			return this;
		}
	}

	/// <summary>
	/// 출혈: a tenth of the attacker's attack damage every second.
	/// </summary>
	class OnAttackBleeding : DoTAttr
	{
		public OnAttackBleeding(ProtoSkill _skill, CharObj _caster, CharObj _target, float _time) : base(_skill, _caster, _target)
		{
			// Takes the attacker's AttackDamage at the time of the hit together with durationTime.
			SetDotDamageInfo(_skill, _caster.baseObj.heroStatus.AttackDamage, _time, 10f);
		}

		public iBuffAttribute Apply()
		{
			if (!CheckDispel())
				return null;
			OnDrawBuff();
			effectedTarget.AddBuffAttr(this);
			return this;
		}
	}
}

/*
 * Holds permanent party buffs that add skill values to a running stat total when an ally
 * qualifies, and a comparer that orders iPhysicalAttackedBy entries by BuffIndex. It also holds
 * AOEObserver, a scene singleton that tracks removal callbacks for area effects. Effects register
 * through FillNewAOE, which alerts subscribers; Update then re-alerts each CharObj subscriber
 * facing a non-ally entry, or fires OnAllClear once the list is empty. RemoveAll clears
 * everything, while its leveled overload rolls per bullet owner before running removals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Applies to any living ally of the caster, whatever its race.
/// </summary>
public class AllTypePartyBuff : iBuffAttribute, iPartyBuffAttr
{
	protected AllTypePartyBuff(ProtoSkill _skill, CharObj _caster, CharObj _attachChar) : base(_skill, _caster, _attachChar)
	{
		isDebuff = false;
		isPermanent = true;
	}

	public bool isPartyBuff
	{ get { return true; } }

	public bool CompareAfterApply(ProtoSkill skill, CharObj attachedChar, ref float effectStatus)
	{
		// The cast to UnityEngine.Object makes the comparison use Unity's overloaded equality, so
		// destroyed objects also count as null.
		if(((UnityEngine.Object)attachedChar) == null)
			return false;
		if(attachedChar.IsDead())
			return false;

		if(!Caster.IsAllyCharacter(attachedChar))
			return false;

		// Adds the flat first skill value to the running total and reports that this buff
		// contributed.
		effectStatus += skill.skillinfo.val[0];
		return true;
	}

    /// <summary>
    /// Percentage form: incRatio 15 on baseStatus 200 adds 30. With no caster, the ally check is
    /// skipped.
    /// </summary>
    public bool CompareAfterApply(float incRatio, CharObj attachedChar, float baseStatus, ref float effectStatus)
    {
        if (((UnityEngine.Object)attachedChar) == null)
            return false;
        if (attachedChar.IsDead())
            return false;

		if (Caster != null)
		{
			if (!Caster.IsAllyCharacter(attachedChar))
				return false;
		}

        effectStatus += baseStatus * (incRatio / 100.0f);		
		return true;
    }


}

/// <summary>
/// Like AllTypePartyBuff but only for living Human allies of the caster; the two-stat overload adds
/// val[0] and val[1] to separate totals.
/// </summary>
public class HumanTypePartyBuff : iBuffAttribute, iPartyBuffAttr
{
	protected HumanTypePartyBuff(ProtoSkill _skill, CharObj _caster, CharObj _attachChar) : base(_skill, _caster, _attachChar)
	{
		isDebuff = false;
		isPermanent = true;
	}

	public bool isPartyBuff
	{ get { return true; } }

	public virtual bool CompareAfterApply(ProtoSkill skill, CharObj attachedChar, ref float effectStatus)
	{
		if(((UnityEngine.Object)attachedChar) == null)
			return false;
		if(attachedChar.IsDead() == false &&
		   attachedChar.baseObj.m_eHeroRace == eHeroRace.Human && Caster.IsAllyCharacter(attachedChar))
		{
			effectStatus += skill.skillinfo.val[0];
			return true;
		}
		return false;
	}

    public virtual bool CompareAfterApply(ProtoSkill skill, CharObj attachedChar, ref float effectStatus, ref float effectStatus2)
    {
        if (((UnityEngine.Object)attachedChar) == null)
            return false;
        if (attachedChar.IsDead() == false &&
           attachedChar.baseObj.m_eHeroRace == eHeroRace.Human && Caster.IsAllyCharacter(attachedChar))
        {
            effectStatus += skill.skillinfo.val[0];
            effectStatus2 += skill.skillinfo.val[1];
            return true;
        }
        return false;
    }
}

/// <summary>
/// Spirit counterpart, with only the single-stat check.
/// </summary>
public class SpiritTypePartyBuff : iBuffAttribute, iPartyBuffAttr
{
	protected SpiritTypePartyBuff(ProtoSkill _skill, CharObj _caster, CharObj _attachChar) : base(_skill, _caster, _attachChar)
	{
		isDebuff = false;
		isPermanent = true;
	}

	public bool isPartyBuff
	{ get { return true; } }

	public bool CompareAfterApply(ProtoSkill skill, CharObj attachedChar, ref float effectStatus)
	{
		if(((UnityEngine.Object)attachedChar) == null)
			return false;
		if(attachedChar.IsDead() == false &&
		   attachedChar.baseObj.m_eHeroRace == eHeroRace.Spirit && Caster.IsAllyCharacter(attachedChar))
		{
			effectStatus += skill.skillinfo.val[0];
			return true;
		}
		return false;
	}
}

/// <summary>
/// Devil counterpart, including the two-stat overload.
/// </summary>
public class DevilTypePartyBuff : iBuffAttribute, iPartyBuffAttr
{
	protected DevilTypePartyBuff(ProtoSkill _skill, CharObj _caster, CharObj _attachChar) : base(_skill, _caster, _attachChar)
	{
		isDebuff = false;
		isPermanent = true;
	}

	public bool isPartyBuff
	{ get { return true; } }

	public bool CompareAfterApply(ProtoSkill skill, CharObj attachedChar, ref float effectStatus)
	{
		if(((UnityEngine.Object)attachedChar) == null)
			return false;
		if(attachedChar.IsDead() == false &&
		   attachedChar.baseObj.m_eHeroRace == eHeroRace.Devil && Caster.IsAllyCharacter(attachedChar))
		{
			effectStatus += skill.skillinfo.val[0];
			return true;
		}
		return false;
	}

    public virtual bool CompareAfterApply(ProtoSkill skill, CharObj attachedChar, ref float effectStatus, ref float effectStatus2)
    {
        if (((UnityEngine.Object)attachedChar) == null)
            return false;
        if (attachedChar.IsDead() == false &&
           attachedChar.baseObj.m_eHeroRace == eHeroRace.Devil && Caster.IsAllyCharacter(attachedChar))
        {
            effectStatus += skill.skillinfo.val[0];
            effectStatus2 += skill.skillinfo.val[1];
            return true;
        }
        return false;
    }
}

/// <summary>
/// Beast counterpart, with only the single-stat check.
/// </summary>
public class BeastTypePartyBuff : iBuffAttribute, iPartyBuffAttr
{
	protected BeastTypePartyBuff(ProtoSkill _skill, CharObj _caster, CharObj _attachChar) : base(_skill, _caster, _attachChar)
	{
		isDebuff = false;
		isPermanent = true;
	}

	public bool isPartyBuff
	{ get { return true; } }

	public bool CompareAfterApply(ProtoSkill skill, CharObj attachedChar, ref float effectStatus)
	{
		if(((UnityEngine.Object)attachedChar) == null)
			return false;
		if(attachedChar.IsDead() == false &&
		   attachedChar.baseObj.m_eHeroRace == eHeroRace.Beast && Caster.IsAllyCharacter(attachedChar))
		{
			effectStatus += skill.skillinfo.val[0];
			return true;
		}
		return false;
	}
}

/// <summary>
/// Orders ascending by BuffIndex; the non-generic overload casts, so entries of any other type
/// throw.
/// </summary>
public class SortPhysicalAttackBy : System.Collections.IComparer, System.Collections.Generic.IComparer<iPhysicalAttackedBy>
{
	public SortPhysicalAttackBy()
	{

	}
	public int Compare(iPhysicalAttackedBy x, iPhysicalAttackedBy y)
	{
		return x.BuffIndex.CompareTo(y.BuffIndex);
	}

	public int Compare(object x, object y)
	{
		return Compare((iPhysicalAttackedBy)x, (iPhysicalAttackedBy)y);
	}
}

public class AOEObserver : MonoBehaviour
{
	/// <summary>
	/// Removal callbacks of live area effects; each delegate's Target, a BulletBase or a CharObj,
	/// tells which side owns the effect.
	/// </summary>
	[SerializeField]
	protected List<BulletBase.removeAction> zeroGroupList = new List<BulletBase.removeAction>();

	public delegate void SendEventDelegate();
	/// <summary>
	/// Update re-invokes only those subscribers whose target is a CharObj.
	/// </summary>
	public SendEventDelegate OnAlertsAoE;

	public delegate void RecvEventDelegate();
	public RecvEventDelegate OnAllClear;

	private bool isFilledIce = false;
	private bool isFilledTransfusionRoot = false;

	private AOEObserver() { }

	private static AOEObserver singleInstance;
	/// <summary>
	/// Lazily finds one in the scene, or creates a GameObject named _AOE_Observer that holds one.
	/// </summary>
	public static AOEObserver Instance
	{
		get
		{
			if(singleInstance == null) 
			{
				singleInstance = FindObjectOfType(typeof(AOEObserver)) as AOEObserver;     
				if(singleInstance == null)
				{
					GameObject container = new GameObject();
					singleInstance = container.AddComponent<AOEObserver>();
					container.name = "_AOE_Observer";
				}
			}
			return singleInstance;
		}
	}

	/// <summary>
	/// groupNum is not read; every action joins the same list, and all subscribers are alerted at
	/// once.
	/// </summary>
	public void FillNewAOE(int groupNum, BulletBase.removeAction action)
	{
		zeroGroupList.Add(action);
		if(OnAlertsAoE != null)
			OnAlertsAoE();
	}

	public void RemoveAll()
	{
		if(zeroGroupList != null && zeroGroupList.Count > 0)
		{
			for(int i = 0; i < zeroGroupList.Count; i++)
			{
				var remAction = zeroGroupList[i];
				// Every callback runs before the list is cleared, so this call invokes none of
				// them twice.
				remAction();
			}
			zeroGroupList.Clear();
		}
	}

	/// <summary>
	/// With removeLevel -1, each bullet effect owned by the side that targetIsPlayer selects is
	/// removed without a roll. Otherwise IsSkillActivate weighs the owner's resist plus
	/// fPerielPassiveResistLv against removeLevel.
	/// </summary>
	public void RemoveAll(bool targetIsPlayer, float removeLevel = -1.0f)
	{
		List<int> removeTarget = new List<int>();
		for(int i = 0; i < zeroGroupList.Count; i++)
		{
			var remAction = zeroGroupList[i];
			if(remAction == null)
				continue;
			if(remAction.Target is BulletBase)
			{
				BulletBase tmpBullet = remAction.Target as BulletBase;
				float removElevel = tmpBullet.attacker.effectResistLevel + tmpBullet.attacker.fPerielPassiveResistLv;
				if(tmpBullet.attacker.IsAllyCharacter(targetIsPlayer))
				{
					if(CharObj.IsSkillActivate(removElevel, removeLevel) || removeLevel == -1.0f)
					{
						CreateClearVFX(tmpBullet.gameObject, tmpBullet.attacker, 1.0f);
						removeTarget.Add(i);
					}
				}
			}
			else if(remAction.Target is CharObj)
			{
				CharObj tmpChar = remAction.Target as CharObj;
				float removElevel = tmpChar.effectResistLevel + tmpChar.fPerielPassiveResistLv;
				if(tmpChar.IsAllyCharacter(targetIsPlayer))
				{
					if(CharObj.IsSkillActivate(removElevel, removeLevel) || removeLevel == -1.0f)
					{
						CreateClearVFX(tmpChar.gameObject, tmpChar, 1.0f);
					}
				}
			}
		}
		// Recorded removals run from the highest index down, so if a callback drops its own entry,
		// the indices still pending stay valid.
		for(int i = removeTarget.Count - 1; i >= 0; i--)
		{
			zeroGroupList[removeTarget[i]]();
		}
	}

	private GameObject CreateClearVFX(GameObject removeTarget, CharObj caster, float time)
	{
		// Returns null when the prefab cannot be loaded; otherwise the effect follows the caster
		// through Fx_ParentDummy and is destroyed after time seconds.
		GameObject go_EFFgrab = Resources.Load("Prefabs/Effect/Common/Fx_Remove") as GameObject;

		if(go_EFFgrab == null)
			return null;

		GameObject effGo = Instantiate(go_EFFgrab, removeTarget.transform.position, removeTarget.transform.rotation) as GameObject;

		Fx_ParentDummy par = effGo.GetComponent<Fx_ParentDummy>();
		if(par == null)
			par = effGo.AddComponent<Fx_ParentDummy>();
		par.ParentDummy = caster.transform;
		par.ParentObj = caster as CharObj;
		DestroyObject(effGo, time);
		return effGo;
	}

	private GameObject CreateClearFailedVFX(GameObject removeTarget, CharObj caster, float time)
	{
		// Spawns HUD text under the HP canvas that follows removeTarget rather than any character.
		HudMgr hudMgr = Instantiate(BattleMgr.s_Instance.hudText.gameObject).GetComponent<HudMgr>();
		hudMgr.gameObject.transform.SetParent(BattleMgr.s_Instance.hudHpCanvas.gameObject.transform);
		hudMgr.gameObject.transform.localPosition = Vector3.zero;
		hudMgr.gameObject.transform.localScale = Vector3.one;
		
		hudMgr.charObj = null;
		hudMgr.hudDestObj = removeTarget;
		hudMgr.AddText(Translation.GetStr(2014), Color.white);
		return hudMgr.gameObject;
	}

	void Update()
	{
		// Runs every frame, so OnAllClear fires on each frame while the list stays empty.
		if(zeroGroupList.Count == 0)
		{
			if(OnAllClear != null)
				OnAllClear(); //걸려 있는 AOE가 0이라면 
		}
		else
		{
			// 유닛별로 체크한다.

			if(OnAlertsAoE == null)
				return;
			// Each subscriber is checked on its own: it is invoked only if at least one entry is
			// owned by a non-ally of its CharObj, and again on every frame while that holds.
			var arr = OnAlertsAoE.GetInvocationList();
			for(int i = 0 ; i < arr.Length ; i++)
			{
				CharObj charObj = null;
				if(arr[i].Target is CharObj)
				{
					charObj = arr[i].Target as CharObj;
				}
				if((UnityEngine.Object)charObj == null)
					continue;
				int tempCount = 0;
				if(zeroGroupList.Count != 0)
				{
					for(int j = 0; j < zeroGroupList.Count; j++)
					{
						if((zeroGroupList[j].Target is BulletBase))
						{
							BulletBase tmpBullet = zeroGroupList[j].Target as BulletBase;
							if(!tmpBullet.attacker.IsAllyCharacter(charObj))
								tempCount++;
						}
						else if(zeroGroupList[j].Target is CharObj)
						{
							CharObj tmpChar = zeroGroupList[j].Target as CharObj;
							if(!tmpChar.IsAllyCharacter(charObj))
								tempCount++;
						}
					}
				}
				if(tempCount > 0)
				{
					SendEventDelegate evn = arr[i] as SendEventDelegate;
					evn();
				}
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// 이펙트(VFX)가 붙는 버프.
/// lifeTime counts down in UpdateTimeDelta; a negative lifeTime never runs out. forceDestroy ends
/// the buff at the next tick whatever time is left. OnDrawBuff shows VfxResource, or the prefab at
/// "Prefabs/Effect/" + VFXPath, on liveVfxBone.
/// </summary>
[System.Serializable]
public class VFXBuffAttribute : iBuffAttribute
{
	public string VFXPath;
	public GameObject VfxResource;
	public GameObject liveVfx;
	public Transform liveVfxBone;

	/// <summary>
	/// 남은 시간(초). 음수면 만료되지 않는다.
	/// </summary>
	public float lifeTime;
	/// <summary>
	/// 이펙트 수명. -1 keeps the effect until the buff ends.
	/// </summary>
	public float vfxLifeTime = -1f;
	/// <summary>
	/// Delay before the effect is destroyed once the buff ends.
	/// </summary>
	public float vfxDestroyTime;
	public float deadlyVfxLifeTime = -1f;

	public bool isShowOnWorldPos;
	public bool isNeedRotation = true;
	public bool forceDestroy;

	protected VFXBuffAttribute(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget) : base(_skill, _caster, _effectedTarget)
	{
		if (_effectedTarget != null)
			liveVfxBone = _effectedTarget.transform;
	}

	public override bool IsExpired
	{
		get
		{
			if (forceDestroy)
				return true;
			return !isPermanent && lifeTime == 0f;
		}
	}

	public override void UpdateTimeDelta(float timeDelta)
	{
		if (lifeTime > 0f)
		{
			lifeTime -= timeDelta;
			if (lifeTime < 0f)
				lifeTime = 0f;
		}
	}

	/// <summary>
	/// 버프 이펙트를 출력한다. A second call replaces the effect already shown.
	/// </summary>
	protected virtual GameObject OnDrawBuff()
	{
		if (liveVfx != null)
			GameObject.Destroy(liveVfx);
		liveVfx = null;

		if (VfxResource == null && !string.IsNullOrEmpty(VFXPath))
			VfxResource = Resources.Load("Prefabs/Effect/" + VFXPath) as GameObject;
		if (VfxResource == null || liveVfxBone == null)
			return null;

		Quaternion rotation = isNeedRotation ? liveVfxBone.rotation : Quaternion.identity;
		liveVfx = GameObject.Instantiate(VfxResource, liveVfxBone.position, rotation) as GameObject;

		if (isShowOnWorldPos)
		{
			Fx_ParentDummy dummy = liveVfx.GetComponent<Fx_ParentDummy>();
			if (dummy == null)
				dummy = liveVfx.AddComponent<Fx_ParentDummy>();
			dummy.needRotation = isNeedRotation;
			dummy.ParentDummy = liveVfxBone;
			dummy.ParentObj = effectedTarget;
		}
		else
		{
			liveVfx.transform.SetParent(liveVfxBone);
		}

		if (vfxLifeTime > 0f)
			GameObject.Destroy(liveVfx, vfxLifeTime);

		return liveVfx;
	}

	public override void DeleteBuff()
	{
		forceDestroy = true;
		if (liveVfx != null)
		{
			GameObject.Destroy(liveVfx, vfxDestroyTime);
			liveVfx = null;
		}
		base.DeleteBuff();
	}
}

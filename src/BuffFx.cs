/*
 * Shows one buff or debuff marker above a character and removes it after a fixed time. BuffMgr
 * instantiates it, calls one Set overload to pick the particle start color and texture, and keeps
 * it in its list for layout. The color comes from colorKey, and the texture comes from textureKey
 * at a TextureIndex position. Update counts down duration, then unregisters the marker from its
 * manager and destroys it.
 */
using UnityEngine;

public class BuffFx : MonoBehaviour
{
	/// <summary>
	/// Values are cast to int and used as indexes into textureKey, so the array assigned in the
	/// inspector must follow this order.
	/// </summary>
	enum TextureIndex
	{
		AttackInc,
		AttackDec,
		AbilityInc,
		AbilityDec,
		ArmorInc,
		ArmorDec, 
		ResInc,
		ResDec,
		ClearBuff,
		ClearDebuff,
		ShieldBreak,
		Silence
	}

	/// <summary>
	/// Seconds the marker stays; copied into playTime at Start.
	/// </summary>
	public float duration = 1.0f;

	private float playTime;
	private ParticleSystem particle;//파티클 시스템 객체
	private ParticleSystemRenderer particleRenderer;
	public Texture[] textureKey;
	/// <summary>
	/// Index 0 is used for buffs and the clear-debuff look, index 1 for debuffs, silence and the
	/// clear-buff look.
	/// </summary>
	private Color[] colorKey = {new Color(0.23f, 0.67f, 0f, 1f), new Color(182f / 255f, 0f, 0f, 237f / 255f)};

	[HideInInspector]
	public BuffMgr parentMgr;

	/// <summary>
	/// BuffMgr calls Set right after Instantiate, before Start has run, which is why each Set
	/// caches the particle components itself.
	/// </summary>
	void Start () {//시작 함수
		playTime = duration;
		particle = transform.GetComponentInChildren<ParticleSystem> ();//파티클 컴포넌트 캐싱

	}

	/// <summary>
	/// Once playTime runs out, the marker is taken out of the manager's list before destruction, so
	/// BuffMgr.LateUpdate stops moving it.
	/// </summary>
	void Update() {//매 프레임마다 호출됨
		if (playTime > 0) {
			playTime -= Time.deltaTime;
		} else {
			if(parentMgr != null)
			{
				parentMgr.Remove (this);
			}

			DestroyObject (gameObject);
		}
	}


	/// <summary>
	/// Each Set overload caches the child ParticleSystem and its renderer on first use, records the
	/// manager, and chooses color and texture; the attribute argument only selects which overload
	/// runs.
	/// </summary>
	public void Set(iAttackCalculate attackAttr, bool isDebuff, BuffMgr mgr)
	{
		if (particle == null) {
			//파티클 컴포넌트 캐싱
			particle = transform.GetComponentInChildren<ParticleSystem> ();
		}
		
		if (particleRenderer == null) {			
			//파티클 컴포넌트 캐싱
			particleRenderer = transform.GetComponentInChildren<ParticleSystemRenderer> ();
		}

		parentMgr = mgr;

		if (!isDebuff) {
			particle.startColor = colorKey[0];
			particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.AttackInc];
		} else {
			particle.startColor = colorKey[1];
			particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.AttackDec];
		}
	}

	public void Set(iAbilityCalculate abilityAttr, bool isDebuff, BuffMgr mgr)
	{
		if (particle == null) {
			//파티클 컴포넌트 캐싱
			particle = transform.GetComponentInChildren<ParticleSystem> ();
		}
		
		if (particleRenderer == null) {			
			//파티클 컴포넌트 캐싱
			particleRenderer = transform.GetComponentInChildren<ParticleSystemRenderer> ();
		}

		parentMgr = mgr;

		if (!isDebuff) {
			particle.startColor = colorKey[0];
			particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.AbilityInc];
		} else {
			particle.startColor = colorKey[1];
			particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.AbilityDec];
		}
	}

	public void Set(iArmorCalculate armorAttr, bool isDebuff, BuffMgr mgr)
	{
		if (particle == null) {
			//파티클 컴포넌트 캐싱
			particle = transform.GetComponentInChildren<ParticleSystem> ();
		}
		
		if (particleRenderer == null) {			
			//파티클 컴포넌트 캐싱
			particleRenderer = transform.GetComponentInChildren<ParticleSystemRenderer> ();
		}

		parentMgr = mgr;

		if (!isDebuff) {
			particle.startColor = colorKey[0];
			particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.ArmorInc];
		} else {
			particle.startColor = colorKey[1];
			particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.ArmorDec];
		}
	}
	
	public void Set(iResistCalculate armorAttr, bool isDebuff, BuffMgr mgr)
	{
		if (particle == null) {
			//파티클 컴포넌트 캐싱
			particle = transform.GetComponentInChildren<ParticleSystem> ();
		}
		
		if (particleRenderer == null) {			
			//파티클 컴포넌트 캐싱
			particleRenderer = transform.GetComponentInChildren<ParticleSystemRenderer> ();
		}
		
		parentMgr = mgr;

		if (!isDebuff) {
			particle.startColor = colorKey[0];
			particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.ResInc];
		} else {
			particle.startColor = colorKey[1];
			particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.ResDec];
		}
	}

	/// <summary>
	/// Always shown as a debuff with the ResDec texture; isDebuff is not read.
	/// </summary>
	public void Set(iResistReduction armorAttr, bool isDebuff, BuffMgr mgr)
	{
		if (particle == null) {
			//파티클 컴포넌트 캐싱
			particle = transform.GetComponentInChildren<ParticleSystem> ();
		}
		
		if (particleRenderer == null) {			
			//파티클 컴포넌트 캐싱
			particleRenderer = transform.GetComponentInChildren<ParticleSystemRenderer> ();
		}
		
		parentMgr = mgr;

		particle.startColor = colorKey[1];
		particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.ResDec];
	}

	/// <summary>
	/// Both branches use the AttackInc texture; only the start color differs between buff and
	/// debuff.
	/// </summary>
	public void Set(iSubAttackCalculate attackAttr, bool isDebuff, BuffMgr mgr)
	{
		if (particle == null) {
			//파티클 컴포넌트 캐싱
			particle = transform.GetComponentInChildren<ParticleSystem> ();
		}
		
		if (particleRenderer == null) {			
			//파티클 컴포넌트 캐싱
			particleRenderer = transform.GetComponentInChildren<ParticleSystemRenderer> ();
		}
		
		parentMgr = mgr;

		if (!isDebuff) {
			particle.startColor = colorKey[0];
			particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.AttackInc];
		} else {
			particle.startColor = colorKey[1];
			particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.AttackInc];
		}
	}

	/// <summary>
	/// Silence has no buff form: it gets the debuff color and the Silence texture.
	/// </summary>
	public void Set(SilenceAttr attr, BuffMgr mgr)
	{
		if (particle == null) {
			//파티클 컴포넌트 캐싱
			particle = transform.GetComponentInChildren<ParticleSystem> ();
		}
		
		if (particleRenderer == null) {			
			//파티클 컴포넌트 캐싱
			particleRenderer = transform.GetComponentInChildren<ParticleSystemRenderer> ();
		}

		parentMgr = mgr;

		particle.startColor = colorKey[1];
		particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.Silence];
	}




	/// <summary>
	/// Removing debuffs is shown with the buff color and the ClearDebuff texture, while
	/// SetClearBuff pairs the debuff color with ClearBuff.
	/// </summary>
	public void SetClearDeBuff(BuffMgr mgr)
	{
		if (particle == null) {
			//파티클 컴포넌트 캐싱
			particle = transform.GetComponentInChildren<ParticleSystem> ();
		}
		
		if (particleRenderer == null) {			
			//파티클 컴포넌트 캐싱
			particleRenderer = transform.GetComponentInChildren<ParticleSystemRenderer> ();
		}

		parentMgr = mgr;

		particle.startColor = colorKey[0];
		particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.ClearDebuff];
	}

	public void SetClearBuff(BuffMgr mgr)
	{
		if (particle == null) {
			//파티클 컴포넌트 캐싱
			particle = transform.GetComponentInChildren<ParticleSystem> ();
		}
		
		if (particleRenderer == null) {			
			//파티클 컴포넌트 캐싱
			particleRenderer = transform.GetComponentInChildren<ParticleSystemRenderer> ();
		}

		parentMgr = mgr;

		particle.startColor = colorKey[1];
		particleRenderer.material.mainTexture = textureKey[(int)TextureIndex.ClearBuff];
	}
}

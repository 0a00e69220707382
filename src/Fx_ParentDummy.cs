/*
 * Keeps an effect object on a parent dummy transform and an owning CharObj, and removes it when
 * the dummy is gone or, during battle, when the owner is missing or dead with bDeadDestroy set.
 * Each LateUpdate mirrors the owner's state onto the cached child components: a stopped owner
 * pauses particles, Fx_Base scripts and animators, otherwise they resume and renderer layers
 * follow the owner's flags. The object then follows the dummy and hides its renderers while the
 * dummy is inactive. Update replays the particles once after the first frame, and Reset arms that
 * replay again for reuse.
 */
using UnityEngine;

/// <summary>
/// Fx_ParentDummy.cs
/// 이펙트가 파티클 하나만으로 구성되어 있지 않은 경우
/// 후행이펙트의 오너가 따로 있음(캐릭터, 탄 등등)
/// </summary>
public class Fx_ParentDummy : MonoBehaviour
{
    public bool bFixedPosition = false;
	/// <summary>
	/// Puts the effect exactly on the dummy instead of keeping the offset taken when ParentDummy
	/// was set.
	/// </summary>
	public bool bAttachOnParentDummy;
    public bool bDeadDestroy = true;

    public bool needRotation = true;
	
	Transform myTransform;

	Transform parentDummy;			// 피직이펙트가 다른 이펙트와 붙어있는 경우(MUZZLEMIDDLE에서 EFFECTS라인 두개에 붙는 머즐이펙트 등..)

	CharObj parentObj;

	bool autoDespawn = false;	
	/// <summary>
	/// Offset from the dummy, captured when ParentDummy is set.
	/// </summary>
	Vector3 deltaPos = Vector3.zero;

	ParticleSystem[] particle;
	Fx_Base[] fxScripts;
	Animator[] animator;

    MeshRenderer[] renderer;
    SkinnedMeshRenderer[] skinnedRenderer;

	TrailRenderer[] trailRenderers;

	/// <summary>
	/// Must be set after Awake, since it reads myTransform. Example: effect at (1,2,0) and dummy at
	/// (1,0,0) give deltaPos (0,2,0); when the dummy later moves to (5,0,0) the effect is placed at
	/// (5,2,0).
	/// </summary>
	public Transform ParentDummy{
		set{
            parentDummy = value;
			autoDespawn = parentDummy != null ? true : false;
			if(parentDummy != null){
				deltaPos = myTransform.position - parentDummy.position;
			}
		}
	}

	public CharObj ParentObj{
		set{
			parentObj = value;
		}
	}

	/// <summary>
	/// Caches the child components once; ones added later are not covered by the loops, and entries
	/// destroyed later are passed over through the null checks.
	/// </summary>
	void Awake(){
		myTransform = transform;
		particle = gameObject.GetComponentsInChildren<ParticleSystem>();
		fxScripts = gameObject.GetComponentsInChildren<Fx_Base>();
		animator = gameObject.GetComponentsInChildren<Animator>();
        renderer = gameObject.GetComponentsInChildren<MeshRenderer>();
        skinnedRenderer = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		trailRenderers = gameObject.GetComponentsInChildren<TrailRenderer>();
	}
	
	/// <summary>
	/// Runs after the frame's Update calls, so the effect follows where the dummy ended up this
	/// frame.
	/// </summary>
	void LateUpdate(){

#region 필요한 데이터가 없거나, 부모가 죽어있는 경우

        // Unity's null check also catches a dummy that has been destroyed, so the effect goes with
        // it.
        if (parentDummy == null)
        {
            Destroy(gameObject);
            return;
        }

        if (BattleMgr.s_Instance != null)
        {
            // These checks apply only while a battle manager exists; without one the effect is
            // never destroyed for its owner.
            if (parentObj == null || (bDeadDestroy && parentObj.IsDead()))
            {
                Destroy(gameObject);
                return;
            }

            #region 부모 캐릭터의 상태가 정지

            // While stopped, layers drop to Default except Billboard, so Special and Highlight no
            // longer apply; skinned renderers keep their current layer.
            if (parentObj.m_bStateStop)
            {
                for (int i = 0; i < particle.Length; ++i)
                {
                    ParticleSystem p = particle[i];
                    if (p == null)
                        continue;

                    if (p.gameObject.layer != LayerMask.NameToLayer("Billboard"))
                        p.gameObject.layer = LayerMask.NameToLayer("Default");

                    if (p.isPlaying)
                        p.Pause();
                }

                for (int i = 0; i < renderer.Length; ++i)
                {
                    MeshRenderer r = renderer[i];
                    if (r == null)
                        continue;

                    if (r.gameObject.layer != LayerMask.NameToLayer("Billboard"))
                        r.gameObject.layer = LayerMask.NameToLayer("Default");
                }

                for (int i = 0; i < trailRenderers.Length; ++i)
                {
                    TrailRenderer t = trailRenderers[i];
                    if (t == null)
                        continue;

                    if (t.gameObject.layer != LayerMask.NameToLayer("Billboard"))
                        t.gameObject.layer = LayerMask.NameToLayer("Default");
                }


                for (int i = 0; i < fxScripts.Length; ++i)
                {
                    Fx_Base f = fxScripts[i];
                    if (f == null)
                        continue;

                    if (f.isRunning)
                        f.isRunning = false;
                }

                for (int i = 0; i < animator.Length; ++i)
                {
                    Animator a = animator[i];
                    if (a == null)
                        continue;

                    // Only animators at speed exactly 1 are paused, and resuming only sets 0 back
                    // to 1, so an animator at another speed is left unchanged.
                    if (a.speed == 1.0f)
                        a.speed = 0.0f;
                }

            }

            #endregion

            #region 부모 캐릭터의 상태가 정지가 아님

            else
            {
                for (int i = 0; i < particle.Length; ++i)
                {
                    ParticleSystem p = particle[i];
                    if (p == null)
                        continue;

                    // Billboard is kept, then Special when the owner shows its effect, then
                    // Highlight, else Default; an owner with both flags gets Special.
                    if (p.gameObject.layer == LayerMask.NameToLayer("Billboard"))
                        p.gameObject.layer = LayerMask.NameToLayer("Billboard");
                    else if (parentObj.m_bShowEffect)
                        p.gameObject.layer = LayerMask.NameToLayer("Special");
                    else if (parentObj.m_bHighlight)
                        p.gameObject.layer = LayerMask.NameToLayer("Highlight");
                    else
                        p.gameObject.layer = LayerMask.NameToLayer("Default");

                    if (p.isPaused)
                        p.Play();
                }

                for (int i = 0; i < renderer.Length; ++i)
                {
                    MeshRenderer r = renderer[i];
                    if (r == null)
                        continue;

                    if (r.gameObject.layer == LayerMask.NameToLayer("Billboard"))
                        r.gameObject.layer = LayerMask.NameToLayer("Billboard");
                    else if (parentObj.m_bShowEffect)
                        r.gameObject.layer = LayerMask.NameToLayer("Special");
                    else if (parentObj.m_bHighlight)
                        r.gameObject.layer = LayerMask.NameToLayer("Highlight");
                    else
                        r.gameObject.layer = LayerMask.NameToLayer("Default");
                }

                for (int i = 0; i < trailRenderers.Length; ++i)
                {
                    TrailRenderer t = trailRenderers[i];
                    if (t == null)
                        continue;

                    if (t.gameObject.layer == LayerMask.NameToLayer("Billboard"))
                        t.gameObject.layer = LayerMask.NameToLayer("Billboard");
                    else if (parentObj.m_bShowEffect)
                        t.gameObject.layer = LayerMask.NameToLayer("Special");
                    else if (parentObj.m_bHighlight)
                        t.gameObject.layer = LayerMask.NameToLayer("Highlight");
                    else
                        t.gameObject.layer = LayerMask.NameToLayer("Default");
                }

                for (int i = 0; i < skinnedRenderer.Length; ++i)
                {
                    SkinnedMeshRenderer r = skinnedRenderer[i];
                    if (r == null)
                        continue;

                    if (r.gameObject.layer == LayerMask.NameToLayer("Billboard"))
                        r.gameObject.layer = LayerMask.NameToLayer("Billboard");
                    else if (parentObj.m_bShowEffect)
                        r.gameObject.layer = LayerMask.NameToLayer("Special");
                    else if (parentObj.m_bHighlight)
                        r.gameObject.layer = LayerMask.NameToLayer("Highlight");
                    else
                        r.gameObject.layer = LayerMask.NameToLayer("Default");
                }

                for (int i = 0; i < fxScripts.Length; ++i)
                {
                    Fx_Base f = fxScripts[i];
                    if (f == null)
                        continue;

                    if (!f.isRunning)
                        f.isRunning = true;
                }

                for (int i = 0; i < animator.Length; ++i)
                {
                    Animator a = animator[i];
                    if (a == null)
                        continue;

                    if (a.speed == 0.0f)
                        a.speed = 1.0f;
                }

            }

            #endregion

        }
            #endregion

        // 로딩 중일 땐 보이지 않도록
        else
        {
            // Without a battle manager only the layers are reset; pause state and owner checks are
            // left as they are.
            for (int i = 0; i < particle.Length; ++i)
            {
                ParticleSystem p = particle[i];
                if (p == null)
                    continue;

                if (p.gameObject.layer == LayerMask.NameToLayer("Billboard"))
                    p.gameObject.layer = LayerMask.NameToLayer("Billboard");
                else
                    p.gameObject.layer = LayerMask.NameToLayer("Default");
            }

            for (int i = 0; i < renderer.Length; ++i)
            {
                MeshRenderer r = renderer[i];
                if (r == null)
                    continue;

                if (r.gameObject.layer == LayerMask.NameToLayer("Billboard"))
                    r.gameObject.layer = LayerMask.NameToLayer("Billboard");
                else
                    r.gameObject.layer = LayerMask.NameToLayer("Default");
            }

            for (int i = 0; i < trailRenderers.Length; ++i)
            {
                TrailRenderer t = trailRenderers[i];
                if (t == null)
                    continue;

                if (t.gameObject.layer == LayerMask.NameToLayer("Billboard"))
                    t.gameObject.layer = LayerMask.NameToLayer("Billboard");
                else
                    t.gameObject.layer = LayerMask.NameToLayer("Default");
            }

            for (int i = 0; i < skinnedRenderer.Length; ++i)
            {
                SkinnedMeshRenderer r = skinnedRenderer[i];
                if (r == null)
                    continue;

                if (r.gameObject.layer == LayerMask.NameToLayer("Billboard"))
                    r.gameObject.layer = LayerMask.NameToLayer("Billboard");
                else
                    r.gameObject.layer = LayerMask.NameToLayer("Default");
            }
        }

        #region 위치 갱신
        if (!bFixedPosition)
		{
            Vector3 destPos = parentDummy.position;

            if (!bAttachOnParentDummy)
            {
                destPos = parentDummy.position + deltaPos;
            }

            if (myTransform.position != destPos)
            {
                myTransform.position = destPos;
            }

            if (needRotation && myTransform.rotation != parentDummy.rotation)
            {
                myTransform.rotation = parentDummy.rotation;
            }
		}

		// A null hiddenRenderers marks the visible state, so this fires only on a change. Example:
		// the dummy turns inactive with nothing hidden, true differs from false and the renderers
		// are hidden; afterwards false equals false and nothing happens until the dummy is active
		// again.
		if((hiddenRenderers == null) != parentDummy.gameObject.activeInHierarchy){
			SetDummyVisible(parentDummy.gameObject.activeInHierarchy);
		}

        #endregion

    }

	Renderer[] hiddenRenderers;

	private void SetDummyVisible(bool visible){
		if(!visible){
			// Only renderers enabled at this moment are recorded, so ones already switched off
			// elsewhere stay off when shown again.
			hiddenRenderers = System.Array.FindAll(GetComponentsInChildren<Renderer>(), r => r.enabled);
			for(int i=0; i < hiddenRenderers.Length; ++i)
				hiddenRenderers[i].enabled = false;
		}else if(hiddenRenderers != null){
			// Entries destroyed while hidden are skipped; clearing the array afterwards marks the
			// visible state again.
			for(int i=0; i < hiddenRenderers.Length; ++i)
				if(hiddenRenderers[i] != null)
					hiddenRenderers[i].enabled = true;
			hiddenRenderers = null;
		}
	}

	/// <summary>
	/// Restarts the effect in place: particles are cleared and replayed with their children, trails
	/// lose their old segments, and the one-time replay in Update is armed again.
	/// </summary>
	public void Reset(){
		for(int i=0; i < particle.Length; ++i){
			particle[i].Clear();
			particle[i].Play(true);
		}
		for(int i=0; i < trailRenderers.Length; ++i){
			if(trailRenderers[i] != null)
				trailRenderers[i].Clear();
		}
		
		instancing = false;
	}
	
	float delayTime = 0.0f;
	bool instancing = false;
	/// <summary>
	/// The first frame only adds deltaTime; the next finds delayTime above 0.001 and clears and
	/// replays every particle once. delayTime keeps growing afterwards and Reset does not clear it,
	/// so after a Reset the replay happens on the very next Update.
	/// </summary>
	void Update(){
		if(delayTime > 0.001f && !instancing){
			for(int i=0; i < particle.Length; ++i){
				particle[i].Clear(true);
				particle[i].Play(true);
			}
			delayTime = 0.0f;
			instancing = true;
		}else{
			delayTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// Places the effect at dummy plus offset right away; unlike LateUpdate it uses the offset even
	/// with bAttachOnParentDummy set, and does nothing without a dummy or with bFixedPosition.
	/// </summary>
	public void SpawnSelf(){
        if (parentDummy != null && !bFixedPosition)
        {
            Vector3 pos = parentDummy.position + deltaPos;
            if (myTransform.position != pos)
            {
                myTransform.position = pos;
            }

            if (needRotation && myTransform.rotation != parentDummy.rotation)
            {
                myTransform.rotation = parentDummy.rotation;
            }
        }
	}
}

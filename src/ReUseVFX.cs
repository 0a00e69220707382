/*
 * Manages a reusable effect that follows a character. Setting Time starts a countdown coroutine
 * that, when it runs out, resets the Fx_ParentDummy, calls releaseAction and deactivates the
 * object. LateUpdate destroys the effect once its parent is gone, and calls releaseAction early
 * when withDead is set and the parent has died. ChangeOwner moves the effect onto another
 * character's root or bone.
 */
using UnityEngine;
using System;
using System.Collections;

public class ReUseVFX : MonoBehaviour {
    public string key;      // 관리할 Key 값
	
	public bool withDead;	// true : 캐릭터가 죽으면 바로 사라지기
							// false : 캐릭터가 죽어도 사라지진 않는다.
							// 이펙트 뿐만 아니라 사운드도 마찬가지.

	public CharObj parent;
	
	private Fx_ParentDummy _fxParentDummy;
	/// <summary>
	/// Looked up lazily on first use and then cached.
	/// </summary>
	public Fx_ParentDummy fxParentDummy {
		get{
			if( _fxParentDummy == null ) 
				_fxParentDummy = GetComponent<Fx_ParentDummy>();
			return _fxParentDummy;
		}
	}

	private float _durTime = 0;
	private float releaseTime = 0;

	public System.Action<ReUseVFX> releaseAction;

	/// <summary>
	/// Only a positive value starts the release coroutine; zero or less leaves release to the
	/// parent checks in LateUpdate.
	/// </summary>
	public float Time 
	{
		set
		{
			releaseTime = value;
			_durTime = value;
			if( releaseTime > 0f ) {
				StartCoroutine( coReleaseVFX() );
            }
        }

	}

	public void ChangeOwner( CharObj newOwner ) {
		if( newOwner != null ) {
			parent = newOwner;
            fxParentDummy.ParentObj = newOwner;
            fxParentDummy.ParentDummy = newOwner.transform;
		}
	}

	public void ChangeOwner( CharObj newOwner, Transform bone ) {
		parent = newOwner;
		fxParentDummy.ParentObj = newOwner;
		fxParentDummy.ParentDummy = bone;
	}
	
	void LateUpdate()
	{
		// A missing parent destroys the object outright rather than handing it to releaseAction.
		if( parent == null ) {
            Destroy(gameObject);
			return;
		}
		
		if(BattleMgr.s_Instance != null)
		{
			if( parent == null || ( withDead && parent.IsDead() ) )
			{
                // if the character is dead, it will be released.
                if ( releaseAction != null )
                {
                    releaseAction(this);
                }
				return ;
			}
		}
	}

	public void Reset()
	{
		fxParentDummy.Reset();
	}

	IEnumerator coReleaseVFX() {
		while(true)
		{
			yield return null;
			
			// The countdown pauses while m_iFinalSkillTime is above zero and uses scaled
			// deltaTime, so slow motion stretches it.
			if(BattleMgr.s_Instance != null && BattleMgr.s_Instance.m_iFinalSkillTime > 0)
				continue;
			_durTime -= UnityEngine.Time.deltaTime;
			
			
			if(_durTime < 0)
			{
                fxParentDummy.Reset();
                if (releaseAction != null)
                {
                    releaseAction(this);
                }

                gameObject.SetActive(false);

				break;
			}
		}
	}
}

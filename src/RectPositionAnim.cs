/*
 * Moves a RectTransform's anchoredPosition3D linearly between mv3_FromPosition and mv3_ToPosition
 * over mf_AniTime seconds, one step per Update. Play and ReversPlay set the direction, and neither
 * will restart while mb_IsPlay is set. When progress reaches 1, CheckAnimation clears that flag
 * and, for Loop or PingPong, starts the next run. Loop and PingPong start by themselves on enable,
 * while None and OneShot only move after an explicit Play or ReversPlay.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Rect(UI) 용 위치 애니메이션.
/// </summary>
public class RectPositionAnim : MonoBehaviour
{
	public UIAnimationState_E m_Animation = UIAnimationState_E.None;
	
	public RectTransform mt_TargetObj;
	public Vector3		mv3_FixInitPosition;
	public Vector3		mv3_FromPosition;
	public Vector3		mv3_ToPosition;
	public float		mf_AniTime	= 0.0f;
	[HideInInspector]
	public bool			mb_IsPlay 	= false;
	
	// Animation
	private Vector3		mv3_StartPosition;
	private Vector3		mv3_TargetPosition;
	private Vector3		mv3_MoveValue;
	private float		mf_Frame;
	private float		mf_AniFrame;	
	private bool		mb_PingPongState;
	private bool		mb_Start	= false;
	
	//---------------------------------------------------
	//-- Life Cycle Callbacks
	//---------------------------------------------------
	void OnDisable()
	{
	}
	
	
	void OnEnable()
	{
		if( m_Animation == UIAnimationState_E.Loop || m_Animation == UIAnimationState_E.PingPong )
		{
			Play();	
		}	
	}
	
	//------------------------------------------------------
	//-- Method	: Play()
	//-- ~ko		: 애니매이션 실행 ( From -> To )
	//------------------------------------------------------
	public void Play()
	{
		// Calling Play mid-run has no effect: the current run must finish first, so a change of
		// direction cannot interrupt it.
		if( mb_IsPlay == true )
			return;

		mb_IsPlay			= true;
		mf_AniFrame			= 0.0f;

		mv3_StartPosition	= mv3_FromPosition;
		mv3_TargetPosition	= mv3_ToPosition;
		
		mv3_MoveValue= mv3_StartPosition - mv3_TargetPosition;

	}
	
	//------------------------------------------------------
	//-- Method	: ReversPlay()
	//-- ~ko		: 애니매이션 실행 ( To -> From )
	//------------------------------------------------------
	public void ReversPlay()
	{
		if( mb_IsPlay == true )
			return;
		
		mb_IsPlay			= true;
		mf_AniFrame			= 0.0f;
		mv3_StartPosition	= mv3_ToPosition;
		mv3_TargetPosition	= mv3_FromPosition;
		// Uses the same difference formula as Play but with the endpoints swapped, so progress 0
		// is mv3_ToPosition and progress 1 is mv3_FromPosition.
		mv3_MoveValue= mv3_StartPosition - mv3_TargetPosition;
	}
	
	void Update()
	{
		AniProcess();	
	}
	private void AniProcess()
	{
		if( mb_IsPlay == false )
			return;

		// Progress per frame is deltaTime over mf_AniTime in either branch. A 0.5 s animation at
		// 60 fps advances about 0.033 per frame, so it takes about 30 frames.
		if( mf_AniTime < 1.0f )
        {
            mf_Frame = Time.deltaTime * (1.0f / mf_AniTime);
        }
        else
        {
            mf_Frame = Time.deltaTime / mf_AniTime;
        }

        if( mf_AniFrame + mf_Frame < 1.0f )
        {
            mf_AniFrame                    += mf_Frame;
            Vector3 Value                   = mv3_MoveValue * mf_AniFrame;
			// Position is start minus mv3_MoveValue times progress. Halfway through a run from
			// (0,0,0) to (100,0,0), that is 0 - (-100 × 0.5) = 50.
			mt_TargetObj.anchoredPosition3D = new Vector3( mv3_StartPosition.x - Value.x , mv3_StartPosition.y - Value.y , mv3_StartPosition.z - Value.z );
        }
        else
        {
			// The run ends as soon as the next step would reach 1, and the object snaps to the
			// exact target instead of overshooting.
			mt_TargetObj.anchoredPosition3D = mv3_TargetPosition;
            CheckAnimation();
        }    
	}
	
	
	//------------------------------------------------------
	//-- Method	: coAnimationProcess()
	//-- ~ko		: 애니매이션 프로세스
	//------------------------------------------------------
	private IEnumerator coAnimationProcess()
    {
		mb_IsPlay 					= true;
		mf_AniFrame					= 0.0f;
		mv3_MoveValue = mv3_StartPosition -	mv3_TargetPosition;
        float frame = Time.deltaTime / mf_AniTime;
		
        while( mf_AniFrame + frame < 1.0f )
        {
            mf_AniFrame               += frame;
            Vector3 Value       = mv3_MoveValue * mf_AniFrame;
			mt_TargetObj.anchoredPosition3D      = new Vector3( mv3_StartPosition.x - Value.x , mv3_StartPosition.y - Value.y , mv3_StartPosition.z - Value.z );
            yield return null;
        }
		mt_TargetObj.anchoredPosition3D          = mv3_TargetPosition;
        CheckAnimation();
    }
	
	//------------------------------------------------------
	//-- Method	: CheckAnimation()
	//-- ~ko		: 다음 작업 체크
	//------------------------------------------------------
	private void CheckAnimation()
	{
		mb_IsPlay 			= false;
		switch( m_Animation )
		{
		case UIAnimationState_E.Loop: //-- Loop
			Play();
			break;
		case UIAnimationState_E.PingPong: //-- PingPong
			
			// Toggled before the direction is chosen: false after a forward run becomes true and
			// plays in reverse, and true after a reverse run becomes false and plays forward.
			mb_PingPongState = !mb_PingPongState;
			if( mb_PingPongState == true )
				ReversPlay();
			else
				Play();
			break;
		case UIAnimationState_E.OneShot: //-- OneShot
			break;
		}	
	}
}

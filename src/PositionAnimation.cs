/*
 * Moves a Transform's localPosition in a straight line between two points over mf_AniTime seconds,
 * one step per Update. Play runs From to To, ReversPlay runs To to From, and either call is
 * ignored while a run is in progress. When a run ends, CheckAnimation uses m_Animation to decide
 * what follows: Loop restarts forward, PingPong alternates direction, and OneShot stops. OnEnable
 * starts Loop and PingPong automatically, while other modes wait for a Play call.
 */
using UnityEngine;
using System.Collections;

public class PositionAnimation : MonoBehaviour
{
	public UIAnimationState_E m_Animation = UIAnimationState_E.None;
	public Transform	mt_TargetObj;
	public Vector3		mv3_FromPosition;
	public Vector3		mv3_ToPosition;
	public float		mf_AniTime	= 0.0f;
	[HideInInspector]
	public bool			mb_IsPlay 	= false;
	
	// Animation
	private Vector3		mv3_StartPosition;
	private Vector3		mv3_TargetPosition;
	/// <summary>
	/// Start minus target. Positions are computed as start minus this value times progress, so
	/// progress 0 gives the start and progress 1 gives the target.
	/// </summary>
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
		
		// Both branches give deltaTime divided by mf_AniTime: with mf_AniTime 2 and a 0.5 s frame,
		// the step is 0.25. A zero mf_AniTime makes the step non-finite, so the first update snaps
		// straight to the target.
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
            mf_AniFrame += mf_Frame;
            Vector3 Value       = mv3_MoveValue * mf_AniFrame;
			// Example: From (0,0,0) and To (10,0,0) give mv3_MoveValue (-10,0,0), and a step of
			// 0.25 places the object at 0 - (-2.5) = 2.5 on the first frame.
			mt_TargetObj.localPosition      = new Vector3( mv3_StartPosition.x - Value.x , mv3_StartPosition.y - Value.y , mv3_StartPosition.z - Value.z );
        }
        else
        {
			// The last step is not interpolated: the object lands exactly on the target instead of
			// stopping short.
			mt_TargetObj.localPosition               = mv3_TargetPosition;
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
			mt_TargetObj.localPosition      = new Vector3( mv3_StartPosition.x - Value.x , mv3_StartPosition.y - Value.y , mv3_StartPosition.z - Value.z );
            yield return null;
        }
        mt_TargetObj.localPosition          = mv3_TargetPosition;
        CheckAnimation();
    }
	
	//------------------------------------------------------
	//-- Method	: CheckAnimation()
	//-- ~ko		: 다음 작업 체크
	//------------------------------------------------------
	private void CheckAnimation()
	{
		// Cleared first because Play and ReversPlay return early while mb_IsPlay is true, so
		// without this a Loop or PingPong restart would do nothing.
		mb_IsPlay 			= false;
		switch( m_Animation )
		{
		case UIAnimationState_E.Loop: //-- Loop
			Play();
			break;
		case UIAnimationState_E.PingPong: //-- PingPong
			
			// mb_PingPongState starts false, so the first finished forward run flips it to true
			// and plays back, and the next flip returns to forward.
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

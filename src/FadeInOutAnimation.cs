/*
 * Slides an object between two local positions in three timed phases: in from fromPos to toPos, a
 * hold for showTime, then an optional move back out. Play starts the sequence only from the End
 * state. animState tracks the current phase, so other code can watch it or cut the hold short by
 * changing it.
 */
using UnityEngine;
using System.Collections;

public class FadeInOutAnimation : MonoBehaviour
{
    public Vector3 fromPos;
    public Vector3 toPos;	
    public float inTime;
	public float outTime;
    public float showTime;

    public bool bStartPlay;
    public bool bNoOutAnim;

    private Vector3 originPos;
	
	[HideInInspector]
	public FadeInOutState_E animState = FadeInOutState_E.End;
    	
	void Awake()
	{
		originPos = gameObject.transform.localPosition;
	}

	void OnDisable()
	{
		// Deactivation stops the coroutine, so the sequence can no longer reach End by itself.
		if (!gameObject.activeInHierarchy)
		{
			animState = FadeInOutState_E.End;
		}
	}

    void Start()
    {
        if (bStartPlay)
        {
            Play();
        }        
    }
	
	public void Play() {
		
		// Calls made while a sequence runs are ignored, so a second coroutine cannot start on top
		// of the first.
		if(animState != FadeInOutState_E.End){
			return;
		}
		
		animState = FadeInOutState_E.InStart;
		EpicTales.s_Instance.m_audioBoxMgr.PlayUI2Sound(12, -1, false);
		StartCoroutine(CoPlayFIOAnimation());		
	}
	
	IEnumerator CoPlayFIOAnimation() {
		
		gameObject.transform.localPosition = fromPos;
        // Points from toPos to fromPos, so subtracting distVec times progress moves toward toPos;
        // with fromPos (0,100,0) and toPos (0,0,0), progress 0.5 places the object at (0,50,0).
        Vector3 distVec = fromPos - toPos;
        float inFps = 0.0f;
        float animTime = 0.0f;
				
		// Stops once the next step, estimated from the previous frame's increment, would reach 1;
		// the line after the loop then places the object at toPos exactly.
		while (animTime + inFps < 1.0f) {
			
			// Deactivating the object ends the coroutine; OnDisable returns animState to End.
			if(!gameObject.activeSelf){
				yield break;
			}			
			
			if(inTime < 1.0f){
				// Unscaled delta time ignores game-speed scaling, including a timeScale of 0.
				inFps = Time.unscaledDeltaTime * (1.0f / inTime);
			}else{
                inFps = Time.unscaledDeltaTime / inTime;
			}
				
			animTime += inFps;
			Vector3 moveVec = distVec * animTime;
			gameObject.transform.localPosition = fromPos - moveVec;
					
			yield return null;
		}
		
		gameObject.transform.localPosition = toPos;
        animState = FadeInOutState_E.ShowStart;
        float waitTime = 0.0f;
        while (waitTime < showTime)
        {            
            if (!gameObject.activeSelf)
            {
                yield break;
            }   

            // Any outside change of animState during the hold ends the wait early and goes
            // straight to the out phase.
            if (animState != FadeInOutState_E.ShowStart)
            {
                break;
            }

            waitTime += Time.unscaledDeltaTime;            
            yield return null;
        }

        if (!bNoOutAnim)
        {
            animState = FadeInOutState_E.OutStart;
            animTime = 0.0f;
            // Reversed so that subtracting from toPos moves back toward fromPos.
            distVec *= -1.0f;
            float outFps = 0.0f;
            while (animTime + outFps < 1.0f)
            {
                if (!gameObject.activeSelf)
                {
                    yield break;
                }

                if (outFps < 1.0f)
                {
                    outFps = Time.unscaledDeltaTime * (1.0f / outTime);
                }
                else
                {
                    outFps = Time.unscaledDeltaTime / outTime;
                }

                animTime += outFps;
                Vector3 moveVec = distVec * animTime;
                gameObject.transform.localPosition = toPos - moveVec;

                yield return null;
            }

            // Ends the out phase exactly where the in phase began.
            gameObject.transform.localPosition = fromPos;
        }

		// With bNoOutAnim the object stays at toPos, but the state still returns to End, so Play
		// can run again.
		animState = FadeInOutState_E.End;
	}
}

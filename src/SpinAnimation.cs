/*
 * Spins mt_Target around its local Z axis, one full turn every mf_Time seconds, using either
 * scaled frame time or real time.
 */
using UnityEngine;

public class SpinAnimation : MonoBehaviour
{
	public Transform	mt_Target;
	public float		mf_Time;
    public bool         useRealTime = false;

	private float		mf_Frame;
	private float lastRealTime;

	//--------------------------------------------------------------------
	void OnEnable()
	{
		lastRealTime = TimeManager.realtimeSinceStartup;
	}

	//--------------------------------------------------------------------
	void Update()
	{
		SpinAni();
	}

	//--------------------------------------------------------------------
	private void SpinAni()
	{
        if (useRealTime == true)
        {
            // lastRealTime still updates below while timeScale is 0, so real time spent paused is
            // dropped rather than added on resume.
            if (Time.timeScale > 0.0f)
            {
                mf_Frame += (TimeManager.realtimeSinceStartup - lastRealTime) / mf_Time;
            }
        }
        else
        {
            mf_Frame += Time.deltaTime / mf_Time;
        }
        lastRealTime = TimeManager.realtimeSinceStartup;
        // Wraps progress to 0 after a full turn, and any overshoot past 1 is discarded.
        if (mf_Frame >= 1.0f) mf_Frame = 0.0f;
		mt_Target.localEulerAngles = new Vector3( 0.0f,0.0f,360.0f * mf_Frame);
	}
}

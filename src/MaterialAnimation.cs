/*
 * Animates the "_Intensity" float of a Material between two values over a set duration, using the
 * same Play, Update, AniProcess and CheckAni cycle as the alpha fades. Progress goes from 0 to 1
 * per pass, and the value written is the pass start plus progress times delta. At 1 the pass
 * loops, reverses or stops. Every renderer using this same Material instance sees the change.
 */
using UnityEngine;

public class MaterialAnimation : MonoBehaviour
{
    public UIAnimationState_E m_Animation;
    public Material m_Target;
    public float mf_FromValue;
    public float mf_ToValue;
    public float mf_SpeedTime;
    public bool mb_AlwaysPlay;
    public bool mb_OnShotStartAutoPlay;

    float mf_FrameTime;
    bool mb_Start;
    float mf_DirValue;
    float mf_TargetValue;

    // Use this for initialization
    void Start()
    {
        switch (m_Animation)
        {
            case UIAnimationState_E.Loop:
                {
                    mf_TargetValue = mf_FromValue;
                    mb_AlwaysPlay = true;
                }
                break;

            case UIAnimationState_E.PingPong:
                {
                    mb_AlwaysPlay = true;
                    mf_TargetValue = mf_FromValue;
                }
                break;

            case UIAnimationState_E.OneShot:
                {
                    // Set before Play so the pass start is already in place for the auto-played
                    // pass; Play itself only resets progress and the written value.
                    mf_TargetValue = mf_FromValue;
                    if (mb_OnShotStartAutoPlay)
                        Play(UIAnimationState_E.OneShot, false);

                    mb_AlwaysPlay = false;
                }
                break;

        }

        mf_DirValue = mf_ToValue - mf_FromValue;

        // Written after any auto-play, so a OneShot without auto-play waits at mf_FromValue.
        m_Target.SetFloat("_Intensity", mf_FromValue);
    }

    public void Play(UIAnimationState_E ani = UIAnimationState_E.OneShot, bool isAlways = false)
    {
        m_Animation = ani;
        mb_Start = true;
        mb_AlwaysPlay = isAlways;
        mf_FrameTime = 0.0f;
        // Only Start and the PingPong branch of CheckAni set the pass start and direction.
        m_Target.SetFloat("_Intensity", mf_FromValue);
    }

    public void Stop()
    {
        mb_Start = false;
        mb_AlwaysPlay = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (mb_AlwaysPlay || mb_Start)
        {
            AniProcess();
        }
    }

    void CheckAni()
    {
        switch (m_Animation)
        {
            case UIAnimationState_E.Loop:
                {
                    mf_FrameTime = 0.0f;
                }
                break;

            case UIAnimationState_E.PingPong:
                {
                    // The value read back from the material picks the next direction; after a
                    // 0-to-2 pass the next one starts at 2 with delta -2.
                    if (m_Target.GetFloat("_Intensity") == mf_ToValue)
                    {
                        mf_DirValue = mf_FromValue - mf_ToValue;
                        mf_TargetValue = mf_ToValue;
                    }
                    else if (m_Target.GetFloat("_Intensity") == mf_FromValue)
                    {
                        mf_DirValue = mf_ToValue - mf_FromValue;
                        mf_TargetValue = mf_FromValue;
                    }

                    mf_FrameTime = 0.0f;
                }
                break;

            case UIAnimationState_E.OneShot:
                {
                    Stop();
                }
                break;
        }
    }

    void AniProcess()
    {
        if (mf_SpeedTime < 1.0f)
        {
            // Adds deltaTime / mf_SpeedTime in either branch; with mf_SpeedTime 0.25, a pass lasts
            // a quarter second of scaled time.
            mf_FrameTime += Time.deltaTime * (1.0f / mf_SpeedTime);
        }
        else
        {
            mf_FrameTime += Time.deltaTime / mf_SpeedTime;
        }

        m_Target.SetFloat("_Intensity", mf_TargetValue + mf_FrameTime * mf_DirValue);

        if (mf_FrameTime >= 1.0f)
        {
            // Clamps progress and rewrites the end value, so CheckAni reads the pass end rather
            // than an overshoot.
            mf_FrameTime = 1.0f;
            m_Target.SetFloat("_Intensity", mf_TargetValue + mf_FrameTime * mf_DirValue);
            CheckAni();
        }
    }
}

/*
 * Fades a CanvasGroup's alpha between two values over a set duration, using the same Play, Update,
 * AniProcess and CheckAni cycle as the Graphic fade. It also exposes mb_isPlay so other code can
 * tell whether it is running. Play here also resets the pass start and direction, so each Play
 * begins a forward pass from mf_FromAlpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasGroupAlphaAnimation : MonoBehaviour
{
    public UIAnimationState_E   m_Animation;
    public CanvasGroup          m_Target;
    public float                mf_FromAlpha;
    public float                mf_ToAlpha;
    public float                mf_SpeedTime;
    public bool                 mb_AlwaysPlay;
    public bool                 mb_OnShotStartAutoPlay;

    /// <summary>
    /// Set true by Play, and by Start for Loop and PingPong; set false by Stop, including the Stop
    /// that ends a OneShot pass.
    /// </summary>
    public bool                 mb_isPlay = false;                  // 외부에서 확인하기 위한 Bool

    float           mf_FrameTime;
    bool            mb_Start;
    float           mf_DirValue;
    float           mf_TargetValue;

    // Use this for initialization
    void Start()
    {
        switch (m_Animation)
        {
            case UIAnimationState_E.Loop:
                {
                    mf_TargetValue = mf_FromAlpha;
                    mb_AlwaysPlay = true;
                    mb_isPlay = true;
                }
                break;

            case UIAnimationState_E.PingPong:
                {
                    mb_AlwaysPlay = true;
                    mb_isPlay = true;
                    mf_TargetValue = mf_FromAlpha;
                }
                break;

            case UIAnimationState_E.OneShot:
                {
                    // Play sets mf_TargetValue and mf_DirValue itself, so the assignments after it
                    // write the same values again.
                    if (mb_OnShotStartAutoPlay)
                        Play(UIAnimationState_E.OneShot, false);

                    mb_AlwaysPlay = false;
                    mf_TargetValue = mf_FromAlpha;
                }
                break;
        }

        mf_DirValue = mf_ToAlpha - mf_FromAlpha;

        // Applies the starting alpha even when nothing plays, e.g. a OneShot without auto-play
        // waits at mf_FromAlpha until Play is called.
        m_Target.alpha = mf_FromAlpha;
    }

    public void Play(UIAnimationState_E ani = UIAnimationState_E.OneShot, bool isAlways = false)
    {
        m_Animation = ani;
        mb_Start = true;
        mb_AlwaysPlay = isAlways;
        mf_FrameTime = 0.0f;

        m_Target.alpha = mf_FromAlpha;
        // Resetting these makes the pass run forward even if a PingPong had reversed direction.
        mf_TargetValue = mf_FromAlpha;
        mf_DirValue = mf_ToAlpha - mf_FromAlpha;
        mb_isPlay = true;
    }

    public void Stop()
    {
        mb_Start = false;
        mb_AlwaysPlay = false;
        mb_isPlay = false;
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
                    // After a clamped forward pass the alpha equals the to value, so the next pass
                    // starts there and runs back toward mf_FromAlpha.
                    if (m_Target.alpha == mf_ToAlpha)
                    {
                        mf_DirValue = mf_FromAlpha - mf_ToAlpha;
                        mf_TargetValue = mf_ToAlpha;
                    }
                    else if (m_Target.alpha == mf_FromAlpha)
                    {
                        mf_DirValue = mf_ToAlpha - mf_FromAlpha;
                        mf_TargetValue = mf_FromAlpha;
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
            // Each frame adds deltaTime / mf_SpeedTime in both branches; with mf_SpeedTime 2, a
            // pass takes 2 seconds of scaled time.
            mf_FrameTime += Time.deltaTime * (1.0f / mf_SpeedTime);
        }
        else
        {
            mf_FrameTime += Time.deltaTime / mf_SpeedTime;
        }

        m_Target.alpha = mf_TargetValue + mf_FrameTime * mf_DirValue;

        if (mf_FrameTime >= 1.0f)
        {
            // Clamping to 1 writes the exact pass end value before CheckAni picks the next step.
            mf_FrameTime = 1.0f;
            m_Target.alpha = mf_TargetValue + mf_FrameTime * mf_DirValue;
            CheckAni();
        }
    }
}

/*
 * Fades the alpha of one UI Graphic, or of every Graphic collected under a target object, from a
 * start value to an end value over a set duration. Start or Play puts the alpha at the start
 * value. Each Update then calls AniProcess, which advances a 0-to-1 progress value and writes the
 * pass start plus progress times delta as the alpha. When progress reaches 1, CheckAni restarts
 * the pass (Loop), reverses it (PingPong) or stops (OneShot). Every write checks m_Target first,
 * so the child list is used only when no single Graphic is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaAnimation : MonoBehaviour
{
    public UIAnimationState_E m_Animation;
    public Graphic m_Target;
    public GameObject m_TargetObj;
    public float mf_FromAlpha;
    public float mf_ToAlpha;
    public float mf_SpeedTime;
    /// <summary>
    /// Either this or mb_Start keeps Update animating; Start forces it true for Loop and PingPong
    /// and false for OneShot.
    /// </summary>
    public bool mb_AlwaysPlay;
    public bool mb_OnShotStartAutoPlay;

    float         mf_FrameTime;
    bool          mb_Start;
    /// <summary>
    /// Signed alpha change over one pass; PingPong flips its sign at each end, e.g. 0.2 to 0.8
    /// gives +0.6 forward and -0.6 back.
    /// </summary>
    float         mf_DirValue;
    /// <summary>
    /// Alpha at the start of the current pass; progress times mf_DirValue is added to it.
    /// </summary>
    float         mf_TargetValue;
    Graphic[]     m_TargetList;

    void Awake()
    {
        if (m_TargetObj)
        {
            // Collected once, so Graphics added under m_TargetObj later are not animated, and
            // children inactive at this point are skipped by the default call.
            m_TargetList = m_TargetObj.GetComponentsInChildren<Graphic>();
        }
    }

    // Use this for initialization
    void Start()
    {
        switch (m_Animation)
        {
            case UIAnimationState_E.Loop:
            case UIAnimationState_E.PingPong:
                {
                    mb_AlwaysPlay = true;
                }
                break;

            case UIAnimationState_E.OneShot:
                {
                    // Play runs before mb_AlwaysPlay is cleared below, so an auto-played OneShot
                    // keeps running on mb_Start alone.
                    if (mb_OnShotStartAutoPlay)
                        Play(UIAnimationState_E.OneShot, false);

                    mb_AlwaysPlay = false;
                }
                break;

        }

        // Play leaves these two as they are; only Start and the PingPong branch of CheckAni set
        // them.
        mf_TargetValue = mf_FromAlpha;
        mf_DirValue = mf_ToAlpha - mf_FromAlpha;

        if (m_Target)
        {
            m_Target.color = new Color(m_Target.color.r, m_Target.color.g, m_Target.color.b, mf_FromAlpha);
        }
        else if (m_TargetObj)
        {
            for (int i = 0; i < m_TargetList.Length; ++i)
            {
                m_TargetList[i].color = new Color(m_TargetList[i].color.r, m_TargetList[i].color.g, m_TargetList[i].color.b, mf_FromAlpha);
            }
        }
    }

    public void Play(UIAnimationState_E ani = UIAnimationState_E.OneShot, bool isAlways = false)
    {
        m_Animation = ani;
        mb_Start = true;
        mb_AlwaysPlay = isAlways;
        mf_FrameTime = 0.0f;

        if (m_Target)
        {
            m_Target.color = new Color(m_Target.color.r, m_Target.color.g, m_Target.color.b, mf_FromAlpha);
        }
        else if (m_TargetObj)
        {
            for (int i = 0; i < m_TargetList.Length; ++i)
            {
                m_TargetList[i].color = new Color(m_TargetList[i].color.r, m_TargetList[i].color.g, m_TargetList[i].color.b, mf_FromAlpha);
            }
        }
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
                    // Loop only resets progress, so the next frame starts again from the pass's
                    // start alpha.
                    mf_FrameTime = 0.0f;
                }
                break;

            case UIAnimationState_E.PingPong:
                {
                    Graphic TempTarget = null;

                    if (m_Target)
                    {
                        TempTarget = m_Target;
                    }
                    else if (m_TargetObj)
                    {
                        if (m_TargetList.Length > 0)
                        {
                            TempTarget = m_TargetList[0];
                        }
                    }

                    // Only the first Graphic's alpha is read, since all of them were written with
                    // the same value; if it matches neither end value, the direction is left
                    // unchanged.
                    if (TempTarget.color.a == mf_ToAlpha)
                    {
                        mf_DirValue = mf_FromAlpha - mf_ToAlpha;
                        mf_TargetValue = mf_ToAlpha;
                    }
                    else if (TempTarget.color.a == mf_FromAlpha)
                    {
                        mf_DirValue = mf_ToAlpha - mf_FromAlpha;
                        mf_TargetValue = mf_FromAlpha;
                    }

                    mf_FrameTime = 0.0f;
                }
                break;

            case UIAnimationState_E.OneShot:
                {
                    // Stop clears both flags so Update stops calling AniProcess, and the alpha
                    // stays at the end value.
                    Stop();
                }
                break;
        }
    }

    void AniProcess()
    {
        if (mf_SpeedTime < 1.0f)
        {
            // Both branches add deltaTime divided by mf_SpeedTime, so a pass lasts mf_SpeedTime
            // seconds of scaled time; with 0.5, a 0.016 s frame adds 0.032.
            mf_FrameTime += Time.deltaTime * (1.0f / mf_SpeedTime);
        }
        else
        {
            mf_FrameTime += Time.deltaTime / mf_SpeedTime;
        }

        if (m_Target)
        {
            // Progress can pass 1 on the last frame; the block below clamps it and writes the
            // exact end alpha.
            m_Target.color = new Color(m_Target.color.r, m_Target.color.g, m_Target.color.b, mf_TargetValue + mf_FrameTime * mf_DirValue);
        }
        else if (m_TargetObj)
        {
            for (int i = 0; i < m_TargetList.Length; ++i)
            {
                m_TargetList[i].color = new Color(m_TargetList[i].color.r, m_TargetList[i].color.g, m_TargetList[i].color.b, mf_TargetValue + mf_FrameTime * mf_DirValue);
            }
        }

        if (mf_FrameTime >= 1.0f)
        {
            // Clamping makes the written alpha the pass's end value, which the PingPong branch of
            // CheckAni compares against mf_FromAlpha and mf_ToAlpha.
            mf_FrameTime = 1.0f;

            if (m_Target)
            {
                m_Target.color = new Color(m_Target.color.r, m_Target.color.g, m_Target.color.b, mf_TargetValue + mf_FrameTime * mf_DirValue);
            }
            else if (m_TargetObj)
            {
                for (int i = 0; i < m_TargetList.Length; ++i)
                {
                    m_TargetList[i].color = new Color(m_TargetList[i].color.r, m_TargetList[i].color.g, m_TargetList[i].color.b, mf_TargetValue + mf_FrameTime * mf_DirValue);
                }
            }

            CheckAni();
        }
    }
}

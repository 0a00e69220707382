/*
 * Plays background music and several channels of UI, button, hit and final sounds, each through
 * its own AudioSource, loading clips from PathAudioClip arrays by caller-supplied index. Starting
 * music and the filter sweep depends on one flag on EpicTales.s_Instance, and starting the other
 * sounds on another. Volume fades run as coroutines timed by TimeManager.realtimeSinceStartup, and
 * all of these fade loops share the single lastRealTime field. The high-pass and low-pass filters
 * rest at their open settings (minimum high cutoff, maximum low cutoff) except while CoAHPFControl
 * sweeps them back from a muffled state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioBoxMgr : MonoBehaviour
{
    public AudioSource m_BGM;
    public AudioSource m_UISound;
    public AudioSource m_UI2Sound;
    public AudioSource m_UILoopSound;
    public AudioSource m_ButtonSound;
    public AudioSource m_HitSound;
    public AudioSource m_FinalSound;

    public PathAudioClip[] m_PathBgmClip;
    public PathAudioClip[] m_PathUISoundClip;
    public PathAudioClip[] m_PathUIPopupSoundClip;
    public PathAudioClip[] m_PathUISceneSoundClip;
    public PathAudioClip[] m_PathUIPlaySoundClip;
    public PathAudioClip[] m_PathUILoopSoundClip;

    /// <summary>
    /// Indexed directly by the eButtonSoundType value in PlayButtonSound, but one-based in
    /// GetUISoundAudioClip.
    /// </summary>
    public PathAudioClip[] m_UIButtonSound = new PathAudioClip[3];
   
    public AudioHighPassFilter AHPF;
    public AudioLowPassFilter ALPF;

    public float battleVolume = 0.5f;
    public float hitVolume = 0.5f;
    public float attackVolume = 0.5f;
    public float finalVolume = 0.5f;

    /// <summary>
    /// Target music volume: fades ramp toward it and ducking drops the music to a fifth of it.
    /// </summary>
    public float BgmVolumn;

    /// <summary>
    /// Real time at the previous step of whichever fade loop ran last; each loop subtracts it from
    /// the current time to size its volume step.
    /// </summary>
    private float lastRealTime;

    /// <summary>
    /// Handle of the running music fade-out, kept so PlayBgm can cancel it.
    /// </summary>
    private Coroutine m_StopBgmCo;

    /// <summary>
    /// Sweep range for the high-pass cutoff; the minimum is the resting value.
    /// </summary>
    public float minHighCutoffFrequency = 10;
    public float maxHighCutoffFrequency = 1000;

    /// <summary>
    /// Sweep range for the low-pass cutoff; the maximum is the resting value.
    /// </summary>
    public float minLowCutoffFrequency = 1000;
    public float maxLowCutoffFrequency = 5000;

    private void Awake()
    {
        m_HitSound.volume = hitVolume;
        m_FinalSound.volume = finalVolume;
        // Both filters start open, so the music plays unfiltered.
        AHPF.cutoffFrequency = minHighCutoffFrequency;
        ALPF.cutoffFrequency = maxLowCutoffFrequency;
    }


    public void PlayBgm( int idx, bool bLoop = true)
    {
        if (!EpicTales.s_Instance.m_bBgmSoundPaly)
        {
            return;
        }
        // Indices past the end of m_PathBgmClip are ignored; negative ones are not checked.
        if (m_PathBgmClip.Length > idx)
        {
            // A pending fade-out is cancelled; otherwise it would keep lowering the volume of the
            // track started below.
            if (m_StopBgmCo != null)
            {
                StopCoroutine(m_StopBgmCo);
                m_StopBgmCo = null;
            }
            // The title theme loads from Resources instead of from its m_PathBgmClip entry.
            if (idx == (int)eBGMList.BGM_TITLE)
            {
                StartCoroutine(CrossFadeInternal(m_BGM, Resources.Load("Sound/BGM/TitleTheme") as AudioClip,
                1.0f, bLoop));
            }
            else
            {
                StartCoroutine(CrossFadeInternal(m_BGM, m_PathBgmClip[idx].GetBundleValue(),
               1.0f, bLoop));
            }
        }
    }

    /// <summary>
    /// 여러 화면에서 사용하여, 배경 재생중인 음악을 멈출때 사용합니다.
    /// </summary>
    public void StopBgmSound(bool dontFadeIn = false)
    {
        // The handle is kept so a later PlayBgm can stop this fade.
        m_StopBgmCo = StartCoroutine(CrossFadeStopBgmSound(dontFadeIn));
    }
    IEnumerator CrossFadeStopBgmSound(bool dontFadeIn = false)
    {
        if (m_BGM.isPlaying)
        {
            if (!dontFadeIn)
            {
                lastRealTime = TimeManager.realtimeSinceStartup;
                while (m_BGM.volume > 0.0f)
                {
                    yield return null;
                    // Volume drops by the elapsed real seconds with no scaling, so a full volume
                    // of 1.0 fades out in about one second.
                    m_BGM.volume -= TimeManager.realtimeSinceStartup - lastRealTime;
                    lastRealTime = TimeManager.realtimeSinceStartup;
                }
            }
            m_BGM.volume = 0.0f;
            m_BGM.Stop();
            m_BGM.clip = null;
        }
    }

    /// <summary>
    /// Stops whatever is playing, resets both filters and starts the new clip at zero, or at
    /// BgmVolumn when dontFadeIn. It then raises the volume by elapsed time divided by time,
    /// reaching BgmVolumn after BgmVolumn times time seconds: with time 1 and BgmVolumn 0.8, about
    /// 0.8 seconds.
    /// </summary>
    IEnumerator CrossFadeInternal(AudioSource source, AudioClip clip, float time, bool bLoop, bool dontFadeIn = false)
    {
        source.loop = bLoop;

        if (source.isPlaying)
        {
            source.Stop();
        }

        source.clip = clip;
        source.volume = dontFadeIn ? BgmVolumn : 0.0f;
        AHPF.cutoffFrequency = minHighCutoffFrequency;
        ALPF.cutoffFrequency = maxLowCutoffFrequency;
        source.Play();

        lastRealTime = TimeManager.realtimeSinceStartup;
        while (source.volume < BgmVolumn)
        {
            yield return null;
            source.volume += (TimeManager.realtimeSinceStartup - lastRealTime) / time;
            lastRealTime = TimeManager.realtimeSinceStartup;
        }

        // The last step usually overshoots the target, so the volume is set to it exactly.
        source.volume = BgmVolumn;

    }

    /// <summary>
    /// Same ramp as CrossFadeInternal, but it leaves loop and the filters alone and does not set
    /// BgmVolumn exactly at the end.
    /// </summary>
    IEnumerator FadeIn(AudioSource source, AudioClip clip, float time)
    {
        source.clip = clip;
        source.volume = 0.0f;
        source.Play();

        lastRealTime = TimeManager.realtimeSinceStartup;
        while (source.volume < BgmVolumn)
        {
            yield return null;
            source.volume += (TimeManager.realtimeSinceStartup - lastRealTime) / time;
            lastRealTime = TimeManager.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// Lowers the volume by elapsed real time divided by time, then stops the source and clears its
    /// clip. A source that is not playing is left untouched.
    /// </summary>
    IEnumerator FadeOut(AudioSource source, float time)
    {
        if (source.isPlaying)
        {
            lastRealTime = TimeManager.realtimeSinceStartup;
            while (source.volume > 0.0f)
            {
                yield return null;
                source.volume -= (TimeManager.realtimeSinceStartup - lastRealTime) / time;
                lastRealTime = TimeManager.realtimeSinceStartup;
            }

            source.Stop();
            source.clip = null;
        }

    }

    /// <summary>
    /// A soundType of -1, or any value the switch does not match, plays from m_PathUISoundClip.
    /// </summary>
    public void PlayUISound(int idx, int soundType = -1, bool bgmDown = false)
    {
        if (!EpicTales.s_Instance.m_bEnvSoundPaly)
        {
            return;
        }

        StartCoroutine(CoPlayUISound(m_UISound, idx, soundType, bgmDown));
    }

    IEnumerator CoPlayUISound(AudioSource source, int idx, int soundType, bool bgmDown)
    {
        if (bgmDown)
        {
            // Ducks the music to 20 percent; for example, BgmVolumn 0.5 becomes 0.1.
            if (m_BGM.isPlaying || m_BGM.volume > 0.0f)
            {
                m_BGM.volume = BgmVolumn * 0.2f;
            }
        }

        switch (soundType)
        {
            case (int)eSOUNDTYPE.eSOUNDTYPE_POPUP:
                source.clip = m_PathUIPopupSoundClip[idx].GetBundleValue();
                break;
            case (int)eSOUNDTYPE.eSOUNDTYPE_SCENE:
                source.clip = m_PathUISceneSoundClip[idx].GetBundleValue();
                break;
            // The skill type plays from m_PathUIPlaySoundClip.
            case (int)eSOUNDTYPE.eSOUNDTYPE_SkILL:
                source.clip = m_PathUIPlaySoundClip[idx].GetBundleValue();
                break;
            default:
                source.clip = m_PathUISoundClip[idx].GetBundleValue();
                break;
        }
                
        
                source.Play();
        
        // Only when ducking does the coroutine wait for the clip to end, then raise the music by
        // one volume unit per real second. Going from 0.1 back to 0.5 takes about 0.4 seconds.
        if (bgmDown)
        {
            while (source.isPlaying)
                yield return null;

            lastRealTime = TimeManager.realtimeSinceStartup;
            while (m_BGM.volume < BgmVolumn)
            {
                yield return null;
                m_BGM.volume += TimeManager.realtimeSinceStartup - lastRealTime;
                lastRealTime = TimeManager.realtimeSinceStartup;
            }
            m_BGM.volume = BgmVolumn;
            source.Stop();
        }


    }

    public void StopUISound()
    {
        if (m_UISound.isPlaying)
        {
            m_UISound.Stop();
            m_UISound.clip = null;
        }
    }

    /// <summary>
    /// Behaves like PlayUISound but on the separate m_UI2Sound source, so two UI sounds can
    /// overlap.
    /// </summary>
    public void PlayUI2Sound(int idx, int soundType = -1, bool bgmDown = false)
    {
        if (!EpicTales.s_Instance.m_bEnvSoundPaly)
        {
            return;
        }

        StartCoroutine(CoPlayUI2Sound(m_UI2Sound, idx, soundType, bgmDown));
    }

    IEnumerator CoPlayUI2Sound(AudioSource source, int idx, int soundType, bool bgmDown)
    {
        if (bgmDown)
        {
            if (m_BGM.isPlaying || m_BGM.volume > 0.0f)
            {
                m_BGM.volume = BgmVolumn * 0.2f;
            }
        }

        switch (soundType)
        {
            case (int)eSOUNDTYPE.eSOUNDTYPE_POPUP:
                source.clip = m_PathUIPopupSoundClip[idx].GetBundleValue();
                break;
            case (int)eSOUNDTYPE.eSOUNDTYPE_SCENE:
                source.clip = m_PathUISceneSoundClip[idx].GetBundleValue();
                break;
            case (int)eSOUNDTYPE.eSOUNDTYPE_SkILL:
                source.clip = m_PathUIPlaySoundClip[idx].GetBundleValue();
                break;
            default:
                source.clip = m_PathUISoundClip[idx].GetBundleValue();
                break;
        }

        source.Play();

        if (bgmDown)
        {
            while (source.isPlaying)
                yield return null;

            lastRealTime = TimeManager.realtimeSinceStartup;
            while (m_BGM.volume < BgmVolumn)
            {
                yield return null;
                m_BGM.volume += TimeManager.realtimeSinceStartup - lastRealTime;
                lastRealTime = TimeManager.realtimeSinceStartup;
            }
            m_BGM.volume = BgmVolumn;
            source.Stop();
        }
    }

    public void StopUI2Sound()
    {
        if (m_UI2Sound.isPlaying)
        {
            m_UI2Sound.Stop();
            m_UI2Sound.clip = null;
        }
    }

    public void PlayFinalSound(int idx, int soundType = -1, bool bgmDown = false)
    {
        if (!EpicTales.s_Instance.m_bEnvSoundPaly)
        {
            return;
        }

        // Runs the same coroutine as PlayUISound, with m_FinalSound as the source.
        StartCoroutine(CoPlayUISound(m_FinalSound, idx, soundType, bgmDown));
    }

    /// <summary>
    /// Repeats the steps of CoPlayUISound for the given source.
    /// </summary>
    IEnumerator CoPlayFinalSound(AudioSource source, int idx, int soundType, bool bgmDown)
    {
        if (bgmDown)
        {
            if (m_BGM.isPlaying || m_BGM.volume > 0.0f)
            {
                m_BGM.volume = BgmVolumn * 0.2f;
            }
        }

        switch (soundType)
        {
            case (int)eSOUNDTYPE.eSOUNDTYPE_POPUP:
                source.clip = m_PathUIPopupSoundClip[idx].GetBundleValue();
                break;
            case (int)eSOUNDTYPE.eSOUNDTYPE_SCENE:
                source.clip = m_PathUISceneSoundClip[idx].GetBundleValue();
                break;
            case (int)eSOUNDTYPE.eSOUNDTYPE_SkILL:
                source.clip = m_PathUIPlaySoundClip[idx].GetBundleValue();
                break;
            default:
                source.clip = m_PathUISoundClip[idx].GetBundleValue();
                break;
        }

        source.Play();

        if (bgmDown)
        {
            while (source.isPlaying)
                yield return null;

            lastRealTime = TimeManager.realtimeSinceStartup;
            while (m_BGM.volume < BgmVolumn)
            {
                yield return null;
                m_BGM.volume += TimeManager.realtimeSinceStartup - lastRealTime;
                lastRealTime = TimeManager.realtimeSinceStartup;
            }
            m_BGM.volume = BgmVolumn;
            source.Stop();
        }
    }

    public void StopFinalSound()
    {
        if (m_FinalSound.isPlaying)
        {
            m_FinalSound.Stop();
            m_FinalSound.clip = null;
        }
    }

    /// <summary>
    /// Plays the m_PathUILoopSoundClip entry on m_UILoopSound; whether it loops depends on the
    /// source's own loop setting, which is not changed here.
    /// </summary>
    public void PlayUILoopSound(int idx)
    {
        if (!EpicTales.s_Instance.m_bEnvSoundPaly)
        {
            return;
        }

        m_UILoopSound.clip = m_PathUILoopSoundClip[idx].GetBundleValue();
        m_UILoopSound.Play();
    }

    public void StopUILoopSound()
    {
        if (m_UILoopSound == null)
            return;

        if (m_UILoopSound.isPlaying)
        {
            m_UILoopSound.Stop();
            m_UILoopSound.clip = null;
        }
    }

    /// <summary>
    /// Index is one-based: 1 returns the clip of element 0. An index of 0, one out of range or an
    /// empty slot returns null.
    /// </summary>
    public AudioClip GetUISoundAudioClip(int audioClipIdx)
    {
        audioClipIdx--;
        if (audioClipIdx >= 0 && audioClipIdx < m_UIButtonSound.Length && m_UIButtonSound[audioClipIdx] != null)
        {
            return m_UIButtonSound[audioClipIdx].GetBundleValue();
        }

        return null;
    }

    public void PlayButtonSound(eButtonSoundType btnType)
    {
        if (!EpicTales.s_Instance.m_bEnvSoundPaly)
        {
            return;
        }

        m_ButtonSound.clip = m_UIButtonSound[(int)btnType].GetBundleValue();
        m_ButtonSound.Play();
    }

    /// <summary>
    /// A positive idx replaces any passed clip with m_PathUISoundClip[idx]. An idx of 0 plays the
    /// passed clip, and nothing plays if there is neither.
    /// </summary>
    public void Sound_Hit(AudioClip clip = null, int idx = 0)
    {
        if (!EpicTales.s_Instance.m_bEnvSoundPaly)
        {
            return;
        }

        if (clip == null && idx == 0)
        {
            return;
        }

        if (idx > 0)
        {
            clip = m_PathUISoundClip[idx].GetBundleValue();
            // If the entry resolves to no clip, the current hit sound is left as it is.
            if (clip == null)
            {
                return;
            }
        }

        m_HitSound.clip = clip;
        m_HitSound.Play();
    }

    public void HitSoundMute(bool bMute)
    {
        if (!EpicTales.s_Instance.m_bEnvSoundPaly)
        {
            return;
        }

        if (m_HitSound) m_HitSound.mute = bMute;
    }

    float fDelayTime;
    float fActTime;

    /// <summary>
    /// Stores the timings in fields and restarts the coroutine by name, so a second call mid-sweep
    /// starts over from the muffled state.
    /// </summary>
    public void SetAHPFControl(float fDelay, float fAct = 2f)
    {

        if (!EpicTales.s_Instance.m_bBgmSoundPaly)
            return;

        fActTime = fAct;
        fDelayTime = fDelay;

        StopCoroutine("CoAHPFControl");
        StartCoroutine("CoAHPFControl");
    }

    /// <summary>
    /// Muffles the audio at once, waits fDelayTime, then moves both cutoffs linearly back to their
    /// resting values over fActTime. Unlike the volume fades, it counts scaled Time.deltaTime.
    /// </summary>
    IEnumerator CoAHPFControl()
    {
        AHPF.cutoffFrequency = maxHighCutoffFrequency;
        ALPF.cutoffFrequency = minLowCutoffFrequency;

        while(fDelayTime > 0.0f)
        {
            fDelayTime -= Time.deltaTime;
            yield return null;
        }

        fDelayTime = 0.0f;

        if(fActTime > 0.0f)
        {
            float fTime = 0.0f;
            while (fTime < fActTime)
            {
                fTime += Time.deltaTime;

                // With the defaults and fActTime 2, at fTime 1 the high cutoff is 1000 - 990*0.5 =
                // 505 and the low cutoff is 1000 + 4000*0.5 = 3000.
                float Freq = maxHighCutoffFrequency - ((maxHighCutoffFrequency - minHighCutoffFrequency) * (fTime/fActTime));

                // The last frame can push fTime past fActTime, so the value is clamped to the
                // range.
                if (Freq < minHighCutoffFrequency)
                    Freq = minHighCutoffFrequency;
           
                AHPF.cutoffFrequency = Freq;

                float Freq2 = minLowCutoffFrequency + ((maxLowCutoffFrequency - minLowCutoffFrequency) * (fTime / fActTime));
                if (Freq2 > maxLowCutoffFrequency)
                    Freq2 = maxLowCutoffFrequency;

                ALPF.cutoffFrequency = Freq2;

                yield return null;
            }
        }

        // Also reached directly when fActTime is zero or less, restoring the open filters with no
        // sweep.
        AHPF.cutoffFrequency = minHighCutoffFrequency;
        ALPF.cutoffFrequency = maxLowCutoffFrequency;
    }

}

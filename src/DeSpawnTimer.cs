/*
 * Counts down a timer once a battle manager exists and, when it runs out, calls the step chosen by
 * despawnKind: start the abyss boss, abyss game over, abyss clear, or, for the prologue, a
 * coroutine that fades story lines in and out before ending the tutorial. Start plays a matching
 * UI sound once. Outside tutorial stages the object destroys itself when the timer fires. In a
 * tutorial it stays alive so the prologue coroutine, which runs on this object, can finish.
 * PrologueClick sets a flag that the coroutine reads to skip to the next line.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DeSpawnTimer : MonoBehaviour
{
    /// <summary>
    /// Picks which of five UI sounds Start plays for the start, breath and die kinds; values other
    /// than 4001 through 4005 play nothing.
    /// </summary>
    public int           iDragonVnum;
    /// <summary>
    /// Seconds left before the kind's action fires, counted only on frames where
    /// BattleMgr.s_Instance exists; with the default 5 the action fires after five seconds of such
    /// frames.
    /// </summary>
    public float         deSpawnTime = 5.0f;
    public eDespawnKind  despawnKind;
    /// <summary>
    /// Fallback texts for the prologue lines; its Length also sets how many lines are shown, so
    /// ms_StoryMsgID must be at least as long, since both are read with the same index.
    /// </summary>
    public string[]      ms_StoryMsg;
    public int[]         ms_StoryMsgID;
    public Image         mi_BlackBG;
    public Text          mt_Story;
    /// <summary>
    /// Set by PrologueClick and cleared by the coroutine once it has moved to the next line.
    /// </summary>
    private bool         bPrologueNext;
    private bool         bPrologueStory;
    /// <summary>
    /// Cleared when the prologue fires, so later frames cannot start the coroutine again while the
    /// object is kept alive.
    /// </summary>
    private bool         bUpdate = true;

    /// <summary>
    /// Chooses the sound by despawnKind and, for every kind but the prologue, by iDragonVnum as
    /// well.
    /// </summary>
    void Start()
    {
        if (despawnKind == eDespawnKind.eStart)
        {
            if (iDragonVnum == 4001)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.START_SKILL_BTY, 1, false);
            }
            else if(iDragonVnum == 4002)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.START_SKILL_COSMOS, 1, false);
            }
            else if (iDragonVnum == 4003)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.START_SKILL_PLANT, 1, false);
            }
            else if (iDragonVnum == 4004)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.START_SKILL_RESORCE, 1, false);
            }
            else if (iDragonVnum == 4005)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.START_SKILL_ANIMAL, 1, false);
            }
        }
        else if (despawnKind == eDespawnKind.eBreath)
        {
            if (iDragonVnum == 4001)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.BREATH_WIN_BTY, 1, false);
            }
            else if (iDragonVnum == 4002)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.BREATH_WIN_COSMOS, 1, false);
            }
            else if (iDragonVnum == 4003)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.BREATH_WIN_PLANT, 1, false);
            }
            else if (iDragonVnum == 4004)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.BREATH_WIN_RESORCE, 1, false);
            }
            else if (iDragonVnum == 4005)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.BREATH_WIN_ANIMAL, 1, false);
            }
        }
        else if (despawnKind == eDespawnKind.eDie)
        {
            if (iDragonVnum == 4001)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.DIE_WIN_BTY, 1, false);
            }
            else if (iDragonVnum == 4002)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.DIE_WIN_COSMOS, 1, false);
            }
            else if (iDragonVnum == 4003)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.DIE_WIN_PLANT, 1, false);
            }
            else if (iDragonVnum == 4004)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.DIE_WIN_RESORCE, 1, false);
            }
            else if (iDragonVnum == 4005)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.DIE_WIN_ANIMAL, 1, false);
            }
        }
        else if (despawnKind == eDespawnKind.ePrologue)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UI_SOUND_LIST.TUTORIAL_PROLOGUE, 1, false);
        }
	}

    void Update()
    {
        if (BattleMgr.s_Instance == null)
        {
            return;
        }
        else
        {
            if (!bUpdate) return;

            deSpawnTime -= Time.deltaTime;

            if (deSpawnTime <= 0.0f)
            {
                switch(despawnKind)
                {
                    case eDespawnKind.eStart :
                        // 아비스 스킬 스타트
                        BattleMgr.s_Instance.InitAbyssBoss();
                        break;
                    case eDespawnKind.eBreath :
                        // 아비스 게임 오버
                        BattleMgr.s_Instance.AbyssGameOver();
                        break;
                    case eDespawnKind.eDie :
                        // 아비스 게임 클리어
                        BattleMgr.s_Instance.AbyssClear();
                        break;
                    case eDespawnKind.ePrologue :
                        {
                            bUpdate = false;
                            // Stops the prologue sound started in Start before the story plays.
                            EpicTales.s_Instance.m_audioBoxMgr.StopUISound();
                            StartCoroutine(EndTutorial());
                            break;
                        }
                }

                // Destroying the object would stop its coroutines, so in tutorial stages it is
                // kept for EndTutorial to run to its end.
                if(EpicTales.s_Instance.stageInfo.stageType != eStageType.tutorial)
                    DestroyObject(gameObject);
            }
        }
    }

    /// <summary>
    /// Skips the rest of the countdown: starts the abyss boss at once and removes the timer,
    /// whatever despawnKind is set.
    /// </summary>
    public void Click()
    {
        BattleMgr.s_Instance.InitAbyssBoss();

        DestroyObject(gameObject);
    }

    IEnumerator EndTutorial()
    {
        // RC 필터 설정이 재설정 됬으면
        if (EpicTales.s_Instance.m_audioBoxMgr.AHPF.cutoffFrequency < EpicTales.s_Instance.m_audioBoxMgr.maxHighCutoffFrequency)
        {
            // A cutoff below maxHighCutoffFrequency is raised to it, and ALPF's cutoff above
            // minLowCutoffFrequency is lowered to it, so both filters sit at these bounds while
            // the story plays.
            EpicTales.s_Instance.m_audioBoxMgr.AHPF.cutoffFrequency = EpicTales.s_Instance.m_audioBoxMgr.maxHighCutoffFrequency;
        }

        if (EpicTales.s_Instance.m_audioBoxMgr.ALPF.cutoffFrequency > EpicTales.s_Instance.m_audioBoxMgr.minLowCutoffFrequency)
        {
            EpicTales.s_Instance.m_audioBoxMgr.ALPF.cutoffFrequency = EpicTales.s_Instance.m_audioBoxMgr.minLowCutoffFrequency;
        }

        // Read with the animation state cast to int, so the state order must line up with these
        // fade in, stay and fade out durations in seconds.
        float[] mf_Time = { 0.2f, 4f, 0.2f };
        int nCnt = 0;
        // Enabling the fade component starts the black background fade; PrologueClick stays
        // inactive until its alpha reaches 1.
        mi_BlackBG.GetComponent<UIFadeFX>().enabled = true;

        yield return new WaitForSeconds(2f);

        bPrologueStory = true;
        float fTime = 0.0f;
        mt_Story.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        // The translated text for the line's ID is used when present; a null or empty result falls
        // back to the inline text.
        string msg = Translation.GetStr(ms_StoryMsgID[nCnt]);
        if (string.IsNullOrEmpty(msg))
        {
            msg = ms_StoryMsg[nCnt];
        }
        mt_Story.text = msg;

        LogoTimeState_E m_asAniState = LogoTimeState_E.FadeIn;
        while (true)
        {
            yield return null;

            // fTime runs from 0 to 1 across each phase: at 60 frames per second a 0.2 second fade
            // adds about 0.083 per frame and ends after about 12 frames, while the 4 second stay
            // takes about 240.
            fTime += Time.deltaTime / mf_Time[(int)m_asAniState];

            switch (m_asAniState)
            {
                case LogoTimeState_E.FadeIn:
                    mt_Story.color = new Color(1.0f, 1.0f, 1.0f, fTime);
                    break;

                case LogoTimeState_E.Stay:
                    break;

                case LogoTimeState_E.FadeOut:
                    mt_Story.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - fTime);
                    break;
            }

            if (fTime >= 1.0f || bPrologueNext)
            {
                // A click jumps straight to the next line's fade in, skipping the rest of the
                // current line; after the last line the text is hidden and the loop ends.
                if (bPrologueNext)
                {
                    bPrologueNext = false;
                    ++nCnt;
                    if (ms_StoryMsg.Length == nCnt)
                    {
                        mt_Story.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                        break;
                    }
                    m_asAniState = LogoTimeState_E.FadeIn;
                    fTime = 0.0f;
                    msg = Translation.GetStr(ms_StoryMsgID[nCnt]);
                    if (string.IsNullOrEmpty(msg))
                    {
                        msg = ms_StoryMsg[nCnt];
                    }
                    mt_Story.text = msg;
                    mt_Story.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                }
                else
                {
                    fTime = 0.0f;
                    // After fade out the state reaches Max, which starts the next line or leaves
                    // the loop; with three lines nCnt goes 0, 1, 2 and the loop exits when it
                    // becomes 3.
                    ++m_asAniState;
                    if (LogoTimeState_E.Max == m_asAniState)
                    {
                        ++nCnt;
                        if (ms_StoryMsg.Length == nCnt)
                        {
                            break;
                        }
                        m_asAniState = LogoTimeState_E.FadeIn;
                        msg = Translation.GetStr(ms_StoryMsgID[nCnt]);
                        if (string.IsNullOrEmpty(msg))
                        {
                            msg = ms_StoryMsg[nCnt];
                        }
                        mt_Story.text = msg;
                        mt_Story.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                    }
                }
            }
        }

        BattleMgr.s_Instance.EndTutorial();        
    }

    public void PrologueClick()
    {
        // Clicks count only once the background is fully opaque, the first line is up and no
        // earlier click is pending, so a double click skips one line, not two.
        if (mi_BlackBG.color.a < 1.0f || bPrologueNext || !bPrologueStory)
        {
            return;
        }

        bPrologueNext = true;
    }
}

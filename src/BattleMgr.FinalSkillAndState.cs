/*
 * Runs the battle flow for one battle manager: a coroutine that scrolls the camera after the
 * leftmost living hero, two coroutines that count down a final skill (a general one and an abyss
 * one), layer switchers, game-state checks, win and loss tests, reward-drop wrappers, a star
 * rating and a camera-move test. These parts share m_GameState, the float countdown
 * m_iFinalSkillTime, cameraPos and movePos, and the hero and enemy slot arrays. While
 * m_iFinalSkillTime is above zero, camera following pauses and IsGolbalPassiveSure reads false.
 * The final-skill coroutines end by setting the countdown to exactly 0, which lets both resume.
 */
using ICSharpCode.SharpZipLib.Zip;
using Lidgren.Network;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class BattleMgr : MonoBehaviour
{
    #region -----Properties-----
    /// <summary>
    /// True only when a battle instance exists, the state is ePLAYING and no final-skill countdown
    /// is running (m_iFinalSkillTime at or below zero). A missing instance yields false instead of
    /// a null dereference.
    /// </summary>
    public static bool IsGolbalPassiveSure
    {
        get
        {
            if (s_Instance == null)
                return false;
            else if (s_Instance.m_iFinalSkillTime <= 0 && s_Instance.m_GameState == eGameState.ePLAYING)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// Grows with the square of the wave count. For example, killCount 5 and waveCount 3 give 5 * 3
    /// * 3 = 45. It is recomputed on each read, so it always follows the current counters.
    /// </summary>
    public int BonusKillPoint
    {
        get
        {
            return killCount * waveCount * waveCount;
        }
    }

    /// <summary>
    /// Adds the stored totalKillPoint and the BonusKillPoint above. With totalKillPoint 100 and the
    /// example bonus of 45, the result is 145.
    /// </summary>
    public int ResultKillPoint
    {
        get
        {
            return totalKillPoint + BonusKillPoint;
        }
    }
    #endregion

    /// <summary>
    /// Coroutine that steps the camera right to follow the heroes. It waits for the READY state to
    /// end, then waits four more seconds, then loops forever. The loop acts only while playing with
    /// no final skill counting down. In the None mode it finds a target, Wait pauses one second
    /// before switching to Move, and Move steps the camera and drags spawn points, victory points
    /// and the box along with it. Stage type selects the right-hand limit, and reaching that limit
    /// ends the coroutine.
    /// </summary>
    public IEnumerator DungeonCameraMove()
    {
        // The local mode starts at Stop. Only the None, Wait and Move modes have branches below.
        eCameraMoveType eMoveType = eCameraMoveType.Stop;

        // Polls once per frame until the READY state is left.
        while (m_GameState == eGameState.eREADY)
        {
            yield return null;
        }

        yield return new WaitForSeconds(4.0f);

        // The map must exist under this exact name with a child named Ground. GameObject.Find
        // returns null when nothing matches, and the member access that follows would then throw.
        GameObject map = GameObject.Find("TestStageMap");
        GameObject ground = map.transform.FindChild("Ground").gameObject;

        Renderer currentShowBg = rendBg[0];

        if (rendBg.Count > 1)
            currentShowBg = rendBg[1];


        int loopCnt = 1;

        float refreshPosX = 60;
        while (true)
        {
            // All camera work is gated on playing with no final skill running. In any other case
            // the loop just yields one frame, so it never spins without yielding.
            if (m_GameState == eGameState.ePLAYING && m_iFinalSkillTime <= 0)
            {
                if (eMoveType == eCameraMoveType.None)
                {
                    yield return null;

                    // 999 serves as a starting value larger than any expected hero x, so the first
                    // living hero replaces it. The scan keeps the leftmost living hero, the one
                    // with the smallest x.
                    float fPos = 999;
                    CharObj findObj = null;

                    for (int i = 0; i < m_HeroCharList.Length; i++)
                    {
                        CharObj obj = m_HeroCharList[i];

                        if (obj == null || obj.IsDead())
                            continue;

                        if (fPos > obj.transform.position.x)
                        {
                            fPos = obj.transform.position.x;
                            findObj = obj;
                        }
                    }

                    if (findObj != null)
                    {
                        // The target keeps the camera 7.5 units right of the leftmost hero. A hero
                        // at x 2 gives a target x of 9.5. The wait is armed only when the target
                        // lies right of the origin and differs from the last recorded movePos.
                        Vector3 targetPos = new Vector3(7.5f + findObj.transform.position.x, cameraPos.y, cameraPos.z);
                        if (targetPos.x > 0 && movePos != targetPos)
                        {
                            eMoveType = eCameraMoveType.Wait;
                        }
                    }

                }
                else if (eMoveType == eCameraMoveType.Wait)
                {
                    // Uses WaitForSeconds, which counts scaled time, so a slowed or paused game
                    // stretches this delay.
                    yield return new WaitForSeconds(1.0f);
                    eMoveType = eCameraMoveType.Move;
                }
                else if (eMoveType == eCameraMoveType.Move)
                {
                    yield return null;

                    // Same leftmost search as the None branch, except that heroes 10 or more units
                    // left of the camera are skipped. A straggler far behind therefore cannot hold
                    // the target back.
                    float fPos = 999;
                    CharObj findObj = null;

                    for (int i = 0; i < m_HeroCharList.Length; i++)
                    {
                        CharObj obj = m_HeroCharList[i];

                        if (obj == null || obj.IsDead())
                            continue;

                        if (obj.transform.position.x - cameraPos.x <= -10)
                            continue;

                        if (fPos > obj.transform.position.x)
                        {
                            fPos = obj.transform.position.x;
                            findObj = obj;
                        }
                    }

                    // The countdown is checked again because a final skill can start while the
                    // coroutine is suspended at the yield above.
                    if (findObj != null && m_iFinalSkillTime <= 0)
                    {
                        // cameraPos now holds the desired position, 7.5 units right of the
                        // leftmost counted hero.
                        cameraPos = new Vector3(7.5f + findObj.transform.position.x, cameraPos.y, cameraPos.z);

                        // If the camera is already at or past the target, it snaps exactly onto
                        // the target, even when that lies to its left, then records it in movePos
                        // and drops to Stop.
                        if (Camera.main.transform.position.x >= cameraPos.x)
                        {
                            Camera.main.transform.position = cameraPos;
                            movePos = cameraPos;
                            eMoveType = eCameraMoveType.Stop;
                        }
                        else
                        {
                            // Dungeon and GoldenIslands stages step the camera along its right
                            // axis at 2.5 units per second of smoothed frame time. A 0.02 s frame
                            // moves it 0.05 units. At timeScale 0 the camera holds still.
                            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon || EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
                            {
                                Vector3 temp = Vector3.zero;
                                if (Time.timeScale > 0)
                                    temp = Camera.main.transform.position + Camera.main.transform.right * 2.5f * Time.smoothDeltaTime;
                                else
                                    temp = Camera.main.transform.position;

                                // The step never overshoots. Once the stepped x reaches the
                                // target, the camera lands exactly on it.
                                if (temp.x >= cameraPos.x)
                                    Camera.main.transform.position = cameraPos;
                                else
                                    Camera.main.transform.position = temp;

                                // Hard right limit of x 34. The check uses the unclamped step, and
                                // cameraPos is then read back from the camera so the clamped value
                                // feeds every line below.
                                if (temp.x > 34)
                                    Camera.main.transform.position = new Vector3(34, cameraPos.y, cameraPos.z);

                                cameraPos = Camera.main.transform.position;
                                movePos = cameraPos;

                                // Each of these objects is placed at a fixed offset from the
                                // camera x, so it keeps its place in view. The victory-point
                                // parent sits at the camera x, the EpicTales root at (x, 0, 0),
                                // the enemy spawn parent 12 ahead and the box 6.49 ahead.
                                victoryPoints[0].transform.parent.position = new Vector3(cameraPos.x, victoryPoints[0].transform.parent.position.y, victoryPoints[0].transform.parent.position.z);
                                EpicTales.s_Instance.transform.position = new Vector3(cameraPos.x, 0f, 0f);
                                dungeonEnemyPoints[0].transform.parent.position = new Vector3(12 + cameraPos.x, dungeonEnemyPoints[0].transform.parent.position.y, dungeonEnemyPoints[0].transform.parent.position.z);
                                boxObj.transform.position = new Vector3(6.49f + cameraPos.x, boxObj.transform.position.y, boxObj.transform.position.z);


                                // Exact equality works because the clamp above writes the literal
                                // 34. From then on the camera stays where it is for the rest of
                                // the battle.
                                if (cameraPos.x == 34)
                                {
                                    yield break;
                                }
                            }
                            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure || EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
                            {
                                // Adventure and tutorial stages use the same stepping and object
                                // tracking, with a right limit of 6 instead of 34.
                                Vector3 temp = Vector3.zero;
                                if (Time.timeScale > 0)
                                    temp = Camera.main.transform.position + Camera.main.transform.right * 2.5f * Time.smoothDeltaTime;
                                else
                                    temp = Camera.main.transform.position;

                                if (temp.x >= cameraPos.x)
                                    Camera.main.transform.position = cameraPos;
                                else
                                    Camera.main.transform.position = temp;

                                if (temp.x > 6)
                                    Camera.main.transform.position = new Vector3(6, cameraPos.y, cameraPos.z);

                                cameraPos = Camera.main.transform.position;
                                movePos = cameraPos;

                                victoryPoints[0].transform.parent.position = new Vector3(cameraPos.x, victoryPoints[0].transform.parent.position.y, victoryPoints[0].transform.parent.position.z);
                                EpicTales.s_Instance.transform.position = new Vector3(cameraPos.x, 0f, 0f);
                                dungeonEnemyPoints[0].transform.parent.position = new Vector3(12 + cameraPos.x, dungeonEnemyPoints[0].transform.parent.position.y, dungeonEnemyPoints[0].transform.parent.position.z);
                                boxObj.transform.position = new Vector3(6.49f + cameraPos.x, boxObj.transform.position.y, boxObj.transform.position.z);

                                // Exact equality works because the clamp writes the literal 6.
                                // Reaching it ends the coroutine.
                                if (cameraPos.x == 6)
                                {
                                    yield break;
                                }
                            }
                            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
                            {
                                Vector3 temp = Vector3.zero;
                                if (Time.timeScale > 0)
                                    temp = Camera.main.transform.position + Camera.main.transform.right * 2.5f * Time.smoothDeltaTime;
                                else
                                    temp = Camera.main.transform.position;

                                if (temp.x >= cameraPos.x)
                                    Camera.main.transform.position = cameraPos;
                                else
                                    Camera.main.transform.position = temp;

                                if (temp.x > 34)
                                    Camera.main.transform.position = new Vector3(10, cameraPos.y, cameraPos.z);

                                cameraPos = Camera.main.transform.position;

                                if (globalParent != null)
                                {
                                    globalParent.transform.position -= new Vector3(cameraPos.x, 0, 0);
                                    map.transform.position -= new Vector3(cameraPos.x, 0, 0);
                                    ground.transform.position += new Vector3(cameraPos.x, 0, 0);
                                }

                                movePos = cameraPos;

                                victoryPoints[0].transform.parent.position = new Vector3(cameraPos.x, victoryPoints[0].transform.parent.position.y, victoryPoints[0].transform.parent.position.z);
                                EpicTales.s_Instance.transform.position = new Vector3(cameraPos.x, 0f, 0f);
                                dungeonEnemyPoints[0].transform.parent.position = new Vector3(12 + cameraPos.x, dungeonEnemyPoints[0].transform.parent.position.y, dungeonEnemyPoints[0].transform.parent.position.z);
                                boxObj.transform.position = new Vector3(6.49f + cameraPos.x, boxObj.transform.position.y, boxObj.transform.position.z);



                                if(Mathf.Abs(map.transform.position.x) > refreshPosX)
                                {
                                    for (var bg = 0; bg < rendBg.Count; bg++)
                                    {
                                        if (!rendBg[bg].Equals(currentShowBg))
                                        {
                                            Debug.Log(currentShowBg.transform.localPosition);
                                            var nextPos = currentShowBg.transform.localPosition + new Vector3(62.17f, 0, 0);
                                            currentShowBg = rendBg[bg];
                                            currentShowBg.transform.localPosition = nextPos;
                                            refreshPosX = nextPos.x;
                                            Debug.Log(refreshPosX);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when no hero qualified or a final skill started during the
                        // yield. The mode falls back to Stop.
                        eMoveType = eCameraMoveType.Stop;
                    }
                }
            }
            else
                yield return null;
        }
    }

    /// <summary>
    /// Coroutine that plays out a final skill. It picks the full-screen manager or the simple
    /// manager, then lowers m_iFinalSkillTime by scaled frame time each frame. At 1.3 it tells the
    /// chosen manager to start its ending. During the last second it drives animations and the dim
    /// overlay. At zero it restores the UI, resolves a round clear or a finish, and returns every
    /// player and monster to FinalAnimation(1, false, false, false). finalObj is dereferenced at
    /// once, so it must be set before the start.
    /// </summary>
    private IEnumerator CoEndFinalSkill()
    {
        // The effect flag is copied from m_bSkillFinalEff, but a monster caster always takes the
        // simple presentation.
        bSkillFinal = m_bSkillFinalEff;

        if (finalObj.IsMonster())
            bSkillFinal = false;

        if (bSkillFinal)
        {
            MaxFinalSkillMgr.s_Instance.InitMaxFinal(finalObj);
        }
        else
        {
            simpleFinalMgr.InitMaxFinal(finalObj);
        }

        // One-shot flag that makes sure InitFinalTime fires only once per skill.
        maxFinal = true;

        // The simple presentation shows the skill-name panel and hides the HUD for the whole
        // countdown.
        if (!bSkillFinal)
        {
            skillNamePanel.SetActive(true);
            hudPanel.SetActive(false);
        }

        float fInitTime = 0.0f;

        float fRealTime = TimeManager.realtimeSinceStartup;
        while (true)
        {
            fRealTime = TimeManager.realtimeSinceStartup;

            if (bTest || bSimulation)
            {
                if (m_iFinalSkillTime == 2.0f)
                {
                    fInitTime = 0.0f;
                }

                if (finalChar != null)
                {
                    float fDeltaTime = TimeManager.realtimeSinceStartup - fRealTime;
                    fInitTime += fDeltaTime;
                    if (fInitTime >= 0.2f)
                    {
                        movePos = cameraPos;
                    }
                }
            }

            // Time.deltaTime is scaled, so at timeScale 0 the countdown does not advance.
            m_iFinalSkillTime -= Time.deltaTime;
            // On reaching 1.3 the time is pinned at 1.3 for this frame; for example, 1.32 minus
            // 0.05 gives 1.27, which is reset to 1.3. If neither branch below runs, because the
            // full-screen path is chosen while its manager is inactive, maxFinal stays true and
            // the time is held at 1.3 every frame until that manager becomes active.
            if (m_iFinalSkillTime <= 1.3f && maxFinal == true)
            {
                m_iFinalSkillTime = 1.3f;

                if (MaxFinalSkillMgr.s_Instance.gameObject.activeSelf)
                {
                    maxFinal = false;
                    MaxFinalSkillMgr.s_Instance.InitFinalTime();
                }
                else if (!bSkillFinal)
                {
                    maxFinal = false;
                    simpleFinalMgr.InitFinalTime();
                }
            }

            // Final second with no finalChar set. Test and simulation runs drive the animations.
            // Normal runs show the dim overlay and keep the HUD hidden.
            if (m_iFinalSkillTime <= 1 && finalChar == null)
            {
                if (bTest || bSimulation)
                {
                    if (finalBgImage.gameObject.activeSelf)
                    {
                        // The final skill's objList lists the characters it affects. Those get
                        // SpecialAnimation under the full-screen skill, or FinalAnimation with the
                        // third argument true otherwise. Everyone else except the caster gets
                        // FinalAnimation(1, false, false, false).
                        List<CharObj> objList = finalObj.baseObj.GetSkill(eSkillType.FINAL).objList;

                        for (int i = 0; i < arrPlayerList.Count; i++)
                        {
                            if (arrPlayerList[i] == null)
                                continue;

                            if (objList.Contains(arrPlayerList[i]))
                            {
                                if (MaxFinalSkillMgr.s_Instance.finalSkill)
                                {
                                    arrPlayerList[i].SpecialAnimation();
                                }
                                else
                                {
                                    arrPlayerList[i].FinalAnimation(1, false, true, false);
                                }
                            }
                            else
                            {
                                if (finalObj != arrPlayerList[i])
                                    arrPlayerList[i].FinalAnimation(1, false, false, false);
                            }
                        }

                        for (int i = 0; i < arrMonsterList.Count; i++)
                        {
                            if (arrMonsterList[i] == null)
                                continue;

                            if (objList.Contains(arrMonsterList[i]))
                            {
                                if (MaxFinalSkillMgr.s_Instance.finalSkill)
                                {
                                    arrMonsterList[i].SpecialAnimation();
                                }
                                else
                                {
                                    arrMonsterList[i].FinalAnimation(1, false, true, false);
                                }
                            }
                            else
                            {
                                if (finalObj != arrMonsterList[i])
                                    arrMonsterList[i].FinalAnimation(1, false, false, false);
                            }
                        }
                    }

                    if (!bSkillFinal)
                        hudPanel.SetActive(true);

                    // From 0.5 down, movePos is synced to cameraPos on each frame.
                    if (m_iFinalSkillTime <= 0.5f)
                    {
                        movePos = cameraPos;
                    }

                }
                else
                {
                    // The simple path dims the screen with black at 0.82 alpha. The full path
                    // keeps the overlay's current colour.
                    if (!bSkillFinal)
                        finalBgImage.color = new Color(0, 0, 0, 0.82f);
                    finalBgImage.gameObject.SetActive(true);

                    if (!bSkillFinal)
                        hudPanel.SetActive(false);
                }
            }
            else if (finalChar == null)
            {
                // Before the final second, the overlay is shown only in test and simulation runs.
                if (bTest || bSimulation)
                {
                    if (!bSkillFinal)
                        finalBgImage.color = new Color(0, 0, 0, 0.82f);

                    finalBgImage.gameObject.SetActive(true);
                }
            }

            // At zero the overlay is reset to opaque black and hidden, and the panels are
            // restored. The countdown is set to exactly 0, which reopens IsGolbalPassiveSure and
            // camera following, and the loop exits.
            if (m_iFinalSkillTime <= 0)
            {
                finalBgImage.color = new Color(0, 0, 0, 1);
                finalBgImage.gameObject.SetActive(false);

                if (!bSkillFinal)
                {
                    skillNamePanel.SetActive(false);
                    hudPanel.SetActive(true);
                }

                m_iFinalSkillTime = 0;

                break;
            }

            yield return null;
        }

        // A culling mask of 1 makes the main camera render only layer 0.
        Camera.main.cullingMask = 1;

        // IsRoundClear and IsFinish cannot both be true, because IsFinish leaves out eROUNDCLEAR.
        // So a round clear moves on to beforeSpeedBattle, and a game over, give-up or stage clear
        // restores normal time speed.
        MaxFinalSkillMgr.s_Instance.gameObject.SetActive(false);
        if (IsRoundClear())
            beforeSpeedBattle();
        else if (IsFinish())
        {
            Time.timeScale = 1;
        }

        // Repeats the loop-exit cleanup. Setting the same values again has no further effect.
        finalBgImage.color = new Color(0, 0, 0, 1);
        finalBgImage.gameObject.SetActive(false);

        if (!bSkillFinal)
        {
            skillNamePanel.SetActive(false);
            hudPanel.SetActive(true);
        }

        m_iFinalSkillTime = 0;

        if (bTest || bSimulation)
        {
            movePos = cameraPos;
        }

        // Every non-null player and monster gets the same FinalAnimation(1, false, false, false)
        // call as the closing step.
        for (int i = 0; i < arrPlayerList.Count; i++)
        {
            if (arrPlayerList[i] == null)
                continue;

            arrPlayerList[i].FinalAnimation(1, false, false, false);
        }

        for (int i = 0; i < arrMonsterList.Count; i++)
        {
            if (arrMonsterList[i] == null)
                continue;

            arrMonsterList[i].FinalAnimation(1, false, false, false);
        }
    }

    /// <summary>
    /// Abyss version of CoEndFinalSkill. It has the same manager choice, countdown, zero-time exit
    /// and cleanup, but does not pin the time at 1.3. Above one second it switches background
    /// layers and animates the single abyss enemy in slot 0. In the last second it plays default or
    /// special animations on the caster, that enemy and the allies the skill affects. It finishes
    /// by resetting the enemy and putting the backgrounds back on the Default layer.
    /// m_EnemyCharList[0] is used without a null check, so it must be present.
    /// </summary>
    private IEnumerator CoAbyssEndFinalSkill()
    {
        bSkillFinal = m_bSkillFinalEff;

        if (finalObj.IsMonster())
            bSkillFinal = false;

        if (bSkillFinal)
        {
            MaxFinalSkillMgr.s_Instance.InitMaxFinal(finalObj);
        }
        else
        {
            simpleFinalMgr.InitMaxFinal(finalObj);
        }

        maxFinal = true;

        if (!bSkillFinal)
        {
            skillNamePanel.SetActive(true);
            hudPanel.SetActive(false);
        }

        float fInitTime = 0.0f;

        float fRealTime = TimeManager.realtimeSinceStartup;
        bool onFinalize = true;

        while (true)
        {
            fRealTime = TimeManager.realtimeSinceStartup;

            if (bTest || bSimulation)
            {
                if (m_iFinalSkillTime == 2.0f)
                {
                    fInitTime = 0.0f;
                }

                if (finalChar != null)
                {
                    float fDeltaTime = TimeManager.realtimeSinceStartup - fRealTime;
                    fInitTime += fDeltaTime;
                    if (fInitTime >= 0.2f)
                    {
                        movePos = cameraPos;
                    }
                }
            }

            m_iFinalSkillTime -= Time.deltaTime;
            // Crossing 1.3 triggers the chosen manager's InitFinalTime once, but the time keeps
            // falling instead of being held.
            if (m_iFinalSkillTime <= 1.3f && maxFinal == true)
            {
                if (MaxFinalSkillMgr.s_Instance.gameObject.activeSelf)
                {
                    maxFinal = false;
                    MaxFinalSkillMgr.s_Instance.InitFinalTime();
                }
                else if (!bSkillFinal)
                {
                    maxFinal = false;
                    simpleFinalMgr.InitFinalTime();                 
                }
            }

            // Before the final second, the full path puts the backgrounds on the Special layer and
            // replays the enemy's FinalAnimation(0, true, true, false) on each frame. The simple
            // path in test or simulation puts the backgrounds and abyssBg on Default and dims the
            // screen at 0.52 alpha.
            if (m_iFinalSkillTime > 1 && finalChar == null)
            {
                if (bSkillFinal)
                {
                    AbyssGroundLayer("Special");
                    m_EnemyCharList[0].FinalAnimation(0, true, true, false);
                }
                else
                {
                    if (bTest || bSimulation)
                    {
                        AbyssBgLayer("Default");
                        m_EnemyCharList[0].FinalAnimation(0, true, false, false);
                        finalBgImage.color = new Color(0, 0, 0, 0.52f);
                        finalBgImage.gameObject.SetActive(true);
                    }

                    for (int i = 0; i < arrPlayerList.Count; i++)
                    {
                        if (arrPlayerList[i] == null)
                            continue;

                        if (arrPlayerList[i] != finalObj)
                        {
                            m_EnemyCharList[0].FinalAnimation(0, true, false, false);
                        }
                    }
                }
            }
            else if (m_iFinalSkillTime <= 1 && finalChar == null)
            {
                // Final second without the full-screen skill: the backgrounds go back to Default,
                // the caster (full path only) and the enemy get FinalAnimation(1, false, false,
                // false), and allies other than the caster are animated by whether the skill's
                // objList contains them.
                if (!MaxFinalSkillMgr.s_Instance.finalSkill && finalChar == null)
                {
                    AbyssBgLayer("Default");
                    if (bSkillFinal)
                    {
                        finalObj.FinalAnimation(1, false, false, false);
                    }

                    m_EnemyCharList[0].FinalAnimation(1, false, false, false);

                    List<CharObj> objList = finalObj.baseObj.GetSkill(eSkillType.FINAL).objList;

                    for (int i = 0; i < arrPlayerList.Count; i++)
                    {
                        if (arrPlayerList[i] == null)
                            continue;

                        if (arrPlayerList[i] != finalObj)
                        {
                            if (objList.Contains(arrPlayerList[i]))
                            {
                                if (MaxFinalSkillMgr.s_Instance.finalSkill)
                                {
                                    arrPlayerList[i].FinalAnimation(1, true, false, false);
                                }
                                else
                                {
                                    arrPlayerList[i].FinalAnimation(1, false, true, false);
                                }
                            }
                            else
                            {
                                if (finalObj != arrPlayerList[i])
                                    arrPlayerList[i].FinalAnimation(1, false, false, false);
                            }
                        }
                    }
                }
                else if (bSkillFinal)
                {
                    // Final second with the full-screen skill and the full presentation: the
                    // backgrounds go to the Special layer, and the caster, the enemy and the
                    // affected allies play SpecialAnimation on each frame.
                    AbyssGroundLayer("Special");
                    finalObj.SpecialAnimation();

                    m_EnemyCharList[0].SpecialAnimation();

                    List<CharObj> objList = finalObj.baseObj.GetSkill(eSkillType.FINAL).objList;

                    for (int i = 0; i < arrPlayerList.Count; i++)
                    {
                        if (arrPlayerList[i] == null)
                            continue;

                        if (arrPlayerList[i] != finalObj)
                        {
                            if (objList.Contains(arrPlayerList[i]))
                            {
                                if (MaxFinalSkillMgr.s_Instance.finalSkill)
                                {
                                    arrPlayerList[i].SpecialAnimation();
                                }
                                else
                                {
                                    arrPlayerList[i].SpecialAnimation();
                                }
                            }
                        }
                    }
                }

                // Same test and simulation handling as the general version: the HUD returns, and
                // from 0.5 down movePos follows cameraPos.
                if (bTest || bSimulation)
                {
                    if (!bSkillFinal)
                        hudPanel.SetActive(true);

                    if (m_iFinalSkillTime <= 0.5f)
                    {
                        movePos = cameraPos;
                    }
                }
            }

            if (m_iFinalSkillTime <= 0)
            {
                finalBgImage.color = new Color(0, 0, 0, 1);
                finalBgImage.gameObject.SetActive(false);

                if (!bSkillFinal)
                {
                    skillNamePanel.SetActive(false);
                    hudPanel.SetActive(true);
                }

                m_iFinalSkillTime = 0;

                break;
            }

            yield return null;
        }

        // Same closing sequence as CoEndFinalSkill: culling mask, manager deactivation, round or
        // finish handling, then the UI and animation reset.
        Camera.main.cullingMask = 1;

        MaxFinalSkillMgr.s_Instance.gameObject.SetActive(false);
        if (IsRoundClear())
            beforeSpeedBattle();
        else if (IsFinish())
        {
            Time.timeScale = 1;
        }

        finalBgImage.color = new Color(0, 0, 0, 1);
        finalBgImage.gameObject.SetActive(false);

        if (!bSkillFinal)
        {
            skillNamePanel.SetActive(false);
            hudPanel.SetActive(true);
        }

        m_iFinalSkillTime = 0;

        if (bTest || bSimulation)
        {
            movePos = cameraPos;
        }

        for (int i = 0; i < arrPlayerList.Count; i++)
        {
            if (arrPlayerList[i] == null)
                continue;

            arrPlayerList[i].FinalAnimation(1, false, false, false);
        }

        for (int i = 0; i < arrMonsterList.Count; i++)
        {
            if (arrMonsterList[i] == null)
                continue;

            arrMonsterList[i].FinalAnimation(1, false, false, false);
        }

        // Extra abyss cleanup: the enemy returns to its resting animation, and abyssBg goes back
        // to the Default layer along with the backgrounds.
        m_EnemyCharList[0].FinalAnimation(1, false, false, false);
        AbyssBgLayer("Default");
    }

    /// <summary>
    /// Moves every background renderer's object and abyssBg onto the layer with the given name.
    /// </summary>
    public void AbyssBgLayer(string layer)
    {
        for (var i = 0; i < rendBg.Count; i++)
        {
            rendBg[i].gameObject.layer = LayerMask.NameToLayer(layer);
        }

        abyssBg.layer = LayerMask.NameToLayer(layer);
    }

    /// <summary>
    /// Same as AbyssBgLayer, but leaves abyssBg on its current layer. The abyss coroutines use it
    /// when switching to Special.
    /// </summary>
    void AbyssGroundLayer(string layer)
    {
        for (var i = 0; i < rendBg.Count; i++)
        {
            rendBg[i].gameObject.layer = LayerMask.NameToLayer(layer);
        }
    }

    /// <summary>
    /// ----------------
    /// 멤버함수
    /// ----------------
    /// </summary>
    public bool IsGameReadyState()
    {
        // True for both pre-battle states, INIT and READY.
        if (m_GameState == eGameState.eREADY || m_GameState == eGameState.eINIT)
            return true;
        else
            return false;
    }

    public bool IsReady()
    {
        return m_GameState == eGameState.eREADY;
    }

    public bool IsPlaying()
    {
        return m_GameState == eGameState.ePLAYING;
    }

    public bool IsClear()
    {
        return m_GameState == eGameState.eSTAGECLEAR;
    }

    public bool IsRoundClear()
    {
        return m_GameState == eGameState.eROUNDCLEAR;
    }

    /// <summary>
    /// Counts round clear and stage clear along with game over and give-up, so true means the
    /// battle has stopped for any of these reasons, not only a loss.
    /// </summary>
    public bool IsGameOver()
    {
        if (m_GameState == eGameState.eGAMEOVER ||
            m_GameState == eGameState.eGIVEUP ||
            m_GameState == eGameState.eSTAGECLEAR ||
            m_GameState == eGameState.eROUNDCLEAR)
            return true;

        return false;
    }

    public bool IsFinish()
    {
        // Same as IsGameOver minus eROUNDCLEAR. The final-skill coroutines rely on this to tell a
        // finished battle apart from a cleared round.
        if (m_GameState == eGameState.eGAMEOVER || m_GameState == eGameState.eGIVEUP || m_GameState == eGameState.eSTAGECLEAR)
            return true;

        return false;
    }

    /// <summary>
    /// Returns the hero in the slot only if it is present and alive, otherwise null. idx must lie
    /// within the array, or an IndexOutOfRangeException is thrown.
    /// </summary>
    public CharObj GetCharAvailable(int idx)
    {
        if (m_HeroCharList[idx] != null && !m_HeroCharList[idx].IsDead())
        {
            return m_HeroCharList[idx];
        }

        return null;
    }

    /// <summary>
    /// Enemy version of GetCharAvailable, with the same bounds requirement on idx.
    /// </summary>
    public CharObj GetEnemyAvailable(int idx)
    {
        if (m_EnemyCharList[idx] != null && !m_EnemyCharList[idx].IsDead())
        {
            return m_EnemyCharList[idx];
        }

        return null;
    }

    /// <summary>
    /// Any living hero returns false. Any nonzero mercenary vnum also returns false, whatever state
    /// that mercenary is in. A party with empty or all-dead hero slots and no mercenary entries
    /// counts as wiped.
    /// </summary>
    public bool IsAllHeroDead()
    {
        for (int idx = 0; idx < m_HeroCharList.Length; idx++)
        {
            if (m_HeroCharList[idx] != null && !m_HeroCharList[idx].IsDead())
            {
                return false;
            }
        }

        for (int idx = 0; idx < EpicTales.s_Instance.m_mercernaryHeroVnum.Length; idx++)
        {
            if (EpicTales.s_Instance.m_mercernaryHeroVnum[idx] != 0)
                return false;
        }

        return true;
    }

    /// <summary>
    /// GoldenIslands needs goldenIslandWaveClear to be set and every enemy slot empty or dead.
    /// Other stage types, except Abyss, check every slot. Abyss, or a missing EpicTales instance,
    /// checks only slot 0. Empty slots count as dead.
    /// </summary>
    public bool IsAllEnemyDead()
    {
        if (EpicTales.s_Instance != null && EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
        {
            bool waveClear = goldenIslandWaveClear;

            if (goldenIslandWaveClear)
            {
                for (int idx = 0; idx < m_EnemyCharList.Length; idx++)
                {
                    if (m_EnemyCharList[idx] != null && !m_EnemyCharList[idx].IsDead())
                    {
                        return false;
                    }
                }
            }
            else
                return false;
        }
        else if (EpicTales.s_Instance != null && EpicTales.s_Instance.stageInfo.stageType != eStageType.Abyss)
        {
            for (int idx = 0; idx < m_EnemyCharList.Length; idx++)
            {
                if (m_EnemyCharList[idx] != null && !m_EnemyCharList[idx].IsDead())
                {
                    return false;
                }
            }
        }
        else
        {
            if (m_EnemyCharList[0] != null && !m_EnemyCharList[0].IsDead())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Thin wrapper that passes the treasureVFX field to RewardObject.MakeTreasure along with the
    /// count and position.
    /// </summary>
    public void SetRewardItemDrop(Vector3 pos, int enableCount)
    {
        RewardObject.MakeTreasure(treasureVFX, enableCount, pos);
    }

    /// <summary>
    /// Thin wrapper that passes the moneyVFX field to RewardObject.MakeMoney along with the amount
    /// and position.
    /// </summary>
    public void SetRewardMoneyDrop(Vector3 pos, int iMoney)
    {
        RewardObject.MakeMoney(moneyVFX, iMoney, pos);
    }

    public void SetRewardPointTextDrop(CharObj deadChar)
    {
        // Shows the current currIncPoint in yellow on the dead character's HUD; 50 would appear as
        // "+ 50". deadChar and its myHud must be non-null.
        deadChar.myHud.AddPointText("+ " + currIncPoint.ToString(), Color.yellow, 0.0f, 0.0f, 0.0f);
    }

    public void ClickShowChatWindow()
    {
        // The chat window is blocked once the battle has finished or while the simple final-skill
        // overlay is active. Nothing happens when no chat canvas exists.
        if (s_Instance.IsFinish() || simpleFinalMgr.gameObject.activeSelf)
            return;

        if (EpicTales.s_Instance.chatCanvas != null)
            EpicTales.s_Instance.chatCanvas.ShowChatWindow();
    }

    /// <summary>
    /// bAlly selects heroes or enemies. Empty and dead slots are skipped, and the result is false
    /// as soon as one living character's current animation name differs from the stand animation.
    /// No living characters gives true.
    /// </summary>
    public bool IsAllStand(bool bAlly = true)
    {
        bool bAllStand = true;
        if (bAlly)
        {
            for (int idx = 0; idx < m_HeroCharList.Length; idx++)
            {
                if (m_HeroCharList[idx] == null)
                {
                    continue;
                }

                if (m_HeroCharList[idx].IsDead())
                {
                    continue;
                }

                if (m_HeroCharList[idx].anim.currentAnimation != EnumNames.GetName(AnimState.stand))
                {
                    bAllStand = false;
                    break;
                }
            }
        }
        else
        {
            for (int idx = 0; idx < m_EnemyCharList.Length; idx++)
            {
                if (m_EnemyCharList[idx] == null)
                {
                    continue;
                }

                if (m_EnemyCharList[idx].IsDead())
                {
                    continue;
                }

                if (m_EnemyCharList[idx].anim.currentAnimation != EnumNames.GetName(AnimState.stand))
                {
                    bAllStand = false;
                    break;
                }
            }
        }

        return bAllStand;
    }

    /// <summary>
    /// iAliveCount counts every occupied hero slot, dead or not. No deaths gives 3 stars, deaths up
    /// to half the slots (integer division) give 2, and more give 1. With 5 heroes, 5 / 2 = 2, so 1
    /// or 2 deaths earn 2 stars. With 1 hero, a single death gives 1 star. bGameOver always yields
    /// 0.
    /// </summary>
    public byte GetClearStar(bool bGameOver = false)
    {
        int iAliveCount = 0;
        int iDeadCount = 0;

        for (int idx = 0; idx < m_HeroCharList.Length; idx++)
        {
            if (m_HeroCharList[idx] == null)
                continue;

            ++iAliveCount;
            if (m_HeroCharList[idx].IsDead())
            {
                ++iDeadCount;
            }
        }

        byte starCount = 0;
        if (!bGameOver)
        {
            if (iDeadCount == 0)
                starCount = 3;
            else if (iDeadCount <= iAliveCount / 2)
                starCount = 2;
            else
                starCount = 1;
        }

        return starCount;
    }

    /// <summary>
    /// Maps with an index above 1200 allow camera movement while the stage has fewer than 3 rounds
    /// or roundCount is below 2. Other maps use 2 rounds and roundCount below 1. For example, map
    /// 1300 with 4 rounds returns true for roundCount 0 and 1, and map 1000 with 3 rounds only for
    /// roundCount 0.
    /// </summary>
    public bool GetCameraMove()
    {
        if (EpicTales.s_Instance.stageInfo.iMapIdx > 1200)
        {
            return EpicTales.s_Instance.stageInfo.roundInfo.Count < 3 || roundCount < 2;
        }
        else
        {
            return EpicTales.s_Instance.stageInfo.roundInfo.Count < 2 || roundCount < 1;
        }
    }
}

/*
 * Animates an experience bar that fills from a starting level and experience to the result of
 * adding earned experience, with a percentage label, a level number and a level-up effect.
 * StartAnimation sets the starting display and either arms Update or calls EndAction at once when
 * there is nothing to animate. Update then counts the earned experience up frame by frame, moving
 * to the next level whenever the bar passes full. EndAnimation jumps to the final level and fill,
 * stops Update and calls EndAction. The current level is always initLv + lvUpVal, and the
 * experience inside that level is initExp + counted experience - lvUpExp.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class FilledAnimation : MonoBehaviour
{
    public Image      filledImg;
    public Image      levelUpImg;
    public Text       expPerNum;
    /// <summary>
    /// Shows the current level through SetSpriteNumber whenever the displayed level changes.
    /// </summary>
    public AutoMakeSpriteNumber levelPanel;
    /// <summary>
    /// Called once the bar reaches its final state, either from StartAnimation when nothing needs
    /// animating or from EndAnimation.
    /// </summary>
    public Action     EndAction;

    /// <summary>
    /// Gates Update; set only by StartAnimation when an animation is needed and cleared by
    /// EndAnimation.
    /// </summary>
    bool              updateValues;
    bool              levelUp;
    /// <summary>
    /// Makes EndAnimation run its body only once per component.
    /// </summary>
    bool              disposed;

    /// <summary>
    /// tempVal is the earned experience counted so far, lvUpExp the sum of table entries used up by
    /// the levels crossed, and lvUpVal the number of levels crossed.
    /// </summary>
    int               tempVal;
    int               lvUpExp;
    int               lvUpVal;

    int               initLv;
    int               initExp;
    int               earnedExp;

    float delayTime;

    /// <summary>
    /// Entry level + 1 is used as the experience needed to leave that level, so every ratio below
    /// divides by expTable[currentLevel + 1].
    /// </summary>
    List<int> expTable = new List<int> ();

    BaseObj obj;

    /// <summary>
    /// Hides the bar, level-up image and label until StartAnimation fills them in.
    /// </summary>
    void Awake()
    {
        if (filledImg != null)
        {
            filledImg.fillAmount = 0f;
        }

        if (levelUpImg != null)
        {
            levelUpImg.enabled = false;
        }

        if (expPerNum != null)
        {
            expPerNum.enabled = false;
        }
    }

    void Start()
    {
    
    }

    /// <summary>
    /// obj must be non-null; its char type picks both the experience table and the level caps used
    /// here, in Update and in EndAnimation.
    /// </summary>
    public void StartAnimation(int initLv, int initExp, int earendExp, Action EndAction,float delayTime,BaseObj obj)
    {
        this.initLv = initLv;
        this.initExp = initExp;
        this.earnedExp = earendExp;
        this.delayTime = delayTime;

        // Heroes and avatars read the LEVEL table; every other type reads the SUMMONLEVEL table.
        if (obj.IsCharType () == eCharType.Hero|| obj.IsCharType () == eCharType.Avatar) {
            expTable = EpicTales.s_Instance.m_protoDataMgr.levelElementDic [(int)eTbl.LEVEL].level;
        } else {
            expTable = EpicTales.s_Instance.m_protoDataMgr.levelElementDic [(int)eTbl.SUMMONLEVEL].level;
        }

        this.EndAction = EndAction;
        this.obj = obj;

        if (filledImg != null)
        {
            bool isEndExp = false;
            if (obj.IsCharType () == eCharType.Hero || obj.IsCharType () == eCharType.Avatar) {
                // At a level cap the bar is drawn empty, because there is no next table entry to
                // divide by.
                if (initLv == Const.c_iMaxLordLevel||initLv == obj.GetTranscendencMaxLevel()) {
                    isEndExp = true;
                }
            } else {
                if (initLv == obj.GetSummonRealMaxLevel()) {
                    isEndExp = true;
                }
            }

            if (isEndExp) {
                filledImg.fillAmount = 0f;
            } else {
                // For example initExp 50 with expTable[initLv + 1] of 200 gives a fill of 0.25.
                filledImg.fillAmount = initExp / (float)expTable [initLv + 1];
            }
        }

        bool isNextExpPer = true;

        if (expPerNum != null)
        {
            expPerNum.enabled = true;

            if (obj.IsCharType () == eCharType.Hero || obj.IsCharType () == eCharType.Avatar) {
                if (initLv == Const.c_iMaxLordLevel || initLv == obj.GetTranscendencMaxLevel()) {
                    expPerNum.text = "MAX";
                    isNextExpPer = false;
                } else if (initLv == obj.GetRealMaxLevel () && initExp == expTable [initLv + 1]) {
                    expPerNum.text = "FULL";
                    isNextExpPer = false;
                } else {
                    var progressRatio    = initExp / (float)expTable [initLv + 1];
                    var percentageRounded = Mathf.RoundToInt (progressRatio * 100);
                    // Rounding is clamped so partial progress never reads 0% or 100%: a ratio of
                    // 0.004 rounds to 0 and shows 1%, and 0.996 rounds to 100 and shows 99%.
                    if (percentageRounded == 0 && initExp > 0f) {
                        percentageRounded = 1;
                    }else if(percentageRounded == 100 && progressRatio < 1f){
                        percentageRounded = 99;
                    }
                    expPerNum.text             = string.Format ("{0}%", percentageRounded);
                }
            } else {
                if (initLv  == obj.GetSummonRealMaxLevel()) {
                    expPerNum.text = "MAX";
                    isNextExpPer = false;
                } else {
                    var progressRatio    = initExp / (float)expTable [initLv + 1];
                    var percentageRounded = Mathf.RoundToInt (progressRatio * 100);
                    if (percentageRounded == 0 && initExp > 0f) {
                        percentageRounded = 1;
                    }else if(percentageRounded == 100 && progressRatio < 1f){
                        percentageRounded = 99;
                    }
                    expPerNum.text             = string.Format ("{0}%", percentageRounded);
                }
            }           
        }

        if (levelPanel != null)
        {
            levelPanel.SetSpriteNumber(initLv);
        }

        // With no earned experience the animation is skipped and EndAction runs synchronously
        // inside this call.
        if (earendExp <= 0){
            isNextExpPer = false;
        }

        if (isNextExpPer){
            updateValues = true;
        }else{
            EndAction ();
        }
    }

    /// <summary>
    /// Can be called early from outside or by Update when counting finishes; either way it computes
    /// the final state from the whole earned experience rather than from tempVal.
    /// </summary>
    public void EndAnimation()
    {
        if (disposed)
        {
            return;
        }
        disposed = true;
        updateValues = false;

        // Uses up one level per pass until the leftover fits. Example: initExp 50, earnedExp 400,
        // table entries 200 then 300: pass one gives 450/200 ≥ 1, so lvUpExp becomes 200 and
        // lvUpVal 1; pass two gives 250/300, about 0.83, shown as 83%.
        while (true) {
            bool isEndExp = false;
            if (obj.IsCharType () == eCharType.Hero || obj.IsCharType () == eCharType.Avatar) {
                if (initLv + lvUpVal == Const.c_iMaxLordLevel|| initLv + lvUpVal ==  obj.GetTranscendencMaxLevel()) {
                    isEndExp = true;
                } else if (initLv + lvUpVal == obj.GetRealMaxLevel () && initExp + earnedExp - lvUpExp >= expTable [lvUpVal + initLv + 1]) {
                    isEndExp = true;
                }

                // The capped ending is only taken when filledImg is assigned.
                if (isEndExp && filledImg != null) {
                    if (initLv + lvUpVal == Const.c_iMaxLordLevel || initLv + lvUpVal == obj.GetTranscendencMaxLevel()) {
                        if (filledImg != null) {
                            filledImg.fillAmount = 0f;
                        }

                        if (expPerNum != null) {
                            expPerNum.text = "MAX";
                        }
                    } else {
                        if (filledImg != null) {
                            filledImg.fillAmount = 1f;
                        }

                        if (expPerNum != null) {
                            expPerNum.text = "FULL";
                        }
                    }

                    if (levelPanel != null) {
                        levelPanel.SetSpriteNumber (initLv + lvUpVal);
                    }
                    break;
                }

                var pctInDecimal = (initExp + earnedExp - lvUpExp) / (float)expTable [lvUpVal + initLv + 1];
                if (pctInDecimal >= 1) {
                    lvUpExp += expTable [lvUpVal + initLv + 1];
                    ++lvUpVal;

                    // Each crossed level starts CoLevelUp, but its levelUp flag lets only the
                    // first call play the effect.
                    StartCoroutine (CoLevelUp (1f));
                } else {
                    if (filledImg != null) {
                        filledImg.fillAmount = pctInDecimal;
                    }

                    if (expPerNum != null) {
                        var percentageRounded = Mathf.RoundToInt (pctInDecimal * 100);
                        if (percentageRounded == 0 && initExp + earnedExp - lvUpExp > 0f) {
                            percentageRounded = 1;
                        }else if(percentageRounded == 100 && pctInDecimal < 1f){
                            percentageRounded = 99;
                        }
                        expPerNum.text            = string.Format ("{0}%", percentageRounded);
                    }

                    if (levelPanel != null)
                    {
                        levelPanel.SetSpriteNumber(initLv + lvUpVal);
                    }
                    break;
                }
            } else {
                if (initLv + lvUpVal == obj.GetSummonRealMaxLevel ()) {
                    isEndExp = true;
                } 

                if (isEndExp && filledImg != null) {
                    if (initLv + lvUpVal == obj.GetSummonRealMaxLevel()) {
                        if (filledImg != null) {
                            filledImg.fillAmount = 0f;
                        }

                        if (expPerNum != null) {
                            // Summons at their cap show Max Level with an empty bar.
                            expPerNum.text = "Max Level";
                        }
                    } 

                    if (levelPanel != null) {
                        levelPanel.SetSpriteNumber (initLv + lvUpVal);
                    }
                    break;
                }

                var pctInDecimal = (initExp + earnedExp - lvUpExp) / (float)expTable [lvUpVal + initLv + 1];
                if (pctInDecimal >= 1)
                {
                    lvUpExp += expTable[lvUpVal + initLv + 1];
                    ++lvUpVal;

                    StartCoroutine(CoLevelUp(1f));
                }
                else
                {
                    if (filledImg != null)
                    {
                        filledImg.fillAmount = pctInDecimal;
                    }

                    if (expPerNum != null)
                    {
                        var percentageRounded = Mathf.RoundToInt(pctInDecimal * 100);
                        if (percentageRounded == 0 && initExp + earnedExp - lvUpExp > 0f) {
                            percentageRounded = 1;
                        }else if(percentageRounded == 100 && pctInDecimal < 1f){
                            percentageRounded = 99;
                        }
                        expPerNum.text = string.Format("{0}%", percentageRounded);
                    }

                    if (levelPanel != null)
                    {
                        levelPanel.SetSpriteNumber(initLv + lvUpVal);
                    }
                    break;
                }

            }
        }
        EndAction();
    }

    /// <summary>
    /// Plays the level-up sound and effect, then fades levelUpImg in from transparent to opaque;
    /// the levelUp flag is never cleared, so this plays at most once per component.
    /// </summary>
    IEnumerator CoLevelUp(float actionTime)
    {
        if (levelUp)
        {
            yield break;
        }
        levelUp = true;
        EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)UIsound.CHARACTER_LEVEL_UP);// 13
        ShowLevelIpEff();

        levelUpImg.enabled = true;
        levelUpImg.color = new Color(1f, 1f, 1f, 0f);
        while (actionTime > 0f)
        {
            yield return null;

            actionTime -= Time.deltaTime;

            // With actionTime 1, the alpha equals the time elapsed, going from 0 to 1 over one
            // second; the final assignment sets it fully opaque once the time has run out.
            var alpha = 1f - actionTime;

            levelUpImg.color = new Color(1f, 1f, 1f, alpha / 1f);
        }
        levelUpImg.color = new Color(1f, 1f, 1f, 1f);
    }

    void ShowLevelIpEff()
    {
        // Creates the level-up effect prefab under this transform at its local origin with unit
        // scale.
        var instObj          = Instantiate(BundleResources.Load("Prefabs/UI/UIEff/Fx_LevelUp_02"), Vector3.zero, Quaternion.identity) as GameObject;
        instObj.transform.SetParent(transform);
        instObj.transform.localPosition = Vector3.zero;
        instObj.transform.localScale = Vector3.one;
        instObj.name                         = "LevelUpEff";
        // The effect object is destroyed after 2 seconds.
        DestroyObject(instObj.gameObject, 2f);
    }

    /// <summary>
    /// Runs only between StartAnimation and EndAnimation, and first waits out delayTime.
    /// </summary>
    void Update()
    {
        if (!updateValues)
        {
            return;
        }

        if (delayTime > 0f)
        {
            delayTime -= Time.deltaTime;
            return;
        }

        // About earnedExp per second is counted, so the bar takes roughly one second. Example:
        // earnedExp 300 at 0.016 s per frame adds 5 per frame; earnedExp 20 would add 0.32, which
        // rounds to 0 and is raised to 1.
        var addTempVal = Mathf.RoundToInt (Time.deltaTime * earnedExp);
        if (addTempVal <= 0) {
            addTempVal = 1;
        }

        tempVal += addTempVal;
        // Once the count passes earnedExp, EndAnimation sets the exact final values in place of
        // the frame-based ones.
        if (tempVal > earnedExp)
        {
            EndAnimation();
            return;
        }

        var pctInDecimal = 0f;

        if (filledImg != null)
        {
            // pctInDecimal is only computed while the bar is assigned; without it the label uses
            // 0.
            pctInDecimal = (initExp + tempVal - lvUpExp) / (float)expTable[lvUpVal + initLv + 1];

            // Example: initExp 150, tempVal 60 and a level entry of 200 give 1.05, so lvUpExp
            // becomes 200, lvUpVal becomes 1, and the bar restarts at 10 divided by the next
            // entry.
            if (pctInDecimal >= 1f)
            {
                // A cap reached here hands over to EndAnimation, which shows MAX or FULL.
                if (obj.IsCharType () == eCharType.Hero || obj.IsCharType () == eCharType.Avatar) {
                    if (initLv + lvUpVal == Const.c_iMaxLordLevel || initLv + lvUpVal == obj.GetTranscendencMaxLevel ())
                    {
                        EndAnimation();
                        return;
                    }
                    else if (initLv + lvUpVal == obj.GetRealMaxLevel () && initExp + tempVal - lvUpExp >= expTable [lvUpVal + initLv + 1])
                    {
                        EndAnimation();
                        return;
                    }
                } else {
                    if (initLv + lvUpVal == obj.GetSummonRealMaxLevel ())
                    {
                        EndAnimation();
                        return;
                    }
                }

                lvUpExp += expTable[lvUpVal + initLv + 1];
                ++lvUpVal;

                pctInDecimal = (initExp + tempVal - lvUpExp) / (float)expTable[lvUpVal + initLv + 1];

                // A second level can be crossed in the same frame when one frame's count spans a
                // whole short level; more than two are left to later frames or to EndAnimation.
                if (pctInDecimal >= 1f)
                {
                    if (obj.IsCharType () == eCharType.Hero || obj.IsCharType () == eCharType.Avatar) {
                        if (initLv + lvUpVal == Const.c_iMaxLordLevel || initLv + lvUpVal == obj.GetTranscendencMaxLevel ())
                        {
                            EndAnimation();
                            return;
                        }
                        else if (initLv + lvUpVal == obj.GetRealMaxLevel () && initExp + tempVal - lvUpExp >= expTable [lvUpVal + initLv + 1])
                        {
                            EndAnimation();
                            return;
                        }

                    } else {
                        if (initLv + lvUpVal == obj.GetSummonRealMaxLevel ())
                        {
                            EndAnimation();
                            return;
                        }
                    }
                    lvUpExp += expTable[lvUpVal + initLv + 1];
                    ++lvUpVal;
                }
                StartCoroutine(CoLevelUp(1f));
            }

            filledImg.fillAmount = pctInDecimal;
        }

        if (expPerNum != null)
        {
            var percentageRounded = Mathf.RoundToInt(pctInDecimal * 100);
            if (percentageRounded == 0 && initExp + tempVal - lvUpExp > 0f) {
                percentageRounded = 1;
            }else if(percentageRounded == 100 && pctInDecimal < 1f){
                percentageRounded = 99;
            }
            expPerNum.text = string.Format("{0}%", percentageRounded);
        }

        if (levelPanel != null)
        {
            levelPanel.SetSpriteNumber(initLv + lvUpVal);
        }
    }
}

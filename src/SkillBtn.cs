/*
 * Drives one skill button in battle, resolving its character from BattleMgr's hero or enemy array
 * by iIdx according to bAllyAttack. OnClick fires the action: ACTIVE and FINAL go to
 * StartUserSkill, and the other types become an AttackOrder with a mapped animation. Down, Exit,
 * Enter and Up form a press-and-hold flow for the final skill: Down freezes Time.timeScale, dims
 * finalBgImage, sets finalChar and poses the characters, and Up later either fires OnClick or
 * undoes that setup. Click is a one-tap path used only in Abyss and tutorial stages. The held
 * state lives in isDown and bExit plus BattleMgr's finalChar and finalTargeting.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SkillBtn : MonoBehaviour
{
    /// <summary>
    /// Slot index into m_HeroCharList when bAllyAttack is set, otherwise into m_EnemyCharList;
    /// SkillUIMgr assigns the same value to every button it owns.
    /// </summary>
    public int iIdx;
    public Text text;
    public Button btn;
    public UIBarMgr hpBar;
    public UIBarMgr mpBar;
    public Image mi_HeroIcon;
    public Image mi_HeroFrame;
    public Image mi_HeroGrade;
    public Image mi_HeroSeed;
    public CharObj charObj;

    public GameObject finalEff;
    public GameObject finalAvatarEff;

    /// <summary>
    /// True only after Down passed every final-skill check and started the frozen targeting view;
    /// Exit and Enter ignore input without it, and Up uses it to choose between finishing the hold
    /// and just hiding the description.
    /// </summary>
    private bool isDown = false;
    /// <summary>
    /// Set by Exit when the pointer leaves the button during a hold; Up treats a release with bExit
    /// set and finalTargeting cleared (the pointer came back through Enter) as a cancel.
    /// </summary>
    private bool bExit = false;

    /// <summary>
    /// Picks OnClick's branch: ACTIVE and FINAL start a user skill, while AUTO1-3 and ATTACK issue
    /// an attack order.
    /// </summary>
    public eSkillType skillType = eSkillType.ACTIVE;

    // Use this for initialization
    void Start()
    {
        // Replaces any inspector-assigned Button with the one on this GameObject; GetComponent
        // yields null if there is none, which SkillUIMgr checks before touching btn.
        btn = gameObject.GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void OnClick()
    {
        // 튜토리얼전용
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
        {
            BattleMgr.s_Instance.tutorialArrow.SetActive(false);
            BattleMgr.s_Instance.tutorialFrame.gameObject.SetActive(false);
        }

        // Up reaches OnClick after a drag-out release (bExit true with finalTargeting still set),
        // so the flag is cleared here before the skill fires.
        bExit = false;

        // beforeSpeedBattle runs before the IsPlaying check, so it happens even when the click is
        // then ignored.
        BattleMgr.s_Instance.beforeSpeedBattle();
        if (!BattleMgr.s_Instance.IsPlaying())
            return;

        // Same lookup as in Down, Up and Click: with bAllyAttack the index points into the hero
        // array, otherwise into the enemy array.
        CharObj obj = null;
        if (BattleMgr.s_Instance.bAllyAttack)
        {
            obj = BattleMgr.s_Instance.m_HeroCharList[this.iIdx];
        }
        else
        {
            obj = BattleMgr.s_Instance.m_EnemyCharList[this.iIdx];
        }

        if (skillType == eSkillType.ACTIVE || skillType == eSkillType.FINAL)
        {
            obj.StartUserSkill(obj, skillType);
        }
        else //자동스킬은 이걸로 구분해준다
        {
            // attack is the default, so any skill type not listed in the switch also ends up as a
            // plain attack order.
            AnimState ani = AnimState.attack;
            switch (skillType)
            {
                case eSkillType.AUTO1:
                    ani = AnimState.skill_auto1;
                    break;
                case eSkillType.AUTO2:
                    ani = AnimState.skill_auto2;
                    break;
                case eSkillType.AUTO3:
                    ani = AnimState.skill_auto3;
                    break;
                case eSkillType.ATTACK:
                    ani = AnimState.attack;
                    break;
            }



            // Only AUTO1-3 pass true, marking the order as a skill; ATTACK passes false.
            if (ani == AnimState.attack)
                obj.AttackOrder(false, ani);
            else
                obj.AttackOrder(true, ani); // 스킬로 사용
        }
    }

    public void Down()
    {
        // Arena stages ignore hold input entirely; Up and Click return there too.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
            return;

        CharObj obj = null;
        if (BattleMgr.s_Instance.bAllyAttack)
        {
            obj = BattleMgr.s_Instance.m_HeroCharList[this.iIdx];
        }
        else
        {
            obj = BattleMgr.s_Instance.m_EnemyCharList[this.iIdx];
        }

        // In Abyss, only final skills targeting AREA_PLAYER_TEAM4 or AREA_FRAY_PLANE use the hold
        // flow; any other target type only shows the description here and is fired from Click
        // instead, whose check is the mirror of this one.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss &&
            obj.baseObj.GetSkill(eSkillType.FINAL).m_iTargetType != (int)FinalSkillTargetType.AREA_PLAYER_TEAM4 &&
            obj.baseObj.GetSkill(eSkillType.FINAL).m_iTargetType != (int)FinalSkillTargetType.AREA_FRAY_PLANE)
        {
            // Grade 0 characters get no description; false keeps it up with no timeout until Up
            // hides it.
            if (obj.baseObj.m_iGrade > 0)
                BattleMgr.s_Instance.skillDescInfo.ShowInfo(obj.baseObj.GetSkill(eSkillType.FINAL), false);

            return;
        }

        // The tutorial character with vnum 101 fires its final skill through Click while
        // bTutoSkill is set, so the hold only shows the description here.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial &&
            obj.m_iVnum == 101 && obj.bTutoSkill)
        {
            if (obj.baseObj.m_iGrade > 0)
                BattleMgr.s_Instance.skillDescInfo.ShowInfo(obj.baseObj.GetSkill(eSkillType.FINAL), false);

            return;
        }

        // Start only if the character is alive, has full mana, IsRun and IsOnCC are false, the
        // battle is playing, m_iFinalSkillTime is not positive and m_bAbyssFinalSkill is off; Up
        // repeats this check at release.
        if (!obj.IsDead() && obj.IsMaxMana() && !obj.IsRun() && !obj.IsOnCC && BattleMgr.s_Instance.IsPlaying() &&
            BattleMgr.s_Instance.m_iFinalSkillTime <= 0f && !BattleMgr.s_Instance.m_bAbyssFinalSkill)
        {
            isDown = true;

            // Up's tutorial check reads finalChar.targetPos, and every cancel path sets finalChar
            // back to null.
            BattleMgr.s_Instance.finalChar = obj;
            // Alpha 0.7 dims the battlefield; the cancel paths reset it to opaque black and hide
            // it.
            BattleMgr.s_Instance.finalBgImage.color = new Color(0f, 0f, 0f, 0.7f);
            BattleMgr.s_Instance.finalBgImage.gameObject.SetActive(true);

            // The caster plays its final pose, and the following timeScale 0 freezes scaled time;
            // SkillDescInfo counts in real time but only hides at timeScale 1 or 0.2, so the
            // description stays up while frozen.
            obj.anim.PlayNow(EnumNames.GetName(AnimState.skill_final));

            //시간 멈추기

            Time.timeScale = 0f;

            List<CharObj> myList = new List<CharObj>();
            List<CharObj> tgList = new List<CharObj>();
            // myList is the caster's side and tgList the opposing side, chosen by IsPlayer rather
            // than by bAllyAttack.
            if (obj.IsPlayer())
            {
                myList = BattleMgr.s_Instance.arrPlayerList;
                tgList = BattleMgr.s_Instance.arrMonsterList;
            }
            else
            {
                myList = BattleMgr.s_Instance.arrMonsterList;
                tgList = BattleMgr.s_Instance.arrPlayerList;
            }
            for (int i = 0; i < myList.Count; i++)
            {
                if (myList[i] == null)
                    continue;

                // Only the caster gets true as the third FinalAnimation argument; allies and
                // opponents get false. The 0f first argument is what the restore paths replace
                // with 1f.
                if (myList[i] == obj)
                {
                    myList[i].FinalAnimation(0f, true, true, false);
                }
                else
                {
                    myList[i].FinalAnimation(0f, true, false, false);
                }
            }
            for (int i = 0; i < tgList.Count; i++)
            {
                if (tgList[i] == null)
                    continue;

                tgList[i].FinalAnimation(0f, true, false, false);
            }

            // In Abyss stages enemy slot 0 is posed as well, and both Up cancel branches for Abyss
            // mirror this with 1f.
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
            {
                BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0f, true, false, false);
            }
            // Called without a false second argument, so the description times out after 1.5 s of
            // real time.
            if (obj.baseObj.m_iGrade > 0)
                BattleMgr.s_Instance.skillDescInfo.ShowInfo(obj.baseObj.GetSkill(eSkillType.FINAL));
        }
        else if (obj.baseObj.m_iGrade > 0)
        {
            // Checks failed: the description stays up with no timeout and isDown stays false, so
            // Up only hides it.
            BattleMgr.s_Instance.skillDescInfo.ShowInfo(obj.baseObj.GetSkill(eSkillType.FINAL), false);
        }
    }

    public void Up()
    {
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
            return;

        CharObj obj = null;
        if (BattleMgr.s_Instance.bAllyAttack)
        {
            obj = BattleMgr.s_Instance.m_HeroCharList[this.iIdx];
        }
        else
        {
            obj = BattleMgr.s_Instance.m_EnemyCharList[this.iIdx];
        }
        // These two early returns mirror Down: Down only showed the description in these cases, so
        // release only hides it.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss &&
            obj.baseObj.GetSkill(eSkillType.FINAL).m_iTargetType != (int)FinalSkillTargetType.AREA_PLAYER_TEAM4 &&
            obj.baseObj.GetSkill(eSkillType.FINAL).m_iTargetType != (int)FinalSkillTargetType.AREA_FRAY_PLANE)
        {
            BattleMgr.s_Instance.skillDescInfo.HideInfo();
            return;
        }
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial &&
            obj.m_iVnum == 101 && obj.bTutoSkill)
        {
            BattleMgr.s_Instance.skillDescInfo.HideInfo();
            return;
        }

        // Guided tutorial final skill: vnum 201 must land near the living enemy with vnum 116, and
        // vnum 203 near the living hero with vnum 1; the required position is taken with y
        // flattened to 0.
        if (isDown && EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial && obj.bTutoSkill)
        {
            // Stays at the origin if no matching target is found or the vnum is neither 201 nor
            // 203.
            Vector3 targetPos = Vector3.zero;
            if (obj.m_iVnum == 201)
            {
                for (int i = 0; i < BattleMgr.s_Instance.m_EnemyCharList.Length; i++)
                {
                    if (BattleMgr.s_Instance.m_EnemyCharList[i] == null || BattleMgr.s_Instance.m_EnemyCharList[i].IsDead())
                        continue;

                    if (BattleMgr.s_Instance.m_EnemyCharList[i].m_iVnum == 116)
                    {
                        targetPos = new Vector3(BattleMgr.s_Instance.m_EnemyCharList[i].transform.position.x, 0f, BattleMgr.s_Instance.m_EnemyCharList[i].transform.position.z);
                        break;
                    }
                }
            }
            else if (obj.m_iVnum == 203)
            {
                for (int i = 0; i < BattleMgr.s_Instance.m_HeroCharList.Length; i++)
                {
                    if (BattleMgr.s_Instance.m_HeroCharList[i] == null || BattleMgr.s_Instance.m_HeroCharList[i].IsDead())
                        continue;

                    if (BattleMgr.s_Instance.m_HeroCharList[i].m_iVnum == 1)
                    {
                        targetPos = new Vector3(BattleMgr.s_Instance.m_HeroCharList[i].transform.position.x, 0f, BattleMgr.s_Instance.m_HeroCharList[i].transform.position.z);
                        break;
                    }
                }
            }

            // Example: finalChar.targetPos (3,0,0) against a required (5,0,0) gives distance 2 >
            // 1.7, so the release is cancelled; within 1.7 it falls through to the normal release
            // below.
            if (Vector3.Distance(BattleMgr.s_Instance.finalChar.targetPos, targetPos) > 1.7f)
            {
                // Undoes Down's setup: the caster is cleared, the background reset and hidden, and
                // every character returned to normal pose with 1f.
                BattleMgr.s_Instance.finalChar = null;
                BattleMgr.s_Instance.finalBgImage.color = new Color(0, 0, 0, 1.0f);
                BattleMgr.s_Instance.finalBgImage.gameObject.SetActive(false);

                if (obj.m_iVnum == 13 && obj.graylordCrouch) //앉아서 기다리기
                    obj.anim.PlayNow(EnumNames.GetName(AnimState.stand_active));
                else
                    obj.anim.PlayNow(EnumNames.GetName(AnimState.stand));


                for (int i = 0; i < BattleMgr.s_Instance.arrPlayerList.Count; i++)
                {
                    if (BattleMgr.s_Instance.arrPlayerList[i] == null)
                        continue;

                    BattleMgr.s_Instance.arrPlayerList[i].FinalAnimation(1f, false, false, false);
                }
                for (int i = 0; i < BattleMgr.s_Instance.arrMonsterList.Count; i++)
                {
                    if (BattleMgr.s_Instance.arrMonsterList[i] == null)
                        continue;

                    BattleMgr.s_Instance.arrMonsterList[i].FinalAnimation(1f, false, false, false);
                }

                BattleMgr.s_Instance.finalTargeting = false;
                isDown = false;

                BattleMgr.s_Instance.skillDescInfo.HideInfo();
                BattleMgr.s_Instance.beforeSpeedBattle();
                return;
            }
        }

        // isDown is cleared on every release path, so the next press starts clean.
        if (isDown)
        {
            isDown = false;

            // bExit with finalTargeting cleared means the pointer left the button and came back
            // through Enter, which cancels; releasing while still outside (finalTargeting true),
            // or without ever leaving, falls through and fires the skill.
            if (bExit && !BattleMgr.s_Instance.finalTargeting)
            {
                BattleMgr.s_Instance.finalChar = null;

                BattleMgr.s_Instance.finalBgImage.color = new Color(0, 0, 0, 1.0f);
                BattleMgr.s_Instance.finalBgImage.gameObject.SetActive(false);

                if (obj.m_iVnum == 13 && obj.graylordCrouch) //앉아서 기다리기
                    obj.anim.PlayNow(EnumNames.GetName(AnimState.stand_active));
                else
                    obj.anim.PlayNow(EnumNames.GetName(AnimState.stand));


                for (int i = 0; i < BattleMgr.s_Instance.arrPlayerList.Count; i++)
                {
                    if (BattleMgr.s_Instance.arrPlayerList[i] == null)
                        continue;

                    BattleMgr.s_Instance.arrPlayerList[i].FinalAnimation(1f, false, false, false);
                }
                for (int i = 0; i < BattleMgr.s_Instance.arrMonsterList.Count; i++)
                {
                    if (BattleMgr.s_Instance.arrMonsterList[i] == null)
                        continue;

                    BattleMgr.s_Instance.arrMonsterList[i].FinalAnimation(1f, false, false, false);
                }
                if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
                {
                    BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(1f, false, false, false);
                }

                BattleMgr.s_Instance.skillDescInfo.HideInfo();
                BattleMgr.s_Instance.beforeSpeedBattle();

                // Cleared here because this branch returns before OnClick, which otherwise resets
                // it.
                bExit = false;

                return;
            }

        }
        else
        {
            // Down never started a hold, so there is nothing to restore beyond the description.
            BattleMgr.s_Instance.skillDescInfo.HideInfo();
            return;
        }

        // The conditions are checked again at release; if they no longer hold, the else branch
        // restores poses and the background instead of firing.
        if (!obj.IsDead() && obj.IsMaxMana() && !obj.IsRun() && !obj.IsOnCC && BattleMgr.s_Instance.IsPlaying()
            && BattleMgr.s_Instance.m_iFinalSkillTime <= 0f && !BattleMgr.s_Instance.m_bAbyssFinalSkill)
        {
            BattleMgr.s_Instance.finalChar = null;
            // With m_bSkillFinalEff on, the background is hidden; with it off, it stays shown at
            // alpha 0.82.
            if (BattleMgr.s_Instance.m_bSkillFinalEff)
            {
                BattleMgr.s_Instance.finalBgImage.color = new Color(0, 0, 0, 1.0f);
                BattleMgr.s_Instance.finalBgImage.gameObject.SetActive(false);
            }
            else
            {
                BattleMgr.s_Instance.finalBgImage.color = new Color(0, 0, 0, 0.82f);
            }
            BattleMgr.s_Instance.finalTargeting = false;

            // OnClick then starts the skill on the same character resolved above.
            OnClick();
        }
        else
        {
            // Cancel path: the same cleanup as the drag-back cancel, including the Abyss slot 0
            // restore.
            DBG.Log("SkillBtn Up Cancel");

            BattleMgr.s_Instance.skillDescInfo.HideInfo();

            BattleMgr.s_Instance.finalChar = null;
            BattleMgr.s_Instance.finalBgImage.color = new Color(0, 0, 0, 1.0f);
            BattleMgr.s_Instance.finalBgImage.gameObject.SetActive(false);
            BattleMgr.s_Instance.finalTargeting = false;
            BattleMgr.s_Instance.beforeSpeedBattle();
            for (int i = 0; i < BattleMgr.s_Instance.arrPlayerList.Count; i++)
            {
                if (BattleMgr.s_Instance.arrPlayerList[i] == null)
                    continue;

                BattleMgr.s_Instance.arrPlayerList[i].FinalAnimation(1f, false, false, false);
            }
            for (int i = 0; i < BattleMgr.s_Instance.arrMonsterList.Count; i++)
            {
                if (BattleMgr.s_Instance.arrMonsterList[i] == null)
                    continue;

                BattleMgr.s_Instance.arrMonsterList[i].FinalAnimation(1f, false, false, false);
            }
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
            {
                BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(1f, false, false, false);
            }
        }
    }

    /// <summary>
    /// Called when the pointer leaves the button. It counts only during an active hold with a
    /// caster set, and it sets finalTargeting so that Up fires instead of cancelling.
    /// </summary>
    public void Exit()
    {
        if (!isDown)
            return;

        if (BattleMgr.s_Instance.finalChar != null)
        {
            bExit = true;
            BattleMgr.s_Instance.finalTargeting = true;
        }
    }

    /// <summary>
    /// Pointer returned during a hold: clearing finalTargeting makes a following Up with bExit set
    /// cancel.
    /// </summary>
    public void Enter()
    {
        if (!isDown)
            return;

        BattleMgr.s_Instance.finalTargeting = false;
    }

    /// <summary>
    /// One-tap final skill for the cases Down skips: Abyss characters whose final target type is
    /// not one of the two area types, and the tutorial vnum 101 character while bTutoSkill is set.
    /// </summary>
    public void Click()
    {
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
            return;

        CharObj obj = null;
        if (BattleMgr.s_Instance.bAllyAttack)
        {
            obj = BattleMgr.s_Instance.m_HeroCharList[this.iIdx];
        }
        else
        {
            obj = BattleMgr.s_Instance.m_EnemyCharList[this.iIdx];
        }

        if (EpicTales.s_Instance.stageInfo.stageType != eStageType.Abyss &&
            EpicTales.s_Instance.stageInfo.stageType != eStageType.tutorial)
            return;

        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial &&
            obj.m_iVnum != 101)
            return;

        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial &&
            obj.m_iVnum == 101 && !obj.bTutoSkill)
            return;

        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss &&
            (obj.baseObj.GetSkill(eSkillType.FINAL).m_iTargetType == (int)FinalSkillTargetType.AREA_PLAYER_TEAM4 ||
            obj.baseObj.GetSkill(eSkillType.FINAL).m_iTargetType == (int)FinalSkillTargetType.AREA_FRAY_PLANE))
            return;

        // Same start conditions as Down; on success the characters are posed with 0f as in Down,
        // but time is not frozen and the background is untouched, then OnClick fires at once.
        if (!obj.IsDead() && obj.IsMaxMana() && !obj.IsRun() && !obj.IsOnCC && BattleMgr.s_Instance.IsPlaying()
            && BattleMgr.s_Instance.m_iFinalSkillTime <= 0f && !BattleMgr.s_Instance.m_bAbyssFinalSkill)
        {
            List<CharObj> myList = new List<CharObj>();
            List<CharObj> tgList = new List<CharObj>();
            if (obj.IsPlayer())
            {
                myList = BattleMgr.s_Instance.arrPlayerList;
                tgList = BattleMgr.s_Instance.arrMonsterList;
            }
            else
            {
                myList = BattleMgr.s_Instance.arrMonsterList;
                tgList = BattleMgr.s_Instance.arrPlayerList;
            }
            for (int i = 0; i < myList.Count; i++)
            {
                if (myList[i] == null)
                    continue;

                if (myList[i] == obj)
                {
                    myList[i].FinalAnimation(0f, true, true, false);
                }
                else
                {
                    myList[i].FinalAnimation(0f, true, false, false);
                }
            }
            for (int i = 0; i < tgList.Count; i++)
            {
                if (tgList[i] == null)
                    continue;

                tgList[i].FinalAnimation(0f, true, false, false);
            }
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
            {
                BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0f, true, false, false);
            }
            OnClick();
        }
    }
}

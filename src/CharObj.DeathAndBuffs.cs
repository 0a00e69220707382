/*
 * Drives a battle character through the end of its fight: the victory walk and pose, recovery
 * after a round, death or silent removal, and revival. SetDead first asks the deadNotifyAction
 * handlers in turn whether to cancel the death. It then clears combat state and strips buffs. It
 * returns bullet shooters to their pools, updates the shared BattleMgr monster counts and reward
 * drops, and starts the despawn coroutine. The buff, crowd-control and side queries read the
 * BattleMgr.s_Instance lists and the character's own buff collections. Summon behaviours such as
 * totems and the two helpers that fly out and back run as coroutines: they advance by
 * Time.deltaTime, and the helpers pause while m_bStateStop is set.
 */
using UnityEngine;

public partial class CharObj : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Coroutine that walks the character to victoryPoints[iPos], turns it toward the camera and
    /// plays the victory pose. bVictorySnd decides whether this character also triggers the victory
    /// sound and the filter change. When a victory clip exists the pose repeats until the coroutine
    /// is stopped, so the stand state at the end is reached only by characters without that clip.
    /// </summary>
    private System.Collections.IEnumerator CoVictoryApply(int iPos, bool bVictorySnd)
    {
        // The condition is tested first, so nothing is waited when everyone already stands.
        // Otherwise each frame subtracts deltaTime, and the loop gives up once about five seconds
        // have passed.
        float fTime = 5f;
        while (!BattleMgr.s_Instance.IsAllStand(true))
        {
            yield return null;

            fTime = fTime - Time.deltaTime;
            if (fTime <= 0f) break;
        }

        // 스토리 아카이브는 승리하면 Hp, MP 10% 회복시킨다
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
        {
            // Same formula as RoundClearHpRecover: 10% of HitPoint plus flat recovery plus party
            // bonus. For example, HitPoint 1000, HPRecovery 20 and bonus 5 give 125 HP.
            float recoverHp = baseObj.heroStatus.HPRecovery + fIncHpRecoverByParty;
            AddHp(this, (baseObj.heroStatus.HitPoint * 0.1f) + recoverHp);

            float recoverMana = baseObj.heroStatus.MPRecovery + fIncManaRecoverByParty;
            AddMana((MaxManaPoint * 0.1f) + recoverMana, true);
        }

        // 슬로모션 끝나기를 기다린 다음 동작을 시작한다.
        topAnimState = AnimState.none;
        skillAnimState = AnimState.none;
        tempAnimState = AnimState.none;
        // The upper animation layers are cleared so that the run set on the base layer is what
        // plays during the walk.
        baseAnimState = AnimState.run;

        while (true)
        {
            // The destination is read again every frame. Each step moves m_fmoveSpeed * deltaTime
            // along the normalized direction. The arrival test runs after the yield and uses
            // IsOnVictoryPoint instead of an exact position match.
            UnityEngine.Vector3 destDelta = BattleMgr.s_Instance.victoryPoints[iPos].transform.position
                                                      - myTransform.position;

            myTransform.position += destDelta.normalized * m_fmoveSpeed * Time.deltaTime;

            RotateToDir(destDelta, 0f);

            yield return null;

            if (IsOnVictoryPoint(BattleMgr.s_Instance.victoryPoints[iPos].transform.position))
            {
                baseAnimState = AnimState.stand;
                break;
            }
        }

        // 도착점으로 이동
        if (ownerObj != null && IsSummon())
        {
            // 소유주 옆으로 보내주기
            myTransform.position = new UnityEngine.Vector3(ownerObj.transform.position.x - 0.5f, ownerObj.transform.position.y, ownerObj.transform.position.z + 0.5f);
        }

        //카메라를 향하게
        myTransform.LookAt(new UnityEngine.Vector3(UnityEngine.Camera.main.transform.position.x, myTransform.position.y, UnityEngine.Camera.main.transform.position.z));

        // Only characters with a victory clip pose. The filter cutoffs change only when the BGM
        // flag is on, and the sound plays only when a sound player exists.
        if (anim.IsAnimClip(EnumNames.GetName(AnimState.victory)))
        {
            if (bVictorySnd)
            {
                if (EpicTales.s_Instance.m_bBgmSoundPaly)
                {
                    EpicTales.s_Instance.m_audioBoxMgr.AHPF.cutoffFrequency = EpicTales.s_Instance.m_audioBoxMgr.maxHighCutoffFrequency;
                    EpicTales.s_Instance.m_audioBoxMgr.ALPF.cutoffFrequency = EpicTales.s_Instance.m_audioBoxMgr.minLowCutoffFrequency;
                }
                if (m_SoundPlayer != null)
                { m_SoundPlayer.Sound_Victory(); }
            }

            // The pose goes on the top layer, with every other layer cleared.
            topAnimState = AnimState.victory;
            skillAnimState = AnimState.none;
            tempAnimState = AnimState.none;
            baseAnimState = AnimState.none;

            // This loop never exits: after each clip length, InitCurrentAnim restarts the current
            // animation, so the pose repeats until the coroutine is stopped or the object goes
            // away.
            while (true)
            {
                yield return new WaitForSeconds(anim.GetClipPlayTime(EnumNames.GetName(AnimState.victory)));
                //chara_2.0에 추가한 함수 현재 애니메이션 초기화.
                anim.InitCurrentAnim();
            }
        }

        // 승리포즈 끝나면 stand로 착지한다
        topAnimState = AnimState.none;
        skillAnimState = AnimState.none;
        tempAnimState = AnimState.none;
        baseAnimState = AnimState.stand;

        yield break;
    }

    /// <summary>
    /// Puts the character in its running pose facing yaw 90 degrees with pathfinding off, and by
    /// default also applies the round-clear recovery. m_iVnum 13 uses run_active instead of run
    /// while graylordCrouch is set.
    /// </summary>
    public void RunAnim(bool hpRecovery = true)
    {
        DisablePathFinding();
        myTransform.localRotation = UnityEngine.Quaternion.Euler(myTransform.localRotation.x, 90f, myTransform.localRotation.z);

        if (m_iVnum == 13 && graylordCrouch)
        {
            baseAnimState = AnimState.run_active;
        }
        else
        {
            baseAnimState = AnimState.run;
        }

        if (hpRecovery)
        {
            RoundClearHpRecover();
        }
    }

    /// <summary>
    /// Restores 10% of HitPoint plus HPRecovery and its party bonus. It also restores 10% of
    /// MaxManaPoint plus MPRecovery and its party bonus; for example, MaxManaPoint 200, MPRecovery
    /// 4 and bonus 0 give 24 mana.
    /// </summary>
    public void RoundClearHpRecover()
    {
        float recoverHp = baseObj.heroStatus.HPRecovery + fIncHpRecoverByParty;
        AddHp(this, (baseObj.heroStatus.HitPoint * 0.1f) + recoverHp);

        float recoverMana = baseObj.heroStatus.MPRecovery + fIncManaRecoverByParty;
        AddMana((MaxManaPoint * 0.1f) + recoverMana, true);
    }

    /// <summary>
    /// 자신이 사용하는 BulletShooter 를 등록한다
    /// </summary>
    public void SignInShooter(BulletShooter recvShooter)
    {
        // Each shooter type can be registered only once. A second shooter of the same type is
        // logged and ignored, so the first stays in shooterDic. SetDead later releases every
        // registered shooter to its pool.
        if (shooterDic.ContainsKey(recvShooter.shooterType))
        {
            DBG.LogError(name + "'s shooter type " + recvShooter.shooterType + " is overwrite");
            return;
        }

        shooterDic.Add(recvShooter.shooterType, recvShooter);
    }
}

public partial class CharObj
{
    /// <summary>
    /// Removes the character without a death animation. Unlike SetDead, it skips the death
    /// notifications, keeps the stand pose, changes no monster counts, drops no rewards and
    /// releases no shooters; it ends by starting CoSummonDeSpawn. Passing an attacker also spawns
    /// the ghost effect.
    /// </summary>
    public void SetExtinction(CharObj attacker = null)
    {
        if (attacker != null)
        {
            CreateVFX("Common/Fx_Ghost", attacker);
        }

        // When m_iVnum is 1010 to 1013, the owner's AUTO2 entry in skillCoolTime is set to that
        // slot's full m_fSkillCooltime as this summon goes away.
        if (m_iVnum == 1010 ||
            m_iVnum == 1011 ||
            m_iVnum == 1012 ||
            m_iVnum == 1013
            )
        {
            if (ownerObj != null)
            {
                int skillIndex = ownerObj.baseObj.GetSkillIndex(eSkillType.AUTO2);

                ownerObj.skillCoolTime[skillIndex] = ownerObj.baseObj.skillSlot[skillIndex].m_fSkillCooltime;
            }
        }

        // Only summons are forced to zero Hp and an empty HUD bar here.
        if (IsSummon())
        {
            Hp = 0f;
            if (myHud)
            {
                myHud.SetPoint(0f);
            }
        }

        gameObject.tag = "Died";

        DisablePathFinding();

        // 사망 애니메이션이 스킬연출에 영향 받지 않기 위해 가장 아래 기저 애니메이션에 넣어준다
        baseAnimState = AnimState.stand;
        tempAnimState = AnimState.none;

        topAnimState = AnimState.none;
        skillAnimState = AnimState.none;

        m_bAttackCancel = false;
        m_bUsingAttack = false;
        m_bUsingSkill = false;
        m_bUsingUserSkill = false;
        fAddAttackDistance = 0f;
        fSilenceTime = 0f;

        m_MainTarget = null;
        m_MarkTarget = null;

        // The attack delay goes back to the base delay plus bonus, as in SetDead and ReviveDead.
        m_fAttackRandomDelayTime = AttackDelay + fAddAttackSpeed;

        InitBuff();

        // 소환수 그림자 연출 오브젝터 꺼주기(소환수 연출 딜레이 버로우 어시 같이 한방에 뒤지면 수명이 너무 짧아져 못 삭제됨)
        StartCoroutine(CoSummonDeSpawn());
    }

    /// <summary>
    /// Returns false when a death notification handler cancels the death, and true otherwise.
    /// Passing false for notifyAction skips the handlers; the chained kills below use this so
    /// linked characters die without consulting their own handlers.
    /// </summary>
    public virtual bool SetDead(bool notifyAction = true)
    {
        if (notifyAction && deadNotifyAction != null)
        {
            // Handlers are called one at a time. The first one that returns true cancels the
            // death, the rest are not called, and the character is left untouched.
            foreach (ActionNotifyEventBasic action in deadNotifyAction.GetInvocationList())
            {
                if (action(this))
                {
                    return false;
                }
            }
        }

        // If the owner has not learned PASSIVE2, this death also kills the owner and the other
        // living summons the owner still owns. The owner dies only when it is m_iVnum 207, alive
        // and bEmilyPossesion is false. If PASSIVE2 is learned, the owner's MarioPassive2 runs
        // instead, but only while round time remains.
        if (m_iVnum == 1207)
        {
            var passive1Skill = ownerObj.baseObj.GetSkill(eSkillType.PASSIVE2);

            if(passive1Skill == null || passive1Skill.learnSkill == false)
            {
                if (bEmilyPossesion == false && ownerObj.m_iVnum == 207
                    && !ownerObj.IsDead())
                {
                    ownerObj.Hp = 0;
                    ownerObj.SetDead(false);
                }

                // Index 0 of summonList is skipped, and only entries whose ownerObj is still this
                // owner are killed.
                for (int i = 1; i < ownerObj.summonList.Count; ++i) //Emily부터 뒤짐.
                {
                    var summonObj = ownerObj.summonList[i];
                    if (summonObj == null || summonObj.IsDead())
                    {
                        continue;
                    }

                    if (summonObj.ownerObj != ownerObj)
                    {
                        continue;
                    }

                    if (!summonObj.IsDead())
                    {
                        summonObj.SetDead(false);
                    }
                }
            }
            else
            {
                MarioObj marioObj = ownerObj as MarioObj;

                if (BattleMgr.s_Instance.fRoundTime > 0f)
                {
                    marioObj.MarioPassive2();
                }
            }
        }

        // Same cooldown handling as in SetExtinction.
        if (m_iVnum == 1010 ||
            m_iVnum == 1011 ||
            m_iVnum == 1012 ||
            m_iVnum == 1013
            )
        {
            if (ownerObj != null)
            {
                int skillIndex = ownerObj.baseObj.GetSkillIndex(eSkillType.AUTO2);

                ownerObj.skillCoolTime[skillIndex] = ownerObj.baseObj.skillSlot[skillIndex].m_fSkillCooltime;
            }
        }

        if (IsSummon())
        {
            Hp = 0;
            if (myHud)
            {
                myHud.SetPoint(0f);
            }
        }

        gameObject.tag = "Died";

        DisablePathFinding();

        // 사망 애니메이션이 스킬연출에 영향 받지 않기 위해 가장 아래 기저 애니메이션에 넣어준다
        if (!bAbyssBoss)
        {
            // bAbyssBoss characters keep their current base animation instead of switching to die.
            baseAnimState = AnimState.die;
        }
        tempAnimState = AnimState.none;

        topAnimState = AnimState.none;
        skillAnimState = AnimState.none;

        m_bAttackCancel = false;
        m_bUsingAttack = false;
        m_bUsingSkill = false;
        m_bUsingUserSkill = false;
        fAddAttackDistance = 0f;
        fSilenceTime = 0f;

        m_MainTarget = null;
        m_MarkTarget = null;

        m_fAttackRandomDelayTime = AttackDelay + fAddAttackSpeed;
        InitBuff();

        if (trailController != null)
        {
            trailController.OffTrailVFX(0);
        }

        // 리스트를 지우면서 리스트를 참조해서 봉회하는 SetHeals때문에 NullReferenceException 오류가 종종 출력 되고 있어 CharObj 객체가 사망할시 삭제해줘야하는 Buff목록들을 사망처리후에 한번에 삭제해준다(수정요망)
        for (int i = buffAttrList.Count - 1; i >= 0; i--)
        {
            // Each buff's DeleteBuff runs only while IsDead() is true, and the whole list is
            // cleared afterwards either way.
            if (IsDead())
                buffAttrList[i].DeleteBuff();
        }
        buffAttrList.Clear();

        // OnRealase 후 Pooling 에 반환
        var keys = new System.Collections.Generic.List<eShooterType>(shooterDic.Keys);
        // The keys are copied first, so the loop does not enumerate shooterDic itself while each
        // shooter is released.
        for (int i = 0; i < keys.Count; ++i)
        {
            shooterDic[keys[i]].ReleasePool();
        }

        // Wave counting and rewards apply only to monsters that are not summons.
        if (IsMonster() && !IsSummon())
        {
            // && binds tighter than ||, so Adventure stages count deaths only while
            // GetCameraMove() is true; Dungeon and tutorial stages always count.
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon ||
                EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure && BattleMgr.s_Instance.GetCameraMove() ||
                EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
            {
                BattleMgr.s_Instance.iTotalMonster--;
                BattleMgr.s_Instance.iDaedMonster++;
                // A wave spawns when the dead count reaches a round threshold. With dead = {3, 6},
                // the third death calls MonsterSpawn(0) and the sixth calls MonsterSpawn(1).
                if (BattleMgr.s_Instance.iDaedMonster == EpicTales.s_Instance.stageInfo.GetNowRoundData(BattleMgr.s_Instance.roundCount).dead[0])
                    BattleMgr.s_Instance.MonsterSpawn(0);
                else if (BattleMgr.s_Instance.iDaedMonster == EpicTales.s_Instance.stageInfo.GetNowRoundData(BattleMgr.s_Instance.roundCount).dead[1])
                    BattleMgr.s_Instance.MonsterSpawn(1);
            }
            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
            {
                // Golden Islands spawns again on every monster death and records the kill, passing
                // bPointMon along.
                BattleMgr.s_Instance.MonsterSpawn(0);
                BattleMgr.s_Instance.IncKillMonster(bPointMon, this);
            }

            // Reward drops happen on Adventure and Dungeon stages, including the Adventure deaths
            // that were not counted above.
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure || EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon)
            {
                // 핀치에 맞추어 보스 드랍하고 처리
                if (BattleMgr.s_Instance.roundCount + 1 >= EpicTales.s_Instance.stageInfo.roundInfo.Count)
                {
                    // This runs only in the last round: with roundInfo.Count 3, roundCount 2
                    // qualifies. The flag stays true only if every slot in m_EnemyCharList is null
                    // or dead.
                    bool IsNothingEnemy = true;
                    for (int i = 0; i < BattleMgr.s_Instance.m_EnemyCharList.Length; ++i)
                    {
                        var charObj = BattleMgr.s_Instance.m_EnemyCharList[i];
                        if (charObj == null || charObj.IsDead())
                        {
                            continue;
                        }

                        IsNothingEnemy = false;
                    }

                    // The final drop (true) needs no living listed enemy, plus either an Adventure
                    // stage without camera movement or iTotalMonster at zero or below. Every other
                    // case drops with false.
                    if (IsNothingEnemy && EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure &&
                        !BattleMgr.s_Instance.GetCameraMove())
                    {
                        EpicTales.s_Instance.CheckRewardItemDrop(myTransform.position, true);
                        BattleMgr.s_Instance.SetBattleGold(true);
                    }
                    else if (IsNothingEnemy && BattleMgr.s_Instance.iTotalMonster <= 0)
                    {
                        EpicTales.s_Instance.CheckRewardItemDrop(myTransform.position, true);
                        BattleMgr.s_Instance.SetBattleGold(true);
                    }
                    else
                    {
                        EpicTales.s_Instance.CheckRewardItemDrop(myTransform.position, false);
                        BattleMgr.s_Instance.SetBattleGold(false);
                    }
                }
                else
                {
                    EpicTales.s_Instance.CheckRewardItemDrop(myTransform.position, false);
                    BattleMgr.s_Instance.SetBattleGold(false);
                }

                // Gold drops at the death position on every Adventure or Dungeon monster death,
                // whichever branch ran above.
                BattleMgr.s_Instance.SetRewardMoneyDrop(myTransform.position, BattleMgr.s_Instance.iMonGold);
            }
        }

        if (charRing)
        {
            charRing.gameObject.SetActive(false);
        }

        // CoDeSpawn starts only when a BattleMgr exists, and the method returns true either way.
        if (BattleMgr.s_Instance != null)
        {
            StartCoroutine(CoDeSpawn());
        }

        return true;
    }

    /// <summary>
    /// Picks one clearable BuffDataList entry of the given type at random and compares its attacker
    /// level with buffLevel through IsSkillActivate. Removal of a Good buff may first be resisted,
    /// with the chance taken from fGoodDelResistPer; a resist shows a HUD note and ends the call.
    /// </summary>
    public void DeleteBuff(eBuffType buffType, float buffLevel)
    {
        // 버프해제 저항 여부를 체크
        if (buffType == eBuffType.Good && IsEffectResist(fGoodDelResistPer))
        {
            if (myHud)
            {
                myHud.AddText("Good Clear Resist", UnityEngine.Color.white);
            }
            return;
        }

        System.Collections.Generic.List<int> rangeList = new System.Collections.Generic.List<int>();
        for (int i = 0; i < BuffDataList.Count; ++i)
        {
            if (!(BuffDataList[i].clearType))
                continue;

            if (BuffDataList[i].buffType == buffType)
            {
                rangeList.Add(i);
            }
        }

        // With no matching entry the call ends before Random.Range. The integer form of
        // Random.Range excludes its upper bound, so the index stays inside rangeList.
        if (rangeList.Count <= 0) return;

        int randomIndex = UnityEngine.Random.Range(0, rangeList.Count);

        float attackerlevel = BuffDataList[rangeList[randomIndex]].attackerLevel;

        int attrCount = 0;

        if (IsSkillActivate(attackerlevel, buffLevel))
            attrCount++;
    }

    public void DeleteBuff(eBuffKindType type)
    {
    }

    /// <summary>
    /// Resets the timers of state effects flagged mb_TargetState, then empties dotDamageList;
    /// unflagged entries are left as they are. fStunAniTime is zeroed only when at least one
    /// flagged entry exists. A flagged effect cast by m_iVnum 214 also calls that attacker's
    /// MadriaFinalRelease.
    /// </summary>
    public void InitBuff()
    {
        // The keys are copied so the dictionary is not enumerated directly while effects are reset
        // and release calls run.
        var keys = new System.Collections.Generic.List<int>(m_MyStateSkillDic.Keys);

        // 특정한 특수효과는 버프/디버프 초기화에서 삭제되지 않음
        for (int i = 0; i < keys.Count; ++i)
        {
            StateSkillData stateSkillData = m_MyStateSkillDic[keys[i]];

            if (!stateSkillData.mb_TargetState)
                continue;

            stateSkillData.mf_NowTime = 0f;

            fStunAniTime = 0f;

            if (stateSkillData.attacker.m_iVnum == 214)
            {
                MadriaObj obj = stateSkillData.attacker as MadriaObj;
                obj.MadriaFinalRelease();
            }
        }
        dotDamageList.Clear();
    }

    /// <summary>
    /// 나쁜 버프를 스킬 레벨에 맞추어 정화 시킨다.
    /// </summary>
    public void DeleteAllBadBuff(float buffLevel)
    {
        // The candidates are removable debuffs. Their indices are stored and then walked from the
        // last, so indices still to be visited stay valid even if a removal shortens buffAttrList.
        System.Collections.Generic.List<int> rangeList = new System.Collections.Generic.List<int>();
        for (int i = 0; i < buffAttrList.Count; ++i)
        {
            if ((buffAttrList[i] is iRemoveAbleBuff) && buffAttrList[i].isDebuff)
                rangeList.Add(i);
        }

        if (rangeList.Count <= 0) return;

        int attrCount = 0;
        // 최뒤쪽부터 정화
        for (int i = rangeList.Count - 1; i >= 0; --i)
        {
            float debuffLevel = 0f;
            // Debuffs without iCheckEffectLv are never removed here, although GetBadBuffCount
            // still counts them.
            var checklv = buffAttrList[rangeList[i]] as iCheckEffectLv;

            if (checklv == null)
                continue;

            debuffLevel = checklv.EffectLv;

            // A debuff is removed only if IsSkillActivate accepts its level against the cleansing
            // level buffLevel.
            if (IsSkillActivate(debuffLevel, buffLevel))
            {
                iRemoveAbleBuff removeableBuff = buffAttrList[rangeList[i]] as iRemoveAbleBuff;
                removeableBuff.RemoveBuff();
                attrCount++;
            }
        }

        // myBuff is cleared once, and only when at least one debuff was removed.
        if (attrCount > 0 && myBuff != null)
        {
            myBuff.ClearAttr(true);
        }
    }

    /// <summary>
    /// Counts with the same test that DeleteAllBadBuff uses to build its candidate list.
    /// NutoBadBuffDelStart uses this count to decide whether to fly out.
    /// </summary>
    public int GetBadBuffCount()
    {
        int checkCount = 0;
        for (int i = 0; i < buffAttrList.Count; ++i)
        {
            if ((buffAttrList[i] is iRemoveAbleBuff) && buffAttrList[i].isDebuff)
                checkCount++;
        }
        return checkCount;
    }
}

public partial class CharObj
{
    /// <summary>
    /// Puts a revived character back on its side's battle list with a stand pose. List.Add does not
    /// check for an existing entry, so the character must not already be on the list. A character
    /// that is neither player nor monster only gets the stand pose.
    /// </summary>
    public void ReviveStatus()
    {
        baseAnimState = AnimState.stand;

        System.Collections.Generic.List<CharObj> arrList = null;
        if (IsPlayer())
        {
            arrList = BattleMgr.s_Instance.arrPlayerList;
        }
        else if (IsMonster())
        {
            arrList = BattleMgr.s_Instance.arrMonsterList;
        }

        if (arrList != null)
        {
            arrList.Add(this);
        }
    }
    /// <summary>
    /// Plays the die animation and resets combat state like SetDead. It does not touch Hp, the tag,
    /// pathfinding, buffAttrList or rewards, and it ends with CoReviveDeSpawn.
    /// </summary>
    public void ReviveDead()
    {
        topAnimState = AnimState.none;
        skillAnimState = AnimState.none;
        tempAnimState = AnimState.none;
        baseAnimState = AnimState.die;
        m_bAttackCancel = false;
        m_bUsingAttack = false;
        m_bUsingSkill = false;
        m_bUsingUserSkill = false;
        m_MainTarget = null;
        m_MarkTarget = null;

        m_fAttackRandomDelayTime = AttackDelay + fAddAttackSpeed;
        InitBuff();

        // 소환수 그림자 연출 오브젝터 꺼주기(소환수 연출 딜레이 버로우 어시 같이 한방에 뒤지면 수명이 너무 짧아져 못 삭제됨)
        StartCoroutine(CoReviveDeSpawn());
    }
}

public partial class CharObj
{
    /// <summary>
    /// Empty hook that subclasses can override to react to a crowd-control type.
    /// </summary>
    protected virtual void OnCrowdControlledState(eBuffLevelType ccType)
    {
    }

    /// <summary>
    /// True during any crowd control, before spawning finishes (!isSpawn), or while fCcRecoverTime
    /// runs. The checks below drop terms in turn: AskUsingSkill drops the spawn and recovery terms,
    /// hasCoolTimePausingCC also drops silence, and IsGlaurungFinalStop further drops captivation.
    /// </summary>
    public bool IsOnCC
    {
        get
        {
            return !isSpawn || bStopMotion || bStunMotion || bSleepMotion || isTornado || fSilenceTime > 0f || isDeportation || isCaptivate || fCcRecoverTime > 0f;
        }
    }
    public bool AskUsingSkill
    {
        get
        {
            return bStopMotion || bStunMotion || bSleepMotion || isTornado || fSilenceTime > 0f || isDeportation || isCaptivate;
        }
    }
    /// <summary>
    /// 쿨타임을 멈추거나 쿨타임이 돌지 않는 CC 항목들에 대해서 체크한다
    /// </summary>
    private bool hasCoolTimePausingCC
    {
        get
        {
            return bStopMotion || bStunMotion || bSleepMotion || isTornado || isDeportation || isCaptivate;
        }
    }
    /// <summary>
    /// gullung이 멍 때리는 최종적으로 모든 조치 취소
    /// </summary>
    public bool IsGlaurungFinalStop
    {
        get
        {
            return bStopMotion || bStunMotion || bSleepMotion || isTornado || isDeportation;
        }
    }
    /// <summary>
    /// ORs together the clear flag of every state effect; an empty dictionary gives false.
    /// </summary>
    public bool IsOnRemovedCC
    {
        get
        {
            bool check = false;
            var keys = new System.Collections.Generic.List<int>(m_MyStateSkillDic.Keys);

            for (int i = 0; i < keys.Count; ++i)
            {
                check |= m_MyStateSkillDic[keys[i]].clear;
            }

            return check;
        }
    }

    /// <summary>
    /// Checks the name of the clip being played, not the base state, so it is true only once a run
    /// or run_active clip is current.
    /// </summary>
    public bool IsRun()
    {
        return anim.currentAnimation == EnumNames.GetName(AnimState.run) || anim.currentAnimation == EnumNames.GetName(AnimState.run_active);
    }

    /// <summary>
    /// Fires the shooter's bullet from a shaken copy of startPos at a point 1.5 above this
    /// character, with this character as the only hit target. IsHitAction is turned off, and the
    /// skill hit is applied through OnDestroy when the bullet is destroyed. The bullet is taken
    /// from the returned delegate's Target and parented to this transform, so it moves with the
    /// character.
    /// </summary>
    public void ShotXiaotianPassive(CharObj attacker, ProtoSkill skill, BulletShooter shooter, UnityEngine.Vector3 startPos)
    {
        var hitList = new System.Collections.Generic.List<CharObj>();
        hitList.Add(this);

        UnityEngine.Vector3 shootPos = ShakeTransByLocalPos(startPos);
        shooter.freeAimPos = true;
        shooter.startWorldPosition = shootPos;

        UnityEngine.Vector3 targetPos = transform.position;
        targetPos.y += 1.5f;

        shooter.IsHitAction = false;
        shooter.OnDestroy = new BulletBase.VoidDelegate(() =>
        {
            attacker.SetSkillHit(hitList, skill);
        });

        BulletBase.removeAction removeAction = shooter.ShootBullet(attacker, targetPos, hitList, skill, new BulletShooter.HitTheyEventAction(attacker.SetSkillHit));
        BulletBase bullet = removeAction.Target as BulletBase;
        bullet.transform.SetParent(transform);
    }
}

public partial class CharObj
{
    /// <summary>
    /// Without a BattleMgr, the stored Heroinfo is returned as is. Otherwise it is refreshed with
    /// this character and its main target. Its auto-battle flag is set to the player's setting for
    /// players and to true for monsters.
    /// </summary>
    public sHeroInfo GetHeroInfo()
    {
        if (BattleMgr.s_Instance == null)
        {
            return Heroinfo;
        }

        Heroinfo.heroObj = this;
        Heroinfo.targetObj = m_MainTarget;

        if (IsPlayer())
        {
            Heroinfo.autoBattle = BattleMgr.s_Instance.m_bAutoBattle;
        }
        else if (IsMonster())
        {
            Heroinfo.autoBattle = true;
        }

        return Heroinfo;
    }
}

public partial class CharObj
{
    /// <summary>
    /// Returns a new copy of this side's live list, so callers can change it freely. Returns null
    /// when the character is neither player nor monster; GetEnemyCharList mirrors this for the
    /// other side.
    /// </summary>
    public System.Collections.Generic.List<CharObj> GetAllyCharList()
    {
        System.Collections.Generic.List<CharObj> allys = null;

        if (IsPlayer())
        {
            allys = new System.Collections.Generic.List<CharObj>(BattleMgr.s_Instance.arrPlayerList);
        }
        else if (IsMonster())
        {
            allys = new System.Collections.Generic.List<CharObj>(BattleMgr.s_Instance.arrMonsterList);
        }

        return allys;
    }

    public System.Collections.Generic.List<CharObj> GetEnemyCharList()
    {
        System.Collections.Generic.List<CharObj> enemies = null;

        if (IsPlayer())
        {
            enemies = new System.Collections.Generic.List<CharObj>(BattleMgr.s_Instance.arrMonsterList);
        }
        else if (IsMonster())
        {
            enemies = new System.Collections.Generic.List<CharObj>(BattleMgr.s_Instance.arrPlayerList);
        }

        return enemies;
    }

    /// <summary>
    /// Builds from the fixed m_HeroCharList and m_EnemyCharList arrays instead, skipping empty
    /// slots. It can include dead characters, and for other characters it returns an empty list
    /// rather than null.
    /// </summary>
    public System.Collections.Generic.List<CharObj> GetAllyPlayerList()
    {
        var allys = new System.Collections.Generic.List<CharObj>();

        if (IsPlayer())
        {
            for (int i = 0; i < BattleMgr.s_Instance.m_HeroCharList.Length; ++i)
            {
                if (BattleMgr.s_Instance.m_HeroCharList[i] != null)
                {
                    allys.Add(BattleMgr.s_Instance.m_HeroCharList[i]);
                }
            }
        }
        else if (IsMonster())
        {
            for (int i = 0; i < BattleMgr.s_Instance.m_EnemyCharList.Length; ++i)
            {
                if (BattleMgr.s_Instance.m_EnemyCharList[i] != null)
                {
                    allys.Add(BattleMgr.s_Instance.m_EnemyCharList[i]);
                }
            }
        }

        return allys;
    }

    public System.Collections.Generic.List<CharObj> GetEnemyPlayerList()
    {
        var enemies = new System.Collections.Generic.List<CharObj>();

        if (IsMonster())
        {
            for (int i = 0; i < BattleMgr.s_Instance.m_HeroCharList.Length; ++i)
            {
                if (BattleMgr.s_Instance.m_HeroCharList[i] != null)
                {
                    enemies.Add(BattleMgr.s_Instance.m_HeroCharList[i]);
                }
            }
        }
        else if (IsPlayer())
        {
            for (int i = 0; i < BattleMgr.s_Instance.m_EnemyCharList.Length; ++i)
            {
                if (BattleMgr.s_Instance.m_EnemyCharList[i] != null)
                {
                    enemies.Add(BattleMgr.s_Instance.m_EnemyCharList[i]);
                }
            }
        }

        return enemies;
    }

    public void ClearAttackDelay()
    {
        m_fAttackRandomDelayTime = 0f;
    }

    /// <summary>
    /// A captivated character casting a SPELL swaps sides: its allies become the opposing list, and
    /// its enemies become its own side minus itself. Both are fresh copies, so removing this
    /// character does not touch BattleMgr.
    /// </summary>
    public void GetCaptivateList(ref System.Collections.Generic.List<CharObj> ally, ref System.Collections.Generic.List<CharObj> enemy, eSkillType skillType)
    {
        // 버프 스킬은 몬스터를 포획해도 몬스터에게 사용한다
        if (isCaptivate && skillType == eSkillType.SPELL)
        {
            ally = GetEnemyCharList();
            enemy = GetAllyCharList();
            enemy.Remove(this);
        }
        else
        {
            // 그외에는 포획은 원래 소속대로 행동한다
            ally = GetAllyCharList();
            enemy = GetEnemyCharList();
        }
    }
}

// Totem
public partial class CharObj
{
    /// <summary>
    /// Runs for time plus 0.2 seconds and heals once per elapsed second, the first heal coming
    /// after one second. For example, time 3 gives 3.2 seconds with heals near 1, 2 and 3 seconds,
    /// after which SetDead(false) kills the totem. fTotemHealTime is a field, so other code can
    /// change the remaining time.
    /// </summary>
    public System.Collections.IEnumerator CoTotemHeal(float time, float maxRatio)
    {
        fTotemHealTime = time + 0.2f; // 액션 캔슬 때문에 마지막에 멈추는 시점을 갱신
        float fHealTick = 1f;
        while (fTotemHealTime > 0f)
        {
            fTotemHealTime -= Time.deltaTime;

            fHealTick -= Time.deltaTime;
            if (fHealTick <= 0f)
            {
                fHealTick = 1f;
                TotemHealStart(maxRatio);
            }

            yield return null;
        }

        SetDead(false);
    }

    /// <summary>
    /// Heals the living allies on this totem's side that are inside the attack slot's splash range,
    /// with the owner as healer; summons without bHeal are skipped. A positive maxRatio first casts
    /// FinalCriticalHealPowerInc from the owner onto the owner.
    /// </summary>
    public void TotemHealStart(float maxRatio)
    {
        var allyList = new System.Collections.Generic.List<CharObj>();
        ProtoSkill skill = baseObj.attackSlot;

        if (IsPlayer())
        {
            allyList = RangeUtility.GetRangeContains(skill.m_fSplashRange, this, BattleMgr.s_Instance.arrPlayerList);
        }
        else if (IsMonster())
        {
            allyList = RangeUtility.GetRangeContains(skill.m_fSplashRange, this, BattleMgr.s_Instance.arrMonsterList);
        }

        if (maxRatio > 0)
        {
            FinalCriticalHealPowerInc.CastBuffTo(maxRatio, ownerObj, ownerObj);
        }

        for (int i = 0; i < allyList.Count; ++i)
        {
            CharObj obj = allyList[i];
            if (obj == null || obj.IsDead())
            {
                continue;
            }

            if (obj.IsSummon() && !obj.summonData.bHeal)
            {
                continue;
            }

            obj.SetHeal(ownerObj, skill, 0f);
        }
    }

    /// <summary>
    /// Every second, casts TotemOfDefenceBuff on each eligible ally in range and stores each buff
    /// with its target. The loop ends when time runs out or when the totem dies some other way, and
    /// the stored buffs are then force-deleted. Casting repeats on each tick, so an ally appears in
    /// the lists once per tick.
    /// </summary>
    public System.Collections.IEnumerator CoTotemDefence(float time, float addDef, float addReg)
    {
        var allyList = new System.Collections.Generic.List<CharObj>();
        ProtoSkill skill = baseObj.attackSlot;
        var totemBuff = new System.Collections.Generic.List<TotemOfDefenceBuff>();
        var totemTargets = new System.Collections.Generic.List<CharObj>();

        float fNowTime = time;
        float tickTime = 1f;
        while (!IsDead())
        {
            fNowTime -= Time.deltaTime;
            tickTime -= Time.deltaTime;

            // Expiry kills the totem itself and leaves the loop, so the cleanup below still runs.
            if (fNowTime <= 0f)
            {
                if (!IsDead())
                {
                    SetDead(false);
                }
                break;
            }

            if (tickTime <= 0f)
            {
                if (IsPlayer())
                {
                    allyList = RangeUtility.GetRangeContains(skill.m_fSplashRange, this, BattleMgr.s_Instance.arrPlayerList);
                }
                else if (IsMonster())
                {
                    allyList = RangeUtility.GetRangeContains(skill.m_fSplashRange, this, BattleMgr.s_Instance.arrMonsterList);
                }

                for (int i = 0; i < allyList.Count; ++i)
                {
                    CharObj obj = allyList[i];
                    if (obj == null || obj.IsDead())
                    {
                        continue;
                    }

                    if (obj.IsSummon() && !obj.summonData.bHeal)
                    {
                        continue;
                    }

                    totemBuff.Add(TotemOfDefenceBuff.CastBuffTo(skill, this, obj, addDef, addReg));
                    totemTargets.Add(obj);
                }

                tickTime = 1f;
            }

            yield return null;
        }

        // totemBuff[i] is paired with totemTargets[i], the ally it was cast on, across every
        // tick. Summons without bGoodEffect are skipped here.
        for (int i = 0; i < totemBuff.Count; ++i)
        {
            CharObj obj = totemTargets[i];

            if (obj == null || obj.IsDead())
            {
                continue;
            }

            if (obj.IsSummon() && !obj.summonData.bGoodEffect)
            {
                continue;
            }

            if (totemBuff[i] != null)
            {
                totemBuff[i].ForceDeleteBuff();
            }
        }

        totemBuff.Clear();
    }
}

public partial class CharObj
{
    /// <summary>
    /// Picks one random living ally below full Hp from this side's battle list and starts the heal
    /// flight; summons without bHeal are excluded. Nothing happens when all allies are at full
    /// health.
    /// </summary>
    public void NuluHealStart()
    {
        CharObj targetObj = null;
        var allyPlayerList = new System.Collections.Generic.List<CharObj>();
        var healList = new System.Collections.Generic.List<CharObj>();

        if (IsPlayer())
        {
            allyPlayerList = BattleMgr.s_Instance.arrPlayerList;
        }
        else if (IsMonster())
        {
            allyPlayerList = BattleMgr.s_Instance.arrMonsterList;
        }

        for (int i = 0; i < allyPlayerList.Count; ++i)
        {
            targetObj = allyPlayerList[i];
            if (targetObj == null || targetObj.IsDead())
            {
                continue;
            }

            if (targetObj.IsSummon() && !targetObj.summonData.bHeal)
            {
                continue;
            }

            if ((targetObj.Hp / targetObj.MaxHp) < 1f)
            {
                healList.Add(targetObj);
            }
        }

        if (healList.Count > 0)
        {
            targetObj = healList[UnityEngine.Random.Range(0, healList.Count)];
            StartCoroutine(CoNuluHealStart(targetObj));
        }
    }

    /// <summary>
    /// Flies to the target's NuluHealPoint, or 0.5 behind it, heals, plays the attack clip and
    /// flies back to the owner's chasePoint1. m_bUsingAttack stays true for the whole trip. Time
    /// advances only while m_bStateStop is false, so a stop pauses both the flight and the attack
    /// wait.
    /// </summary>
    private System.Collections.IEnumerator CoNuluHealStart(CharObj obj)
    {
        if (obj.IsDead())
            yield break;

        float fTime = 0.5f;
        float fNowTime = 0f;
        // The destination is taken once, so the target's later movement is not followed.
        UnityEngine.Vector3 pos = obj.transform.position;

        if (obj.NuluHealPoint == null)
        {
            pos = obj.transform.position + obj.transform.forward * -0.5f;
        }
        else
        {
            pos = obj.NuluHealPoint.position;
        }


        m_bUsingAttack = true;

        while (fNowTime < fTime)
        {
            if (!m_bStateStop)
            {
                fNowTime += Time.deltaTime;
                // Lerp from the current position with t = elapsed / 0.5 closes a growing share of
                // the remaining gap each frame. At t = 0.5 a frame covers half of what is left,
                // and once t reaches 1 the position equals pos.
                myTransform.position = UnityEngine.Vector3.Lerp(myTransform.position, pos, fNowTime / fTime);
            }
            
            yield return null;
        }

        if (!obj.IsDead())
        {
            var auto1Skill = ownerObj.baseObj.GetSkill(eSkillType.AUTO1);
            var skill = baseObj.attackSlot;

            // The heal amount and duration come from the owner's AUTO1 skill; they are written
            // into this summon's attack-slot skill info before SetHeal uses it.
            skill.skillinfo.val[0] = auto1Skill.skillinfo.val[0];
            skill.skillinfo.time = auto1Skill.skillinfo.time;
            obj.SetHeal(ownerObj, skill, 0f);
        }

        tempAnimState = AnimState.attack;
        bAttack = true;
        // Waits out the attack clip's length, counting only while not stopped. The >= test lets
        // the loop run one more frame when the remainder is exactly zero.
        float waitSec = anim.GetClipPlayTime(EnumNames.GetName(AnimState.attack));
        while (waitSec >= 0f)
        {
            if (!m_bStateStop)
            {
                waitSec -= Time.deltaTime;
            }

            yield return null;
        }
        tempAnimState = AnimState.none;

        fNowTime = 0f;
        while (fNowTime < fTime)
        {
            if (!m_bStateStop)
            {
                fNowTime += Time.deltaTime;
                myTransform.position = UnityEngine.Vector3.Lerp(myTransform.position, ownerObj.chasePoint1.transform.position, fNowTime / fTime);
            }
            yield return null;
        }

        m_bUsingAttack = false;

        // Snapping after the loop places the character on the chase point's current position,
        // which may have moved since the last step.
        myTransform.position = ownerObj.chasePoint1.transform.position;
    }
}

public partial class CharObj
{
    /// <summary>
    /// Returns true only when the owner is alive, carries at least one removable debuff, and the
    /// cleanse flight has started. Otherwise it returns false and nothing moves.
    /// </summary>
    public bool NutoBadBuffDelStart()
    {
        CharObj obj = ownerObj;

        if (obj == null || obj.IsDead())
            return false;

        // 디버프가 있으면 정화를 하고 없으면 날아갈 이유 없으니 리턴
        if (obj.GetBadBuffCount() > 0)
        {
            StartCoroutine(CoNutoBadBuffDelStart(obj));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Empty hook that subclasses can override.
    /// </summary>
    public virtual void OnRelease()
    {

    }
    /// <summary>
    /// Follows the same flight pattern as CoNuluHealStart. On arrival it cleanses the owner's
    /// debuffs, using the owner's PASSIVE val[0] as the level, plays the hit effect, and then
    /// returns to chasePoint2.
    /// </summary>
    private System.Collections.IEnumerator CoNutoBadBuffDelStart(CharObj obj)
    {
        if (obj.IsDead())
            yield break;

        float fTime = 0.5f;
        float fNowTime = 0f;
        UnityEngine.Vector3 pos = obj.transform.position;

        if (obj.NuluHealPoint == null)
        {
            pos = obj.transform.position + obj.transform.forward * -0.5f;
        }
        else
        {
            pos = obj.NuluHealPoint.position;
        }

        m_bUsingAttack = true;

        while (fNowTime < fTime)
        {
            if (!m_bStateStop)
            {
                fNowTime += Time.deltaTime;
                myTransform.position = UnityEngine.Vector3.Lerp(myTransform.position, pos, fNowTime / fTime);
            }

            yield return null;
        }

        // 정화하고 정화 이펙트 출력
        if (!obj.IsDead())
        {
            var passiveskill = ownerObj.baseObj.GetSkill(eSkillType.PASSIVE);
            var skill = baseObj.attackSlot;

            obj.DeleteAllBadBuff(passiveskill.skillinfo.val[0]);
            obj.EffectHitProcess(obj, skill);
        }

        tempAnimState = AnimState.attack;
        bAttack = true;
        float waitSec = anim.GetClipPlayTime(EnumNames.GetName(AnimState.attack));
        while (waitSec >= 0f)
        {
            if (!m_bStateStop)
            {
                waitSec -= Time.deltaTime;
            }

            yield return null;
        }
        tempAnimState = AnimState.none;

        fNowTime = 0f;
        while (fNowTime < fTime)
        {
            if (!m_bStateStop)
            {
                fNowTime += Time.deltaTime;
                myTransform.position = UnityEngine.Vector3.Lerp(myTransform.position, ownerObj.chasePoint2.transform.position, fNowTime / fTime);
            }

            yield return null;
        }

        m_bUsingAttack = false;
        myTransform.position = ownerObj.chasePoint2.transform.position;
    }
}

/*
 * Builds the stat block of a soul-bound hero from table data held by the EpicTales singleton. The
 * int constructor records the id and creates a BaseObj when the hero table knows it. SetUpdateStat
 * then empties monsterStatus and passes each monster option row for the hero's current grade to
 * SetStat, which adds a base value plus per-level growth to the matching stat. SetUpdateStat needs
 * baseObj to be set, so it has to follow the int constructor with a known id, and the singleton's
 * tables must be loaded before either runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

/// <summary>
/// 소울본드 영웅 정보
/// </summary>
[Serializable]
public class ProtoSoulBind {
    /// <summary>
    /// Table id, used as the key into both the hero table and the monster option table.
    /// </summary>
    public int Vnum;
    public BaseObj baseObj;
    public ProtoAbility monsterStatus = new ProtoAbility();

    /// <summary>
    /// Leaves Vnum at 0 and baseObj null, so SetUpdateStat cannot run on such an instance until
    /// both are assigned.
    /// </summary>
    public ProtoSoulBind() { }

    public ProtoSoulBind(int iVnum) {

        // Without the singleton the object stays fully default; not even Vnum is stored.
        if (EpicTales.s_Instance == null)
            return;

        Vnum = iVnum;
        // Ids absent from the hero table keep baseObj null, which makes any later SetUpdateStat or
        // SetStat call throw when it reads the grade or level.
        if (EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(Vnum)) {
            baseObj = new BaseObj(Vnum);            
        }
    }

    /// <summary>
    /// Monster Option 계산
    /// </summary>
    public void SetUpdateStat() {
        // SetStat only adds, so the block is emptied first; without this, calling SetUpdateStat
        // twice would double every stat.
        monsterStatus.Clear();

        // Grade is 1-based while the list is 0-based: grade 1 reads monsterOptionList[0] and grade
        // 3 reads [2]. A Vnum missing from the dictionary, or a grade of 0 or above the list size,
        // throws.
        List<MonsterOptionData> list = EpicTales.s_Instance.m_protoDataMgr.monsterOptionElementDic[this.Vnum].monsterOptionList[baseObj.m_iGrade - 1].monsterOptionData;
        for (int i = 0; i < list.Count; i++) {
            MonsterOptionData onceOption = list[i];
            SetStat(onceOption);
        }
    }

    /// <summary>
    /// Reference : Monster Option 계산
    /// </summary>
    /// <param name="info"></param>
    public void SetStat(MonsterOptionData info) {

        // Number of growth steps. Level 1 gives 0, so a level 1 hero gets only AbilityInit; level
        // 5 gives 4.
        float iLevel = (float)(baseObj.m_iHeroLevel - 1);

        // Ability types without a case here, such as None, add nothing.
        switch (info.AbilityType) {
            // Example: AbilityInit 100 and AbilityGrow 12 at hero level 5 add 100 + 12 * 4 = 148
            // HitPoint. Several rows with the same type stack.
            case eAbilityType.HitPoint:
                this.monsterStatus.HitPoint += info.AbilityInit;
                // The guard keeps levels 0 and below from adding a negative growth step; such
                // levels still receive AbilityInit.
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.HitPoint += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.AttackDamage:
                this.monsterStatus.AttackDamage += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.AttackDamage += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.AbilityPower:
                this.monsterStatus.AbilityPower += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.AbilityPower += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.Armor:
                this.monsterStatus.Armor += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.Armor += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.Resistance:
                this.monsterStatus.Resistance += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.Resistance += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.HPRecovery:
                this.monsterStatus.HPRecovery += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.HPRecovery += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.MPRecovery:
                this.monsterStatus.MPRecovery += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.MPRecovery += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.CriticalChance:
                this.monsterStatus.CriticalChance += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.CriticalChance += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.CriticalDamage:
                this.monsterStatus.CriticalDamage += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.CriticalDamage += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.ArmorPenetration:
                this.monsterStatus.ArmorPenetration += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.ArmorPenetration += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.ResistReduction:
                this.monsterStatus.ResistReduction += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.ResistReduction += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.Dodge:
                this.monsterStatus.Dodge += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.Dodge += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.HPSteal:
                this.monsterStatus.HPSteal += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.HPSteal += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.HPGrow:
                this.monsterStatus.HPGrow += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.HPGrow += info.AbilityGrow * iLevel;
                }
                break;
            case eAbilityType.Hit:
                this.monsterStatus.Hit += info.AbilityInit;
                if (this.baseObj.m_iHeroLevel > 0) {
                    this.monsterStatus.Hit += info.AbilityGrow * iLevel;
                }
                break;
        }
    }
}

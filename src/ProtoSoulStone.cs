/*
 * Describes one soul stone item and turns its options into stat blocks. The (vnum, main option id)
 * constructor links the stone's table element and picks its main option from the option group for
 * the stone's quality. SetUpdateSoulStoneStat then rebuilds mainStatus from that main option and
 * subStatus from the four sub options. The main value is InitValue + ReinforceValue *
 * totalReinforce; once the count reaches Const.c_iMaxSoulStoneReinforce it becomes InitValue +
 * ReinforceValue * 14 + FinishReinforceValue. GetMainOptionText and SetMainSoulStoneStat both
 * apply this formula, so the text and the stats agree. All lookups go through the EpicTales
 * singleton's tables, which must be loaded first.
 */
using System;
using UnityEngine;
using SimpleJson;

/// <summary>
/// 소울스톤 옵션 (부속옵션)
/// </summary>
[Serializable]
public class SoulStoneOption {
    /// <summary>
    /// Stat this sub option adds to; None makes SetUpdateSoulStoneStat skip the entry.
    /// </summary>
    public eAbilityType abilityType;
    /// <summary>
    /// Flat amount added unchanged to subStatus. Values of 0 or below are skipped, and
    /// reinforcement does not scale it.
    /// </summary>
    public int Value;
}

/// <summary>
/// 소울스톤 정보
/// </summary>
[Serializable]
public class ProtoSoulStone {
    public int vnum;                                                // Table ID
    public SoulStoneMainOption mainOption = new SoulStoneMainOption();   // Random Main Option   
    public int grade = 1;                                           // Grade
    /// <summary>
    /// Four entries are created up front so indexes 0 to 3 are never null. Each starts with Value 0
    /// and so contributes nothing until filled in.
    /// </summary>
    public SoulStoneOption[] subOption = new SoulStoneOption[4] { new SoulStoneOption(), new SoulStoneOption(), new SoulStoneOption(), new SoulStoneOption() };    // Sub Option
    public long slotKey;                                            // Reinforce slot key
    public int totalReinforce;                                      // Total Reinforce Count
    public SoulStoneElement soulStoneElement = new SoulStoneElement();  // Soulstone Element
    public ProtoOptionAbility mainStatus = new ProtoOptionAbility();      // Main
    public ProtoAbility subStatus = new ProtoAbility();                 // sub

    /// <summary>
    /// Copies every field from another stone. The subOption array is shared rather than cloned, so
    /// writing subOption[i] on the copy also changes the source stone. Unlike the other
    /// constructor, this one makes no singleton check.
    /// </summary>
    public ProtoSoulStone(ProtoSoulStone soulStone) {

        this.vnum = soulStone.vnum;
        this.slotKey = soulStone.slotKey;
        this.grade = soulStone.grade;
        this.totalReinforce = soulStone.totalReinforce;
        this.mainOption = soulStone.mainOption;
        this.subOption = soulStone.subOption;
        this.soulStoneElement = soulStone.soulStoneElement;
        this.mainStatus = soulStone.mainStatus;
        this.subStatus = soulStone.subStatus;
        
    }

    public ProtoSoulStone(int iVnum, int iMainOptionID) {

        // Without the singleton the stone keeps all defaults, including vnum 0.
        if (EpicTales.s_Instance == null)
            return;

        this.vnum = iVnum;

        // Link Soul SoneDic
        if (EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic.ContainsKey(this.vnum)) {
            // A vnum missing from the element table leaves soulStoneElement and mainOption at
            // their defaults.
            soulStoneElement = EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[this.vnum];

            // Link Soul SoneMainOptionDic
            SoulStoneMainOptionElement elementMainOptionGroup = EpicTales.s_Instance.m_protoDataMgr.soulStoneMainOptionElementDic[soulStoneElement.Quality];
            // Main options are grouped by the element's Quality, and a quality without a group
            // throws before this loop. The first entry whose OptionID equals iMainOptionID is
            // taken; with no match, mainOption keeps its default.
            for (int i = 0; i < elementMainOptionGroup.soulStoneMainOptionList.Count; i++) {
                if (elementMainOptionGroup.soulStoneMainOptionList[i].OptionID == iMainOptionID) {
                    this.mainOption = elementMainOptionGroup.soulStoneMainOptionList[i];
                    break;
                }
            }
        }

    }

    #region Util Function
    /// <summary>
    /// Builds the display line for the main option: the ability name followed by a coloured "+ 16"
    /// or "+ 16%". Example: InitValue 10, ReinforceValue 2 and totalReinforce 3 give 10 + 2 * 3 =
    /// 16. A count of 0 or below shows InitValue alone. Needs the singleton and an entry for
    /// mainOption.OptionID in the option data table.
    /// </summary>
    public string GetMainOptionText() {

        float value = 0.0f;
        string title = string.Empty;
        string main = string.Empty;

        // 초기 수치
        value += mainOption.InitValue;

        // Reinforce Count
        if (this.totalReinforce > 0 && this.totalReinforce < Const.c_iMaxSoulStoneReinforce) {
            value += mainOption.ReinforceValue * totalReinforce;
        // Reinforce Special 
        } else if (this.totalReinforce >= Const.c_iMaxSoulStoneReinforce) {
            // At or past the maximum the count is fixed at 14 steps plus FinishReinforceValue, so
            // further reinforcing adds nothing. With ReinforceValue 2 and FinishReinforceValue 5
            // the value is InitValue + 28 + 5.
            value += mainOption.ReinforceValue * 14;
            value += mainOption.FinishReinforceValue;
        }

        // The label comes from the ability type stored on the option data, not on mainOption
        // itself.
        title = EpicTales.s_Instance.getAbility(EpicTales.s_Instance.m_protoDataMgr.soulStoneMainOptionDataElementDic[mainOption.OptionID].AbilityType);

        // 수치 만들기
        if (EpicTales.s_Instance.m_protoDataMgr.soulStoneMainOptionDataElementDic[mainOption.OptionID].ValueType == 1) {
            // ValueType 1 is shown as a flat number; every other ValueType gets a percent sign.
            // Rounding to the nearest integer happens only for display, so 16.4 shows as 16.
            main = string.Format("{0} <color=#FFCB00>+ {1}</color>", title, Mathf.RoundToInt(value));
        }
        else {
            main = string.Format("{0} <color=#FFCB00>+ {1}%</color>", title, Mathf.RoundToInt(value));
        }
        return main;
    }

    /// <summary>
    /// Calculate Soul Stone Option
    /// </summary>
    public void SetUpdateSoulStoneStat() {

        // Both blocks are cleared before refilling because the Set methods only add. The main
        // option is applied first, then each usable sub option.
        mainStatus.Clear();
        SetMainSoulStoneStat(mainOption);

        subStatus.Clear();
        for (int i = 0; i < subOption.Length; ++i) {
            SoulStoneOption info = subOption[i];
            // Empty slots, marked by None or by a Value of 0 or below, are skipped.
            if (info.abilityType == eAbilityType.None || info.Value <= 0) continue;
            SetSubSoulStoneStat(info);
        }
    }

    /// <summary>
    /// Soul Stone Main Option 계산
    /// </summary>
    /// <param name="info"></param>
    public void SetMainSoulStoneStat(SoulStoneMainOption info) {

        // data 찾아서 가져오기
        SoulStoneOptionDataElement elementData = EpicTales.s_Instance.m_protoDataMgr.soulStoneMainOptionDataElementDic[info.OptionID];

        // Only AttackDamage, AbilityPower, HitPoint, Armor and Resistance are handled; a main
        // option of any other type adds nothing. ValueType 1 writes the flat field and any other
        // ValueType writes the matching Per field, so one option never fills both. An OptionID
        // missing from the data table throws before this switch.
        switch (elementData.AbilityType) {            
            case eAbilityType.AttackDamage:
                if (elementData.ValueType == 1) { // Flat   
                    mainStatus.AttackDamage += info.InitValue;
                    // Same reinforcement steps as GetMainOptionText. Counts from 1 to one below
                    // the maximum scale linearly; the maximum and beyond use 14 steps plus the
                    // finish bonus; 0 or below adds nothing beyond InitValue.
                    if (this.totalReinforce > 0 && this.totalReinforce < Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.AttackDamage += info.ReinforceValue * totalReinforce;
                    }
                    else if (this.totalReinforce >= Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.AttackDamage += info.ReinforceValue * 14;
                        mainStatus.AttackDamage += info.FinishReinforceValue;
                    }
                }
                else {            // Percent
                    mainStatus.AttackDamagePer += info.InitValue;
                    if (this.totalReinforce > 0 && this.totalReinforce < Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.AttackDamagePer += info.ReinforceValue * totalReinforce;
                    }
                    else if (this.totalReinforce >= Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.AttackDamagePer += info.ReinforceValue * 14;
                        mainStatus.AttackDamagePer += info.FinishReinforceValue;
                    }
                }
                break;
            case eAbilityType.AbilityPower:
                if (elementData.ValueType == 1) {      // Flat
                    mainStatus.AbilityPower += info.InitValue;
                    if (this.totalReinforce > 0 && this.totalReinforce < Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.AbilityPower += info.ReinforceValue * totalReinforce;
                    }
                    else if (this.totalReinforce >= Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.AbilityPower += info.ReinforceValue * 14;
                        mainStatus.AbilityPower += info.FinishReinforceValue;
                    }
                }
                else {   //Percent
                    mainStatus.AbilityPowerPer += info.InitValue;
                    if (this.totalReinforce > 0 && this.totalReinforce < Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.AbilityPowerPer += info.ReinforceValue * totalReinforce;
                    }
                    else if (this.totalReinforce >= Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.AbilityPowerPer += info.ReinforceValue * 14;
                        mainStatus.AbilityPowerPer += info.FinishReinforceValue;
                    }
                }
                break;
            case eAbilityType.HitPoint:
                if (elementData.ValueType == 1) {      // Flat
                    mainStatus.HitPoint += info.InitValue;
                    if (this.totalReinforce > 0 && this.totalReinforce < Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.HitPoint += info.ReinforceValue * totalReinforce;
                    }
                    else if (this.totalReinforce >= Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.HitPoint += info.ReinforceValue * 14;
                        mainStatus.HitPoint += info.FinishReinforceValue;
                    }
                }
                else {          //Percent
                    mainStatus.HitPointPer += info.InitValue;
                    if (this.totalReinforce > 0 && this.totalReinforce < Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.HitPointPer += info.ReinforceValue * totalReinforce;
                    }
                    else if (this.totalReinforce >= Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.HitPointPer += info.ReinforceValue * 14;
                        mainStatus.HitPointPer += info.FinishReinforceValue;
                    }
                }                
                break;
            case eAbilityType.Armor:
                if (elementData.ValueType == 1) {      // Flat
                    mainStatus.Armor += info.InitValue;
                    if (this.totalReinforce > 0 && this.totalReinforce < Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.Armor += info.ReinforceValue * totalReinforce;
                    }
                    else if (this.totalReinforce >= Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.Armor += info.ReinforceValue * 14;
                        mainStatus.Armor += info.FinishReinforceValue;
                    }
                }
                else {          //Percent
                    mainStatus.ArmorPer += info.InitValue;
                    if (this.totalReinforce > 0 && this.totalReinforce < Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.ArmorPer += info.ReinforceValue * totalReinforce;
                    }
                    else if (this.totalReinforce >= Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.ArmorPer += info.ReinforceValue * 14;
                        mainStatus.ArmorPer += info.FinishReinforceValue;
                    }
                }
                break;
            case eAbilityType.Resistance:
                if (elementData.ValueType == 1) {      // Flat
                    mainStatus.Resistance += info.InitValue;
                    if (this.totalReinforce > 0 && this.totalReinforce < Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.Resistance += info.ReinforceValue * totalReinforce;
                    }
                    else if (this.totalReinforce >= Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.Resistance += info.ReinforceValue * 14;
                        mainStatus.Resistance += info.FinishReinforceValue;
                    }
                }
                else {          //Percent
                    mainStatus.ResistancePer += info.InitValue;
                    if (this.totalReinforce > 0 && this.totalReinforce < Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.ResistancePer += info.ReinforceValue * totalReinforce;
                    }
                    else if (this.totalReinforce >= Const.c_iMaxSoulStoneReinforce) {
                        mainStatus.ResistancePer += info.ReinforceValue * 14;
                        mainStatus.ResistancePer += info.FinishReinforceValue;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Adds one sub option's Value to the matching subStatus field; types without a case, None
    /// included, are ignored. Duplicate types across the four slots stack: two Armor options of 5
    /// and 7 give Armor 12.
    /// </summary>
    public void SetSubSoulStoneStat(SoulStoneOption info) {
        switch (info.abilityType) {
            case eAbilityType.HitPoint:             subStatus.HitPoint              += info.Value;  break;
            case eAbilityType.AttackDamage:         subStatus.AttackDamage          += info.Value;  break;
            case eAbilityType.AbilityPower:         subStatus.AbilityPower          += info.Value;  break;
            case eAbilityType.Armor:                subStatus.Armor                 += info.Value;  break;
            case eAbilityType.Resistance:           subStatus.Resistance            += info.Value;  break;
            case eAbilityType.HPRecovery:           subStatus.HPRecovery            += info.Value;  break;
            case eAbilityType.MPRecovery:           subStatus.MPRecovery            += info.Value;  break;
            case eAbilityType.CriticalChance:       subStatus.CriticalChance        += info.Value;  break;
            case eAbilityType.CriticalDamage:       subStatus.CriticalDamage        += info.Value;  break;
            case eAbilityType.ArmorPenetration:     subStatus.ArmorPenetration      += info.Value;  break;
            case eAbilityType.ResistReduction:      subStatus.ResistReduction       += info.Value;  break;
            case eAbilityType.Dodge:                subStatus.Dodge                 += info.Value;  break;
            case eAbilityType.HPSteal:              subStatus.HPSteal               += info.Value;  break;
            case eAbilityType.HPGrow:               subStatus.HPGrow                += info.Value;  break;
            case eAbilityType.Hit:                  subStatus.Hit                   += info.Value;  break;
        }
    }
    #endregion

}

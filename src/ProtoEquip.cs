/*
 * Tracks one equipment instance and turns its static definition into stat totals. The constructor
 * finds the EquipElement for the Vnum in the global data manager and takes maxLevel from the
 * length of its upgrade list. SetUpdateEquipStat clears and rebuilds three ProtoAbility totals.
 * Main stats scale from their initial value toward their max by totalUpgrade / maxLevel, while the
 * single sub option and the four server option slots add only their initial value.
 * GetMainEquipStat computes the same main values into a fresh dictionary without touching the
 * stored totals. Set totalUpgrade and optionEquipInfo before calling SetUpdateEquipStat, because
 * the per-kind helpers only add to what is already stored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[System.Serializable]
public class ProtoEquip
{
    public int Vnum;
    public long EquipSlotKey;

    public int equipExp = 0;
    public int maxLevel = 0;
    /// <summary>
    /// Number of upgrade steps applied: 0 leaves main stats at their initial values, and a value
    /// equal to maxLevel gives exactly the max value.
    /// </summary>
    public int totalUpgrade = 0;

    /// <summary>
    /// Four slots, each pre-filled with a default SvrEquipOption so the loop in SetUpdateEquipStat
    /// never reads a null entry; an option whose type matches no case adds nothing.
    /// </summary>
    public SvrEquipOption[] optionEquipInfo = new SvrEquipOption[] { new SvrEquipOption(), new SvrEquipOption(), new SvrEquipOption(), new SvrEquipOption() };

    public EquipElement equipElement = new EquipElement();

    /// <summary>
    /// Totals rebuilt by SetUpdateEquipStat: main from the upgraded main options, sub from the sub
    /// option, option from optionEquipInfo.
    /// </summary>
    public ProtoAbility equipMainStatus = new ProtoAbility();
    public ProtoAbility equipSubStatus = new ProtoAbility();
    public ProtoAbility equipOptionStatus = new ProtoAbility();

    public ProtoEquip() { }
    public ProtoEquip(int iVnum)
    {
        // Without the global instance the object is left as if default-constructed: Vnum stays 0
        // and equipElement stays the freshly created EquipElement.
        if (EpicTales.s_Instance == null)
            return;

        Vnum = iVnum;

        // An unknown Vnum keeps the fresh EquipElement and leaves maxLevel at 0.
        if (EpicTales.s_Instance.m_protoDataMgr.equipElementDic.ContainsKey(Vnum))
        {
            equipElement = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[Vnum];
            maxLevel = equipElement.EquipUpgradeInfoList.Count;
        }
    }

    /// <summary>
    /// Recomputes all three stat totals from scratch; call it again after totalUpgrade,
    /// equipElement or optionEquipInfo change.
    /// </summary>
    public void SetUpdateEquipStat()
    {
        // maxLevel is re-read first because the main-stat interpolation divides by it.
        maxLevel = equipElement.EquipUpgradeInfoList.Count;

        // Main 스탯 정보를 계산한다.
        equipMainStatus.Clear();
        // The Clear above is required because SetEquipStat adds into equipMainStatus, so a second
        // call without it would double every value. Entries here must be non-null, unlike in
        // GetMainEquipStat.
        for (int i = 0; i < equipElement.equipMainOption.Length; ++i)
        {
            EquipMainOption mainOption = equipElement.equipMainOption[i];
            SetEquipStat(mainOption);
        }

        // Sub 스탯 정보를 계산한다.
        equipSubStatus.Clear();
        // There is only one sub option, and it contributes its flat initial value with no upgrade
        // scaling.
        SetEquipSubStat(equipElement.equipSubOption);

        equipOptionStatus.Clear();
        // All four server option slots are summed, so two slots with the same ability type add
        // together.
        for (int i = 0; i < optionEquipInfo.Length; ++i)
        {
            SvrEquipOption svrOption = optionEquipInfo[i];
            SetEquipOptionStat(svrOption);
        }
    }

    /// <summary>
    /// Returns main stats keyed by ability type using the same formula as SetEquipStat, but writes
    /// nothing except maxLevel.
    /// </summary>
    public Dictionary<eAbilityType, float> GetMainEquipStat()
    {
        maxLevel = equipElement.EquipUpgradeInfoList.Count;

        Dictionary<eAbilityType, float> result = new Dictionary<eAbilityType, float>();

        for (int i = 0; i < equipElement.equipMainOption.Length; ++i)
        {
            // Null slots and None types are skipped here, so this path tolerates gaps that
            // SetUpdateEquipStat would not.
            if (equipElement.equipMainOption[i] == null || equipElement.equipMainOption[i].abilityType == eAbilityType.None)
                continue;

            float abilityValue = 0;
            abilityValue = abilityValue + equipElement.equipMainOption[i].abilityInitValue;

            // Example: init 10, max 30, totalUpgrade 2 and maxLevel 4 give 10 + 20 * (2 / 4) = 20.
            // totalUpgrade is cast to float before dividing, since integer 2 / 4 would be 0.
            if (totalUpgrade > 0)
            {
                // 강화 단계별 능력치의 증가 비율을 구한다.
                abilityValue = abilityValue + (((float)(equipElement.equipMainOption[i].abilityMaxValue - equipElement.equipMainOption[i].abilityInitValue)) * (((float)totalUpgrade) / maxLevel));
            }

            // Dictionary.Add throws ArgumentException if two main options share an ability type,
            // whereas SetEquipStat would sum them.
            result.Add(equipElement.equipMainOption[i].abilityType, abilityValue);
        }

        return result;
    }

    /// <summary>
    /// Adds one main option into equipMainStatus: the initial value, plus the share of (max -
    /// initial) given by totalUpgrade / maxLevel once upgraded. Ability types outside the listed
    /// cases, including None, change nothing, and info must be non-null.
    /// </summary>
    public void SetEquipStat(EquipMainOption info)
    {
        switch (info.abilityType)
        {
            case eAbilityType.HitPoint:
                equipMainStatus.HitPoint += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.HitPoint += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.AttackDamage:
                equipMainStatus.AttackDamage += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.AttackDamage += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.AbilityPower:
                equipMainStatus.AbilityPower += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.AbilityPower += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.Armor:
                equipMainStatus.Armor += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.Armor += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.Resistance:
                equipMainStatus.Resistance += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.Resistance += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.HPRecovery:
                equipMainStatus.HPRecovery += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.HPRecovery += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.MPRecovery:
                equipMainStatus.MPRecovery += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.MPRecovery += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.CriticalChance:
                equipMainStatus.CriticalChance += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.CriticalChance += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.CriticalDamage:
                equipMainStatus.CriticalDamage += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.CriticalDamage += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.ArmorPenetration:
                equipMainStatus.ArmorPenetration += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.ArmorPenetration += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.ResistReduction:
                equipMainStatus.ResistReduction += info.abilityInitValue;
                if (totalUpgrade > 0)
                {

                    equipMainStatus.ResistReduction += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.Dodge:
                equipMainStatus.Dodge += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.Dodge += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.HPSteal:
                equipMainStatus.HPSteal += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.HPSteal += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.HPGrow:
                equipMainStatus.HPGrow += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.HPGrow += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
            case eAbilityType.Hit:
                equipMainStatus.Hit += info.abilityInitValue;
                if (totalUpgrade > 0)
                {
                    equipMainStatus.Hit += ((float)(info.abilityMaxValue - info.abilityInitValue)) * ((float)totalUpgrade / maxLevel);
                }
                break;
        }
    }

    /// <summary>
    /// Adds only the option's initial value to the matching equipSubStatus field; upgrades never
    /// affect sub stats, and unlisted types are ignored.
    /// </summary>
    public void SetEquipSubStat(EquipMainOption info)
    {
        switch (info.abilityType)
        {
            case eAbilityType.HitPoint:
                equipSubStatus.HitPoint += info.abilityInitValue;
                break;
            case eAbilityType.AttackDamage:
                equipSubStatus.AttackDamage += info.abilityInitValue;
                break;
            case eAbilityType.AbilityPower:
                equipSubStatus.AbilityPower += info.abilityInitValue;
                break;
            case eAbilityType.Armor:
                equipSubStatus.Armor += info.abilityInitValue;
                break;
            case eAbilityType.Resistance:
                equipSubStatus.Resistance += info.abilityInitValue;
                break;
            case eAbilityType.HPRecovery:
                equipSubStatus.HPRecovery += info.abilityInitValue;
                break;
            case eAbilityType.MPRecovery:
                equipSubStatus.MPRecovery += info.abilityInitValue;
                break;
            case eAbilityType.CriticalChance:
                equipSubStatus.CriticalChance += info.abilityInitValue;
                break;
            case eAbilityType.CriticalDamage:
                equipSubStatus.CriticalDamage += info.abilityInitValue;
                break;
            case eAbilityType.ArmorPenetration:
                equipSubStatus.ArmorPenetration += info.abilityInitValue;
                break;
            case eAbilityType.ResistReduction:
                equipSubStatus.ResistReduction += info.abilityInitValue;
                break;
            case eAbilityType.Dodge:
                equipSubStatus.Dodge += info.abilityInitValue;
                break;
            case eAbilityType.HPSteal:
                equipSubStatus.HPSteal += info.abilityInitValue;
                break;
            case eAbilityType.HPGrow:
                equipSubStatus.HPGrow += info.abilityInitValue;
                break;
            case eAbilityType.Hit:
                equipSubStatus.Hit += info.abilityInitValue;
                break;
        }

    }

    /// <summary>
    /// Same flat accumulation as SetEquipSubStat, but from a server option into equipOptionStatus;
    /// unlisted ability types are ignored.
    /// </summary>
    public void SetEquipOptionStat(SvrEquipOption info)
    {
        switch (info.abilityType)
        {
            case eAbilityType.HitPoint:
                equipOptionStatus.HitPoint += info.abilityInitValue;
                break;
            case eAbilityType.AttackDamage:
                equipOptionStatus.AttackDamage += info.abilityInitValue;
                break;
            case eAbilityType.AbilityPower:
                equipOptionStatus.AbilityPower += info.abilityInitValue;
                break;
            case eAbilityType.Armor:
                equipOptionStatus.Armor += info.abilityInitValue;
                break;
            case eAbilityType.Resistance:
                equipOptionStatus.Resistance += info.abilityInitValue;
                break;
            case eAbilityType.HPRecovery:
                equipOptionStatus.HPRecovery += info.abilityInitValue;
                break;
            case eAbilityType.MPRecovery:
                equipOptionStatus.MPRecovery += info.abilityInitValue;
                break;
            case eAbilityType.CriticalChance:
                equipOptionStatus.CriticalChance += info.abilityInitValue;
                break;
            case eAbilityType.CriticalDamage:
                equipOptionStatus.CriticalDamage += info.abilityInitValue;
                break;
            case eAbilityType.ArmorPenetration:
                equipOptionStatus.ArmorPenetration += info.abilityInitValue;
                break;
            case eAbilityType.ResistReduction:
                equipOptionStatus.ResistReduction += info.abilityInitValue;
                break;
            case eAbilityType.Dodge:
                equipOptionStatus.Dodge += info.abilityInitValue;
                break;
            case eAbilityType.HPSteal:
                equipOptionStatus.HPSteal += info.abilityInitValue;
                break;
            case eAbilityType.HPGrow:
                equipOptionStatus.HPGrow += info.abilityInitValue;
                break;
            case eAbilityType.Hit:
                equipOptionStatus.Hit += info.abilityInitValue;
                break;
        }
    }
}

/*
 * Serializable records for equipment, its option tables, monster option growth values and item
 * sources. They only hold data, and every list or nested record is created on construction, so
 * callers can add entries without a null check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EquipUpgradeMaterial
{
    public List<ItemMakeInfo> EquipUpgradeMaterialList = new List<ItemMakeInfo>();
}

[Serializable]
public class EquipElement
{
    public int EquipId;
    public string EquipName = "None";
    public int EquipNameID;
    public int EquipIcon;
    public int EquipDescID;
    public bool used;
    public eInvenSlot InvenSlot;
    public eItemType ItemType;
    public int EquipGrade;
    public int EquipParentID;
    public int EquipUseHero;
    public eHeroClass EquipUseClass;
    public int EquipUseLevel;
    public int EquipUseGrade;
    public int EquipAddOptionCnt;
    public int EquipSellMoney;

    /// <summary>
    /// Starts as a two-element array of separate EquipMainOption instances, so indices 0 and 1 are
    /// usable at once. Any other index throws IndexOutOfRangeException.
    /// </summary>
    public EquipMainOption[] equipMainOption = new EquipMainOption[] { new EquipMainOption(), new EquipMainOption() };
    public EquipMainOption equipSubOption = new EquipMainOption();
    /// <summary>
    /// Each entry is an EquipUpgradeMaterial wrapping its own list of materialID and quantity
    /// pairs.
    /// </summary>
    public List<EquipUpgradeMaterial> EquipUpgradeInfoList = new List<EquipUpgradeMaterial>();
    public LegendEquipOption legendEquipOption = new LegendEquipOption();

}

[Serializable]
public class MonsterOptionData
{
    public eAbilityType AbilityType;
    public float AbilityInit = 0.0f;
    public float AbilityGrow = 0.0f;
}

[Serializable]
public class MonsterOptionList
{
    public List<MonsterOptionData> monsterOptionData = new List<MonsterOptionData>();
}

[Serializable]
public class MonsterOptionElement
{
    public List<MonsterOptionList> monsterOptionList = new List<MonsterOptionList>();
}

[Serializable]
public class OptoinProbData
{
    public int OptionID;
    public float OptionProb;
}

[Serializable]
public class OptionPackageData
{
    public List<OptoinProbData> optionProbDataList = new List<OptoinProbData>();
    /// <summary>
    /// Stored beside the list rather than computed from it. Nothing here keeps it equal to the sum
    /// of the OptionProb values.
    /// </summary>
    public float TotalProb;
}

[Serializable]
public class EquipOptionPackageElement
{
    public int PackageId;
    public OptionPackageData optionPackageDataList = new OptionPackageData();
}

[Serializable]
public class EquipAddOptionData
{
    public eAbilityType AbilityType;
    public float AbilityValue;
}

[Serializable]
public class EquipOptionElement
{
    public int OptionId;
    public int OptionGrade;
    public List<EquipAddOptionData> addOptionData = new List<EquipAddOptionData>();
}

[Serializable]
public class EquipUpgradeElement
{
    public int Level;
    public int Gold;
}

[Serializable]
public class EquipReinforcementGoldElement
{
    /// <summary>
    /// A bare list of ints with no level or key field, so each value is identified only by its
    /// position.
    /// </summary>
    public List<int> reinforcementGold = new List<int>();

}

[Serializable]
public class ItemGetInfo
{
    public eStageType StageType;
    public int TargetStage;
}

[Serializable]
public class ItemMakeInfo
{
    public int materialID;
    public int quantity;
}

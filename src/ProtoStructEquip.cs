/*
 * Serializable option rows pairing an eAbilityType or BasicCCType with float initial and maximum
 * values.
 */
using UnityEngine;

[System.Serializable]
public class EquipMainOption
{
    public eAbilityType abilityType;
    public float abilityMaxValue;
    public float abilityInitValue;
}
[System.Serializable]
public class LegendEquipOption
{
    public BasicCCType basicCCType;
    public float basicCCMaxValue;
    public float basicCCInitValue;
}

using Locus.NetMessage;

/// <summary>
/// One option line of a piece of equipment.
/// </summary>
public class SvrEquipOption
{
    [LidParam]
    public eAbilityType abilityType;

    [LidParam]
    public int abilityInitValue;

    [LidParam]
    public int abilityMaxValue;
}

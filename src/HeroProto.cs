/*
 * Three float stat records with field-by-field arithmetic for combining them. ProtoAbility and
 * StatData carry the same fifteen stats. ProtoAbility adds with either type in either order and
 * always yields a new ProtoAbility, while StatData combines only with StatData and can also be
 * scaled by a float. ProtoOptionAbility pairs five flat stats with matching Per fields and adds or
 * subtracts only with its own type. No operator changes an operand or clamps a result, so values
 * can go negative, and a StatData divided by zero becomes infinite or NaN.
 */
using Locus.NetMessage;
using System;

/// <summary>
/// Holds fifteen stat values with a copy constructor, a reset and +/- operators. A field added
/// later must also be added to the copy constructor, Clear and all four operators, or it comes out
/// as 0 in every result they build.
/// </summary>
[Serializable]
public class ProtoAbility
{
	[LidParam]
	public float HitPoint;

	[LidParam]
	public float AttackDamage;

	[LidParam]
	public float AbilityPower;

	[LidParam]
	public float Armor;

	[LidParam]
	public float Resistance;

	[LidParam]
	public float CriticalChance;

	[LidParam]
	public float CriticalDamage;

	[LidParam]
	public float ArmorPenetration;

	[LidParam]
	public float ResistReduction;

	[LidParam]
	public float HPRecovery;

	[LidParam]
	public float MPRecovery;

	[LidParam]
	public float HPSteal;

	[LidParam]
	public float HPGrow;

	[LidParam]
	public float Dodge;

	[LidParam]
	public float Hit;

    /// <summary>
    /// Leaves every stat at the float default of 0.
    /// </summary>
    public ProtoAbility() { }
    /// <summary>
    /// Copies all fifteen floats one by one, so later changes to the new instance do not touch pa.
    /// Passing null throws NullReferenceException on the first read.
    /// </summary>
    public ProtoAbility(ProtoAbility pa)
    {
        HitPoint = pa.HitPoint;
        AttackDamage = pa.AttackDamage;
        AbilityPower = pa.AbilityPower;
        Armor = pa.Armor;
        Resistance = pa.Resistance;
        CriticalChance = pa.CriticalChance;
        CriticalDamage = pa.CriticalDamage;
        ArmorPenetration = pa.ArmorPenetration;
        ResistReduction = pa.ResistReduction;
        HPRecovery = pa.HPRecovery;
        MPRecovery = pa.MPRecovery;
        HPSteal = pa.HPSteal;
        HPGrow = pa.HPGrow;
        Dodge = pa.Dodge;
        Hit = pa.Hit;
    }

    /// <summary>
    /// Resets all fifteen stats to 0 in place, so every reference to this object sees the reset.
    /// The operators differ: each allocates a new instance instead.
    /// </summary>
    public void Clear()
    {
        HitPoint = 0;
        AttackDamage = 0;
        AbilityPower = 0;
        Armor = 0;
        Resistance = 0;
        HPRecovery = 0;
        MPRecovery = 0;
        CriticalChance = 0;
        CriticalDamage = 0;
        ArmorPenetration = 0;
        ResistReduction = 0;
        Dodge = 0;
        HPSteal = 0;
        HPGrow = 0;
        Hit = 0;
    }

    /// <summary>
    /// Adds each of the fifteen stats pairwise into a new object, e.g. Armor 30 + Armor 12 gives
    /// Armor 42. Because a new instance is returned, a += b rebinds a and leaves any other
    /// reference to the old object unchanged. A null operand throws NullReferenceException.
    /// </summary>
    public static ProtoAbility operator +(ProtoAbility pa1, ProtoAbility pa2)
    {
        return new ProtoAbility()
        {
            AbilityPower = pa1.AbilityPower + pa2.AbilityPower,
            Armor = pa1.Armor + pa2.Armor,
            ArmorPenetration = pa1.ArmorPenetration + pa2.ArmorPenetration,
            AttackDamage = pa1.AttackDamage + pa2.AttackDamage,
            CriticalChance = pa1.CriticalChance + pa2.CriticalChance,
            CriticalDamage = pa1.CriticalDamage + pa2.CriticalDamage,
            Dodge = pa1.Dodge + pa2.Dodge,
            HitPoint = pa1.HitPoint + pa2.HitPoint,
            HPGrow = pa1.HPGrow + pa2.HPGrow,
            HPRecovery = pa1.HPRecovery + pa2.HPRecovery,
            HPSteal = pa1.HPSteal + pa2.HPSteal,
            MPRecovery = pa1.MPRecovery + pa2.MPRecovery,
            Resistance = pa1.Resistance + pa2.Resistance,
            ResistReduction = pa1.ResistReduction + pa2.ResistReduction,
            Hit = pa1.Hit + pa2.Hit,
        };
    }
    /// <summary>
    /// Lets a StatData base be summed with a ProtoAbility bonus without conversion, e.g. StatData
    /// HitPoint 500 + ProtoAbility HitPoint 120 gives HitPoint 620. The result type is
    /// ProtoAbility, not StatData.
    /// </summary>
    public static ProtoAbility operator +(StatData pa1, ProtoAbility pa2)
    {
        return new ProtoAbility()
        {
            AbilityPower = pa1.AbilityPower + pa2.AbilityPower,
            Armor = pa1.Armor + pa2.Armor,
            ArmorPenetration = pa1.ArmorPenetration + pa2.ArmorPenetration,
            AttackDamage = pa1.AttackDamage + pa2.AttackDamage,
            CriticalChance = pa1.CriticalChance + pa2.CriticalChance,
            CriticalDamage = pa1.CriticalDamage + pa2.CriticalDamage,
            Dodge = pa1.Dodge + pa2.Dodge,
            HitPoint = pa1.HitPoint + pa2.HitPoint,
            HPGrow = pa1.HPGrow + pa2.HPGrow,
            HPRecovery = pa1.HPRecovery + pa2.HPRecovery,
            HPSteal = pa1.HPSteal + pa2.HPSteal,
            MPRecovery = pa1.MPRecovery + pa2.MPRecovery,
            Resistance = pa1.Resistance + pa2.Resistance,
            ResistReduction = pa1.ResistReduction + pa2.ResistReduction,
            Hit = pa1.Hit + pa2.Hit,
        };
    }
    /// <summary>
    /// Mirror of the StatData-first overload so the operands can come in either order. Float
    /// addition is commutative, so both orders give the same fields.
    /// </summary>
    public static ProtoAbility operator +(ProtoAbility pa1, StatData pa2)
    {
        return new ProtoAbility()
        {
            AbilityPower = pa1.AbilityPower + pa2.AbilityPower,
            Armor = pa1.Armor + pa2.Armor,
            ArmorPenetration = pa1.ArmorPenetration + pa2.ArmorPenetration,
            AttackDamage = pa1.AttackDamage + pa2.AttackDamage,
            CriticalChance = pa1.CriticalChance + pa2.CriticalChance,
            CriticalDamage = pa1.CriticalDamage + pa2.CriticalDamage,
            Dodge = pa1.Dodge + pa2.Dodge,
            HitPoint = pa1.HitPoint + pa2.HitPoint,
            HPGrow = pa1.HPGrow + pa2.HPGrow,
            HPRecovery = pa1.HPRecovery + pa2.HPRecovery,
            HPSteal = pa1.HPSteal + pa2.HPSteal,
            MPRecovery = pa1.MPRecovery + pa2.MPRecovery,
            Resistance = pa1.Resistance + pa2.Resistance,
            ResistReduction = pa1.ResistReduction + pa2.ResistReduction,
            Hit = pa1.Hit + pa2.Hit,
        };
    }
    /// <summary>
    /// Subtracts field by field with no floor, e.g. Armor 12 - Armor 30 gives -18. Neither operand
    /// is modified.
    /// </summary>
    public static ProtoAbility operator -(ProtoAbility pa1, ProtoAbility pa2)
    {
        return new ProtoAbility()
        {
            AbilityPower = pa1.AbilityPower - pa2.AbilityPower,
            Armor = pa1.Armor - pa2.Armor,
            ArmorPenetration = pa1.ArmorPenetration - pa2.ArmorPenetration,
            AttackDamage = pa1.AttackDamage - pa2.AttackDamage,
            CriticalChance = pa1.CriticalChance - pa2.CriticalChance,
            CriticalDamage = pa1.CriticalDamage - pa2.CriticalDamage,
            Dodge = pa1.Dodge - pa2.Dodge,
            HitPoint = pa1.HitPoint - pa2.HitPoint,
            HPGrow = pa1.HPGrow - pa2.HPGrow,
            HPRecovery = pa1.HPRecovery - pa2.HPRecovery,
            HPSteal = pa1.HPSteal - pa2.HPSteal,
            MPRecovery = pa1.MPRecovery - pa2.MPRecovery,
            Resistance = pa1.Resistance - pa2.Resistance,
            ResistReduction = pa1.ResistReduction - pa2.ResistReduction,
            Hit = pa1.Hit - pa2.Hit,
        };
    }
}

/// <summary>
/// Five flat stats, each followed by a Per field for the same stat. This class only stores, copies,
/// adds and subtracts them; it never applies a Per field to its flat partner.
/// </summary>
[Serializable]
public class ProtoOptionAbility
{
    [LidParam]
    public float AttackDamage;
    [LidParam]
    public float AttackDamagePer;
    [LidParam]
    public float AbilityPower;
    [LidParam]
    public float AbilityPowerPer;
    [LidParam]
    public float HitPoint;
    [LidParam]
    public float HitPointPer;
    [LidParam]
    public float Armor;
    [LidParam]
    public float ArmorPer;
    [LidParam]
    public float Resistance;
    [LidParam]
    public float ResistancePer;

    public ProtoOptionAbility() { }
    /// <summary>
    /// Field-by-field copy of all ten values into a separate instance.
    /// </summary>
    public ProtoOptionAbility(ProtoOptionAbility pa)
    {
        AttackDamage = pa.AttackDamage;
        AttackDamagePer = pa.AttackDamagePer;
        AbilityPower = pa.AbilityPower;
        AbilityPowerPer = pa.AbilityPowerPer;
        HitPoint = pa.HitPoint;
        HitPointPer = pa.HitPointPer;
        Armor = pa.Armor;
        ArmorPer = pa.ArmorPer;
        Resistance = pa.Resistance;
        ResistancePer = pa.ResistancePer;
    }

    /// <summary>
    /// Zeroes all ten fields in place, flat and Per alike.
    /// </summary>
    public void Clear()
    {
        HitPoint = 0;
        AttackDamage = 0;
        AbilityPower = 0;
        Armor = 0;
        Resistance = 0;
        HitPointPer = 0;
        AttackDamagePer = 0;
        AbilityPowerPer = 0;
        ArmorPer = 0;
        ResistancePer = 0;
    }


    /// <summary>
    /// Sums flat and Per fields separately, e.g. Armor 10 and ArmorPer 5 plus Armor 4 and ArmorPer
    /// 3 gives Armor 14 and ArmorPer 8. No Per value is turned into a flat amount here.
    /// </summary>
    public static ProtoOptionAbility operator +(ProtoOptionAbility pa1, ProtoOptionAbility pa2)
    {
        return new ProtoOptionAbility()
        {
            AttackDamage = pa1.AttackDamage + pa2.AttackDamage,
            AttackDamagePer = pa1.AttackDamagePer + pa2.AttackDamagePer,
            AbilityPower = pa1.AbilityPower + pa2.AbilityPower,
            AbilityPowerPer = pa1.AbilityPowerPer + pa2.AbilityPowerPer,
            HitPoint = pa1.HitPoint + pa2.HitPoint,
            HitPointPer = pa1.HitPointPer + pa2.HitPointPer,
            Armor = pa1.Armor + pa2.Armor,
            ArmorPer = pa1.ArmorPer + pa2.ArmorPer,
            Resistance = pa1.Resistance + pa2.Resistance,
            ResistancePer = pa1.ResistancePer + pa2.ResistancePer
        };
    }

    /// <summary>
    /// Pairwise difference into a new instance, with no lower bound on any field.
    /// </summary>
    public static ProtoOptionAbility operator -(ProtoOptionAbility pa1, ProtoOptionAbility pa2)
    {
        return new ProtoOptionAbility()
        {
            AttackDamage = pa1.AttackDamage - pa2.AttackDamage,
            AttackDamagePer = pa1.AttackDamagePer - pa2.AttackDamagePer,
            AbilityPower = pa1.AbilityPower - pa2.AbilityPower,
            AbilityPowerPer = pa1.AbilityPowerPer - pa2.AbilityPowerPer,
            HitPoint = pa1.HitPoint - pa2.HitPoint,
            HitPointPer = pa1.HitPointPer - pa2.HitPointPer,
            Armor = pa1.Armor - pa2.Armor,
            ArmorPer = pa1.ArmorPer - pa2.ArmorPer,
            Resistance = pa1.Resistance - pa2.Resistance,
            ResistancePer = pa1.ResistancePer - pa2.ResistancePer
        };
    }
}

/// <summary>
/// Fifteen zero-initialized stats, the same set as ProtoAbility, with operators that take only
/// StatData plus scaling by a float. It has no copy constructor or Clear; stats * 1f yields a new
/// StatData with equal fields.
/// </summary>
[Serializable]
public class StatData
{
	//스탯
	public float HitPoint = 0; //히트 포인트
	
	public float AttackDamage = 0;		//공격력
	public float AbilityPower = 0; 	//주문력
	
	public float Armor = 0;		//방어력
	public float Resistance = 0;	//주문 방어력

	public float CriticalChance = 0;	//크리티컬 확률 (10 : 10%의 확률)
	public float CriticalDamage = 0;	//크리티컬 대미지 (120 : 120% 데미지)
	
	public float ArmorPenetration = 0;	//방어력 관통(  20 : 타겟방어력 20% 무시)
	public float ResistReduction = 0;	//주문력 관통 ( 20 : 타겟주문력 20% 무시)
	
	public float HPRecovery = 0;	//초당 체력 회복
	public float MPRecovery = 0;	//초당 마력 회복

	public float HPSteal = 0;		//+흡혈

	public float HPGrow = 0;		//+생장력

	public float Dodge = 0;			//회피
	 
	public float Hit = 0;			//명중

    /// <summary>
    /// Pairwise sum of all fifteen stats into a new StatData, e.g. AttackDamage 100 + 25 gives 125.
    /// Both operands stay unchanged.
    /// </summary>
    public static StatData operator +(StatData pa1, StatData pa2)
    {
        return new StatData()
        {
            AbilityPower = pa1.AbilityPower + pa2.AbilityPower,
            Armor = pa1.Armor + pa2.Armor,
            ArmorPenetration = pa1.ArmorPenetration + pa2.ArmorPenetration,
            AttackDamage = pa1.AttackDamage + pa2.AttackDamage,
            CriticalChance = pa1.CriticalChance + pa2.CriticalChance,
            CriticalDamage = pa1.CriticalDamage + pa2.CriticalDamage,
            Dodge = pa1.Dodge + pa2.Dodge,
            HitPoint = pa1.HitPoint + pa2.HitPoint,
            HPGrow = pa1.HPGrow + pa2.HPGrow,
            HPRecovery = pa1.HPRecovery + pa2.HPRecovery,
            HPSteal = pa1.HPSteal + pa2.HPSteal,
            MPRecovery = pa1.MPRecovery + pa2.MPRecovery,
            Resistance = pa1.Resistance + pa2.Resistance,
            ResistReduction = pa1.ResistReduction + pa2.ResistReduction,
            Hit = pa1.Hit + pa2.Hit,
        };
    }

    /// <summary>
    /// Pairwise difference with no clamping, so any field that is smaller on the left comes out
    /// negative.
    /// </summary>
    public static StatData operator -(StatData pa1, StatData pa2)
    {
        return new StatData()
        {
            AbilityPower = pa1.AbilityPower - pa2.AbilityPower,
            Armor = pa1.Armor - pa2.Armor,
            ArmorPenetration = pa1.ArmorPenetration - pa2.ArmorPenetration,
            AttackDamage = pa1.AttackDamage - pa2.AttackDamage,
            CriticalChance = pa1.CriticalChance - pa2.CriticalChance,
            CriticalDamage = pa1.CriticalDamage - pa2.CriticalDamage,
            Dodge = pa1.Dodge - pa2.Dodge,
            HitPoint = pa1.HitPoint - pa2.HitPoint,
            HPGrow = pa1.HPGrow - pa2.HPGrow,
            HPRecovery = pa1.HPRecovery - pa2.HPRecovery,
            HPSteal = pa1.HPSteal - pa2.HPSteal,
            MPRecovery = pa1.MPRecovery - pa2.MPRecovery,
            Resistance = pa1.Resistance - pa2.Resistance,
            ResistReduction = pa1.ResistReduction - pa2.ResistReduction,
            Hit = pa1.Hit - pa2.Hit,
        };
    }

    /// <summary>
    /// Scales every field by the same factor, percent-style fields included, e.g. CriticalChance 10
    /// and AttackDamage 100 times 1.5 give 15 and 150.
    /// </summary>
    public static StatData operator *(StatData pa1, float pa2)
    {
        return new StatData()
        {
            AbilityPower = pa1.AbilityPower * pa2,
            Armor = pa1.Armor * pa2,
            ArmorPenetration = pa1.ArmorPenetration * pa2,
            AttackDamage = pa1.AttackDamage * pa2,
            CriticalChance = pa1.CriticalChance * pa2,
            CriticalDamage = pa1.CriticalDamage * pa2,
            Dodge = pa1.Dodge * pa2,
            HitPoint = pa1.HitPoint * pa2,
            HPGrow = pa1.HPGrow * pa2,
            HPRecovery = pa1.HPRecovery * pa2,
            HPSteal = pa1.HPSteal * pa2,
            MPRecovery = pa1.MPRecovery * pa2,
            Resistance = pa1.Resistance * pa2,
            ResistReduction = pa1.ResistReduction * pa2,
            Hit = pa1.Hit * pa2,
        };
    }

    /// <summary>
    /// Divides every field by pa2 using float division, so no exception is thrown at 0. A nonzero
    /// stat becomes positive or negative infinity and a zero stat becomes NaN; with a nonzero
    /// divisor, AttackDamage 100 / 4 gives 25.
    /// </summary>
    public static StatData operator /(StatData pa1, float pa2)
    {
        return new StatData()
        {
            AbilityPower = pa1.AbilityPower / pa2,
            Armor = pa1.Armor / pa2,
            ArmorPenetration = pa1.ArmorPenetration / pa2,
            AttackDamage = pa1.AttackDamage / pa2,
            CriticalChance = pa1.CriticalChance / pa2,
            CriticalDamage = pa1.CriticalDamage / pa2,
            Dodge = pa1.Dodge / pa2,
            HitPoint = pa1.HitPoint / pa2,
            HPGrow = pa1.HPGrow / pa2,
            HPRecovery = pa1.HPRecovery / pa2,
            HPSteal = pa1.HPSteal / pa2,
            MPRecovery = pa1.MPRecovery / pa2,
            Resistance = pa1.Resistance / pa2,
            ResistReduction = pa1.ResistReduction / pa2,
            Hit = pa1.Hit / pa2,
        };
    }
}

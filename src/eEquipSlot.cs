/// <summary>
/// 장비 슬롯 번호를 정의해놓은 곳.
/// </summary>
public enum eEquipSlot
{
    /// <summary>
    /// None is 0, so Equip_1 to Equip_3 take the values 1 to 3, matching their names.
    /// </summary>
    None,

    /// <summary>
    /// 장비 1번 슬롯.
    /// </summary>
    Equip_1,

    /// <summary>
    /// 장비 2번 슬롯.
    /// </summary>
    Equip_2,

    /// <summary>
    /// 장비 3번 슬롯.
    /// </summary>
    Equip_3,

    /// <summary>
    ///전설 장비 슬롯.
    /// </summary>
    Equip_Legend,

    /// <summary>
    /// 착용되었으나 보유중인 전설 장비.
    /// </summary>
    Equip_LegendKeep,

    /// <summary>
    /// 가면 슬롯.
    /// </summary>
    Mask
}

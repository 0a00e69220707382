/// <summary>
/// 인벤토리의 슬롯을 정의해놓은 곳.
/// </summary>
public enum eInvenSlot
{
    /// <summary>
    /// None is 0, so a default value selects no slot; EquipMaterials to EquipItem take 1 to 5.
    /// </summary>
    None,

    /// <summary>
    /// 장비 강화 재료.
    /// </summary>
    EquipMaterials,

    /// <summary>
    /// 소환석 강화 재료.
    /// </summary>
    SpellMaterials,

    /// <summary>
    /// 기능성 아이템.
    /// </summary>
    FunctionItem,

    /// <summary>
    /// 생산성 아이템.
    /// </summary>
    ProductionItem,

    /// <summary>
    /// 장비 아이템.
    /// </summary>
    EquipItem,

    /// <summary>
    /// Number of a hero's regular equipment slots (equipSlot 0 to 2), the bound of the loops over
    /// them; not an inventory kind.
    /// </summary>
    EquipMAX = 3,
}

/// <summary>
/// Indexes of BaseObj.equipSlot; index 3 holds the legend equipment, the ring.
/// </summary>
public enum eEquipSlotType
{
    Ring = 3,
}

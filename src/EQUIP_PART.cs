/// <summary>
/// Body part a soul stone attaches to, cast from SoulStoneElement.SoulStoneSlot to pick its amulet
/// icon.
/// </summary>
public enum EQUIP_PART
{
}

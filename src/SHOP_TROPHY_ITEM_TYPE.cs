/// <summary>
/// Item slots of the trophy shop; slot 4 is the guild hero summon that opens the hero selection.
/// </summary>
public enum SHOP_TROPHY_ITEM_TYPE
{
    ITEM_GUILD_HERO_SUMMON = 4,
}

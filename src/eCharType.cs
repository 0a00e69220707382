/// <summary>
/// Character kinds numbered by order, from None 0 through NPC 5.
/// </summary>
public enum eCharType
{
    None,
    Hero,
    Summon,
    Avatar,
    Monster,
    NPC,
}

/// <summary>
/// Hero vnums named in code; each member's number is the vnum in its name.
/// </summary>
public enum eHero_Type
{
    Hero_102 = 102,
    Hero_203 = 203,
}

/// <summary>
/// Hero vnums named in code: DM_V_LINK is hero 2002, given with 10 soul stones by the opening
/// tutorial's third summon.
/// </summary>
public enum HERO_VNUM
{
    DM_V_LINK = 2002,
}

/// <summary>
/// Monster vnums named in code; each member's number is the vnum in its name.
/// </summary>
public enum eMonster_Type
{
    Mon_106 = 106,
    Mon_110 = 110,
    Mon_119 = 119,
    Mon_213 = 213,
}

/// <summary>
/// Two sides with default numbering: eLeft is 0 and eRight is 1.
/// </summary>
public enum eFromType
{
    eLeft,

    eRight,
}

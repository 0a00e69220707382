/// <summary>
/// Two directions with default numbering: eIn is 0 and eOut is 1.
/// </summary>
public enum eInOutType
{
    eIn,

    eOut,
}

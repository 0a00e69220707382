/// <summary>
/// Four dialogue line kinds, numbered 0 to 3 by order.
/// </summary>
public enum eDialogueType
{
    eChar,
    eNarrator,
    eLordLine,
    eLine
}

/// <summary>
/// Server return codes that callers compare a response's ReturnCode with.
/// </summary>
public static class ResponseCode
{
    public const sbyte NotEnoughGold = (sbyte)ErrorCode.NotEnoughGold;
    public const sbyte NotFoundSoulStone = (sbyte)ErrorCode.NotExist;
}

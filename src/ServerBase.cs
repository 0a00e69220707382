/// <summary>
/// Result codes under the names that the food hero and legend equipment screens compare with a
/// response's ReturnCode; each is the ErrorCode of the same meaning.
/// </summary>
public class ServerBase
{
    public enum RCode : short
    {
        RCODE_NOT_ENOUGH_GEM = ErrorCode.NotEnoughGem,
        RCODE_NOT_ENOUGH_ITEM = ErrorCode.NoEnoughItemCount,
        RCODE_SHOP_EQUIP_NOT_LEFT = ErrorCode.NotExist,
    }
}

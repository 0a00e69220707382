/// <summary>
/// Result codes of the friend support requests.
/// </summary>
public class NK
{
    /// <summary>
    /// A timed-out request carries the friend system's expired code.
    /// </summary>
    public enum ResultCode
    {
        Network_Timeout_Time_Over = (int)FriendRetCode_E.RC_Expired_Time,
    }
}

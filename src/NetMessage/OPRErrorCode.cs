namespace Locus.NetMessage
{
    /// <summary>
    /// Return codes that the client side gives a request when the server's answer did not come; the server's
    /// own codes are 0 and up.
    /// </summary>
    public enum OPRErrorCode : sbyte
    {
        ServerError = -1,
        Disconnected = -2,
        TimeOut = -3,
        NotDone = -4,
    }
}

using Lidgren.Network;
using Locus.NetMessage;

/// <summary>
/// The calls the game makes on a server connection (in the global namespace: they are made from files that
/// import no network namespace). A connection handed out by ClientPeer stands for that peer's link, so these go
/// through the peer (see ClientPeer).
/// </summary>
public static class NetConnectionExtension
{
    public static Response<T> SendOPREncrypted<T>(this NetConnection connection, string methodName, params object[] args)
    {
        return ClientPeer.Of(connection).SendOPR(new Response<T>(), methodName, args);
    }

    public static Response<T1, T2> SendOPREncrypted<T1, T2>(this NetConnection connection, string methodName, params object[] args)
    {
        return ClientPeer.Of(connection).SendOPR(new Response<T1, T2>(), methodName, args);
    }

    public static Response<T1, T2, T3> SendOPREncrypted<T1, T2, T3>(this NetConnection connection, string methodName, params object[] args)
    {
        return ClientPeer.Of(connection).SendOPR(new Response<T1, T2, T3>(), methodName, args);
    }

    public static Response<T1, T2, T3, T4> SendOPREncrypted<T1, T2, T3, T4>(this NetConnection connection, string methodName, params object[] args)
    {
        return ClientPeer.Of(connection).SendOPR(new Response<T1, T2, T3, T4>(), methodName, args);
    }

    public static Response<T1, T2, T3, T4, T5> SendOPREncrypted<T1, T2, T3, T4, T5>(this NetConnection connection, string methodName, params object[] args)
    {
        return ClientPeer.Of(connection).SendOPR(new Response<T1, T2, T3, T4, T5>(), methodName, args);
    }

    public static void SendRPCEncrypted(this NetConnection connection, string methodName, params object[] args)
    {
        ClientPeer.Of(connection).SendRPC(methodName, args);
    }

    public static bool IsConnected(this NetConnection connection)
    {
        return ClientPeer.Of(connection).Connection.Status == NetConnectionStatus.Connected;
    }

    /// <summary>
    /// Closes the link on the client's own account: the listener hears the reason "0".
    /// </summary>
    public static void Disconnect(this NetConnection connection)
    {
        ClientPeer.Of(connection).Connection.Disconnect("0");
    }
}

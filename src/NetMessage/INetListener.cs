namespace Locus.NetMessage
{
    /// <summary>
    /// Told when its connection comes up or goes down; it also receives the server's [LidRPC] calls.
    /// </summary>
    public interface INetListener
    {
        void OnConnected();
        void OnDisconnected(string reason);
    }
}

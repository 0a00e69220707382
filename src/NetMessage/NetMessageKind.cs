namespace Locus.NetMessage
{
    /// <summary>
    /// The first byte of every message: a request that waits for its answer (OPR), that answer, or a one-way call
    /// (RPC).
    /// </summary>
    public enum NetMessageKind : byte
    {
        OPR = 1,
        Response = 2,
        RPC = 3,
    }
}

/// <summary>
/// Byte-backed sync request kinds starting at 1 (AllSync 1, PartialSync 2), so 0 has no name.
/// </summary>
public enum eSyncReqType : byte
{
    AllSync = 1,
    
    PartialSync = 2,
}

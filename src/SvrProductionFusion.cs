using System.Collections.Generic;
using Locus.NetMessage;

/// <summary>
/// Fusion attribute points.
/// </summary>
public class SvrProductionFusion
{
    [LidParam]
    public List<int> Point;
}

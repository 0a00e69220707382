using System.Collections.Generic;
using Locus.NetMessage;

/// <summary>
/// Package shop purchases; PackageCountIdx and PackageBuyCount are parallel lists by package.
/// </summary>
public class SvrPackageShop
{
    [LidParam]
    public byte SeedPackBuyCount;

    [LidParam]
    public int SeedPackDay;

    [LidParam]
    public bool StartPackBuy;

    [LidParam]
    public bool Growth1thPackBuy;

    [LidParam]
    public bool Growth2thPackBuy;

    [LidParam]
    public byte LevelPackBuyStep;

    [LidParam]
    public byte GrowthPackBuyCount;

    [LidParam]
    public List<int> PackageCountIdx;

    [LidParam]
    public List<int> PackageBuyCount;
}

using System.Collections.Generic;
using Locus.NetMessage;

/// <summary>
/// One coin exchange list; Vnum, Cnt, Coin and Reward are parallel lists, one entry per item.
/// </summary>
public class SvrCoinExchange
{
    [LidParam]
    public int ExchangeType;

    [LidParam]
    public int ExchangeCoin;

    [LidParam]
    public int ChargeCount;

    [LidParam]
    public List<int> Vnum;

    [LidParam]
    public List<int> Cnt;

    [LidParam]
    public List<int> Coin;

    [LidParam]
    public List<bool> Reward;
}

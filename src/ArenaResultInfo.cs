/*
 * Holds the result of one arena play as six public fields (ranks, rewardDia, rewardGold, play
 * count and win total), serializable and each marked with the LidParamAttribute.
 */
using UnityEngine;

[System.Serializable]
public class ArenaResultInfo
{
    [Locus.NetMessage.LidParamAttribute]
    public int resultMyRank;
    [Locus.NetMessage.LidParamAttribute]
    public int resultMyOldTopRank;
    [Locus.NetMessage.LidParamAttribute]
    public int rewardDia;
    [Locus.NetMessage.LidParamAttribute]
    public int rewardGold;
    [Locus.NetMessage.LidParamAttribute]
    public byte playCount;
    [Locus.NetMessage.LidParamAttribute]
    public int totalWin;

    /// <summary>
    /// Leaves every field at its default of zero.
    /// </summary>
    public ArenaResultInfo()
    {
        
    }
    /// <summary>
    /// Copies each argument into the matching field; playCount is a byte, so callers must keep it
    /// within 0 to 255.
    /// </summary>
    public ArenaResultInfo(int _myRank, int _oldTop, int _dia, int _gold, byte _playCount, int _totalWin)
    {
        resultMyRank = _myRank;
        resultMyOldTopRank = _oldTop;
        rewardDia = _dia;
        rewardGold = _gold;
        playCount = _playCount;
        totalWin = _totalWin;
    }
}

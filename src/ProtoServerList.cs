/*
 * Serializable server list entry. Strings start empty, status starts as Cool and New, and the game
 * and chat ports default to 6000 and 6001 unless overwritten.
 */
using UnityEngine;

[System.Serializable]
public class ProtoServerList
{
    public int ServerOrder;
    public int MaintenanceType;

    public string WhiteIps = string.Empty;
    public string MaintenanceText = string.Empty;

    public ServerState_E Status1 = ServerState_E.Cool;
    public ServerOtherState_E Status2 = ServerOtherState_E.New;

    public string AreaCode = string.Empty;
    public string ServerName = string.Empty;
    public string ServerAddr = string.Empty;
    public int GamePort = 6000;
    public int ChatPort = 6001;

    public string DefaultAddr = string.Empty;
}

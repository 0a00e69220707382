using System.Collections.Generic;
using UnityEngine;
using ArenaSystem;


/// <summary>
/// Receives the results of the arena operations and logs each one.
/// </summary>
public class ArenaGUI : MonoBehaviour {

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void sample_getArenaRankerListOPRDelegate(sbyte returnCode, List<Arena> rankerList)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getArenaRankerListOPR] Success! Count : " + rankerList.Count);
        }
        else
        {
            DBG.Log("[getArenaRankerListOPR] response FAIL. returnCode : " + ((ArenaErrorCode)returnCode).ToString());
        }
    }

    public void sample_getArenaLogOPRDelegate(sbyte returnCode, List<ArenaLog> logList)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getArenaLogOPR] Success! Count : " + logList.Count);
        }
        else
        {
            DBG.Log("[getArenaLogOPR] response FAIL. returnCode : " + ((ArenaErrorCode)returnCode).ToString());
        }
    }

    public void sample_updateMyArenaHeroOPRDelegate(sbyte returnCode, bool bLock, int rank)
    {
        if (returnCode == 0)
        {
            DBG.Log("[updateMyArenaHeroOPR] Success! lock : " + bLock + " rank : " + rank);
        }
        else
        {
            DBG.Log("[updateMyArenaHeroOPR] response FAIL. returnCode : " + ((ArenaErrorCode)returnCode).ToString());
        }
    }

    public void sample_getMyArenaOPRDelegate(sbyte returnCode, bool bLock, int rank, List<ArenaHero> heroList)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getMyArenaOPR] Success! lock : " + bLock + " rank : " + rank);
        }
        else
        {
            DBG.Log("[getMyArenaOPR] response FAIL. returnCode : " + ((ArenaErrorCode)returnCode).ToString());
        }
    }

    public void sample_getMyArenaRankOPRDelegate(sbyte returnCode, bool bLock, int rank)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getMyArenaRankOPR] Success! lock : " + bLock + " rank : " + rank);
        }
        else
        {
            DBG.Log("[getMyArenaRankOPR] response FAIL. returnCode : " + ((ArenaErrorCode)returnCode).ToString());
        }
    }

    public void sample_getOtherArenaOPRDelegate(sbyte returnCode, Arena arena)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getOtherArenaOPR] Success! " + arena.PlayerName + "(" + arena.Id + ") BattlePower : " + arena.BattlePower);
        }
        else
        {
            DBG.Log("[getOtherArenaOPR] response FAIL. returnCode : " + ((ArenaErrorCode)returnCode).ToString());
        }
    }

    public void sample_getArenaTargetOPRDelegate(sbyte returnCode, List<Arena> targetList)
    {
        if (returnCode == 0)
        {
            DBG.Log("[getArenaTargetOPR] Success! Count : " + targetList.Count);
        }
        else
        {
            DBG.Log("[getArenaTargetOPR] response FAIL. returnCode : " + ((ArenaErrorCode)returnCode).ToString());
        }
    }
}

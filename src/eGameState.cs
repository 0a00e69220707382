public enum eGameState
{
    eLOADING,
    eREADY,
    ePLAYING,
    ePAUSE,
    eGAMEOVER,
    eSTAGECLEAR,
    eGIVEUP,
    
    /// <summary>
    /// eROUNDCLEAR comes after eGIVEUP as 7, so it is not next to eSTAGECLEAR (5).
    /// </summary>
    eROUNDCLEAR,

    /// <summary>
    /// The start state, before the fade-in makes the battle ready: what m_GameState holds when
    /// BattleMgr is made (eLOADING, 0), under the names that FadeOutComplete, CheckGameState and
    /// IsGameReadyState read it by. Nothing sets either name.
    /// </summary>
    eUNDEFINED = eLOADING,
    eINIT = eLOADING,
}

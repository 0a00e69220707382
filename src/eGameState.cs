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
    eUNDEFINED,
    eINIT,
}

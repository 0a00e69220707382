/*
 * Keeps the scene names as constants and offers static helpers that check the active scene or
 * switch to another one, adjusting audio filters first when music is on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SceneDefine : MonoBehaviour
{ 
    public const string LOGOSCENE = "LogoScene";
    public const string MAINSCENE = "MainScene";
    public const string BATTLESCENE = "BattleScene";
    public const string SIMULATIONSCENE = "SimulationScene";

    public const string NINEBATTLESCENE = "TestScene";

    public const string TUTORIALSCENE = "TutorialScene";
    public const string ABYSSSCENE = "AbyssScene";
    public const string STEELISLAND = "TestScene_infinite";

    public static bool IsScene( string sceneName )
    {
        bool bResult = false;

        string strActiveSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene( ).name;

        // Exact, case-sensitive match, so a name that differs only in case returns false.
        if( strActiveSceneName == sceneName )
        {
            bResult = true;
        }

        return bResult;
    }

    public static void LoadScene( string sceneName )
    {
        // Filters change only when an EpicTales instance exists and its m_bBgmSoundPaly flag is
        // set.
        if( EpicTales.s_Instance != null && EpicTales.s_Instance.m_bBgmSoundPaly == true)
        {
            EpicTales.s_Instance.m_audioBoxMgr.AHPF.cutoffFrequency = EpicTales.s_Instance.m_audioBoxMgr.maxHighCutoffFrequency;
            EpicTales.s_Instance.m_audioBoxMgr.ALPF.cutoffFrequency = EpicTales.s_Instance.m_audioBoxMgr.minLowCutoffFrequency;
        }

        // Uses the default single mode, so the current scenes are unloaded.
        UnityEngine.SceneManagement.SceneManager.LoadScene( sceneName );
    }

}

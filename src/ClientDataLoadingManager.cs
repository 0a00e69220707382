/*
 * On start, shows a translated status text, then a coroutine loads manager data and advances the
 * logo scene's process.
 */
using UnityEngine;
using System.Collections;
public class ClientDataLoadingManager : MonoBehaviour {
    void Start() {
        ClientCheck();
    }

    void ClientCheck() {
        LogoSceneManager.s_Instance.SettingStateText(Translation.GetStr(389));
        StartCoroutine(coClientDataLoading());
    }
    IEnumerator coClientDataLoading() {
        // Resumes next frame, so loading begins after Start returns.
        yield return null;
        EpicTales.s_Instance.LoadMgrData();

        NextStep();
    }

    void NextStep() {
        LogoSceneManager.s_Instance.NextProcess();
    }
}

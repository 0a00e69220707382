/*
 * On start, shows the logo scene's check panel, sets its status text, and runs the network
 * manager's server data loading coroutine.
 */
using UnityEngine;
using Locus.NetMessage;

public class ServerDataLoadingManager : MonoBehaviour
{
	void Start()
	{
		LogoSceneManager.s_Instance.mg_CheckUI.SetActive(true);	
		ServerCheck();
	}

	void ServerCheck()
	{
		LogoSceneManager.s_Instance.SettingStateText(Translation.GetStr(388));
		NetworkMgr.Instance.StartCoroutine(NetworkMgr.Instance.coServerDataLoading());
	}
}

using UnityEngine;

/// <summary>
/// The cover shown while a scene loads. ShowSplash(true) also shows the loading mark.
/// </summary>
public class SplashScreenMgr : MonoBehaviour
{
	public GameObject mg_Loading;

	public void ShowSplash(bool bLoading)
	{
		gameObject.SetActive(true);
		mg_Loading.SetActive(bLoading);
	}

	public void HideSplash()
	{
		gameObject.SetActive(false);
	}
}

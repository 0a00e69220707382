using UnityEngine;

/// <summary>
/// The stage viewer screen: its numbered buttons report their stage, which no caller reads, and its
/// back button returns to the main scene.
/// </summary>
public class StageViewerMgr : MonoBehaviour
{
	public static StageViewerMgr Instance = null;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	public void clickStageBtn(int stage)
	{
	}

	public void ClickBack()
	{
		SceneManager.s_Instance.ChangeScene(SceneDefine.MAINSCENE);
	}
}

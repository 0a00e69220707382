using UnityEngine;

/// <summary>
/// The stage viewer screen: its numbered buttons pick a stage, and its back button returns to the
/// main scene.
/// </summary>
public class StageViewerMgr : MonoBehaviour
{
	public static StageViewerMgr Instance = null;

	[HideInInspector] public int mi_SelectStage;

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
		mi_SelectStage = stage;
	}

	public void ClickBack()
	{
		SceneManager.s_Instance.ChangeScene(SceneDefine.MAINSCENE);
	}
}

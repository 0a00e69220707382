/*
 * Pause button for battle. Awake hides it in adventure tutorials 1 and 6 and, outside the editor,
 * in arena stages. OnClick stops time with timeScale 0 and opens the pause panel, and HideClick
 * closes it and restores speed.
 */
using UnityEngine;

public class PauseBtn : MonoBehaviour {

	public PauseBtn() {
	}

	void Awake()
	{
		if(EpicTales.s_Instance != null)
		{
			if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
			{
				if(EpicTales.IsTutorial(1) || EpicTales.IsTutorial(6))
				{
					gameObject.SetActive(false);
				}
			}
			else if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
			{
				if(!Application.isEditor)
				{
					gameObject.SetActive(false);
				}
			}
		}
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnClick()
	{
		if(EpicTales.s_Instance != null)
		{
			if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
			{
				if(EpicTales.IsTutorial(1) || EpicTales.IsTutorial(6))
				{
					return;
				}
			}
			else if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
			{
				if(!Application.isEditor)
				{
					return;
				}
			}
			else if(EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
			{
				return;
			}
		}


		// Pausing is refused once the battle is finished, or while the simple final, max final or
		// touch gauge object is active.
		if(BattleMgr.s_Instance.IsFinish())
			return;

		if(BattleMgr.s_Instance.simpleFinalMgr.gameObject.activeSelf == true)
			return;
		
		if(MaxFinalSkillMgr.s_Instance != null && MaxFinalSkillMgr.s_Instance.gameObject.activeSelf == true)
			return;
		
		if(TouchGageMgr.s_Instance != null && TouchGageMgr.s_Instance.gameObject.activeSelf == true)
			return;
				
		Time.timeScale = 0.0f;
		BattleMgr.s_Instance.pausePanel.SetActive (true);
	}
	
	public void HideClick()
	{
		// beforeSpeedBattle runs in both cases; when bLockBtn is set, the resulting timeScale is
		// then multiplied by 1.5, so 1.0 becomes 1.5.
		if( BattleMgr.s_Instance.bLockBtn ) {
			BattleMgr.s_Instance.beforeSpeedBattle();
			Time.timeScale *= 1.5f;
		} else {
			BattleMgr.s_Instance.beforeSpeedBattle();
		}

		
		BattleMgr.s_Instance.pausePanel.SetActive (false);
	}
}

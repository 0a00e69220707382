/*
 * Resumes battle through beforeSpeedBattle, multiplies Time.timeScale by 1.5 when bLockBtn is set,
 * then hides the pause panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueBtn : MonoBehaviour {

	void Start () {
		
	}
	
	
	void Update () {
		
	}


	public void OnClick()
	{
		if( BattleMgr.s_Instance.bLockBtn )
		{
			BattleMgr.s_Instance.beforeSpeedBattle();
			Time.timeScale *= 1.5f;
		}
		else
		BattleMgr.s_Instance.beforeSpeedBattle();

		BattleMgr.s_Instance.pausePanel.SetActive(false);
	}

}

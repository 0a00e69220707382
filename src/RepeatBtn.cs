/*
 * Repeat button in the pause panel. Awake decides by stage type whether it shows, and for
 * adventure and dungeon stages it creates the shared RepeatSetPopup that OnClick later opens.
 */
using UnityEngine;

public class RepeatBtn : MonoBehaviour {
	public RepeatBtn() 
	{
	}

	// Use this for initialization
	void Awake() {
		if(EpicTales.s_Instance != null)
		{
			switch( EpicTales.s_Instance.stageInfo.stageType ) {
			case eStageType.Adventure :
				// Adventure stages hide the button during tutorials 1 and 6 and when iBattleType
				// is 2 or more. Otherwise the popup prefab is loaded, parented under the pause
				// panel at zero position and unit scale, registered in BattleMgr.repeatPopup and
				// hidden.
				if( EpicTales.IsTutorial(1) || EpicTales.IsTutorial(6) || EpicTales.s_Instance.stageInfo.iBattleType >= 2 ) {
					gameObject.SetActive(false);
				}
				else {
                    GameObject repeatPopup = BundleResources.Load("Prefabs/UI/Popup/RepeatPopup") as GameObject;
                    GameObject go = ( GameObject )Instantiate( repeatPopup, Vector3.zero, Quaternion.identity );
                    go.transform.SetParent(BattleMgr.s_Instance.pausePanel.transform);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    BattleMgr.s_Instance.repeatPopup = go.GetComponent<RepeatSetPopup>();
                    BattleMgr.s_Instance.repeatPopup.gameObject.SetActive(false);
                    gameObject.SetActive(true);


				}
				break;
			// Dungeons always get the button and the same popup setup.
			case eStageType.Dungeon :
                GameObject reRepeatPopup = BundleResources.Load("Prefabs/UI/Popup/RepeatPopup") as GameObject;
                GameObject reGo = (GameObject)Instantiate(reRepeatPopup, Vector3.zero, Quaternion.identity);
                reGo.transform.SetParent(BattleMgr.s_Instance.pausePanel.transform);
                reGo.transform.localPosition = Vector3.zero;
                reGo.transform.localScale = Vector3.one;
                BattleMgr.s_Instance.repeatPopup = reGo.GetComponent<RepeatSetPopup>();
                BattleMgr.s_Instance.repeatPopup.gameObject.SetActive(false);
                gameObject.SetActive(true);


				break;
			default :
				gameObject.SetActive(false);
				break;

			}
		}
	}

	/// <summary>
	/// Opens the popup with bFlag false, the mode with a transparent backdrop; it relies on the
	/// popup that Awake registered.
	/// </summary>
	public void OnClick()
	{
		BattleMgr.s_Instance.repeatPopup.SettingPopup(false);
	}
}

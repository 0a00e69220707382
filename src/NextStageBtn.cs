using UnityEngine;

public class NextStageBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick()
	{
		// Next-stage button only hands off to the battle manager's game end.
		BattleMgr.s_Instance.StartGameEnd();
	}
}

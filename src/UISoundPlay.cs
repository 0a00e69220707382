using UnityEngine;

public class UISoundPlay : MonoBehaviour {

	public int iSoundIdx;

	// Use this for initialization
	void Start () {

		// Plays once when the object first starts, not each time it is enabled again.
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound( iSoundIdx, -1, false );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

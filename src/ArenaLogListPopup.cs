/*
 * Popup holding the player's arena log list. Show opens it only while connected and requests log
 * type 1, and GetMyArenaLog fills the scroller from the reply. The sprites are read by each
 * ArenaLogCell through UIManager.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using Locus.NetMessage;




/* 
--------------------------------------
Script Explain : 로그팝업
Date : 2014. 9. 11
--------------------------------------
*/
public class ArenaLogListPopup : UIPopup {
	public ReuseableScroller scroller;
	public Sprite atkWin;
	public Sprite atkLose;
	public Sprite defWin;
	public Sprite defLose;
	public Sprite upIndicator;
	public Sprite downIndicator;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public override void Show() {
		// Without a connection base.Show is not called, so the popup stays closed.
		if(NetworkMgr.IsConnected()){
			base.Show();
			StartCoroutine(ArenaMgr.s_Instance.getArenaLogOPR((byte)1, GetMyArenaLog));
		}
	}
	public void HidePopup(){
		UIManager.s_Instance.HidePopup(POPUPNAME_E.ArenaLogListPopup);
	}

	public void GetMyArenaLog(sbyte retCode, List<ArenaSystem.ArenaLog> arenaLog) {
		// Cleared before the error check, so old rows go away even when the request fails. Entries
		// with LogType 0 are skipped, and the view returns to the top in every case.
		scroller.Clear();
		if(EpicTales.s_Instance.ArenaErrorCheck(retCode)) {
			for(int i=0;i<arenaLog.Count;i++){
				if(arenaLog[i].LogType !=0) {
					scroller.Add(arenaLog[i]);
				}
			}
		}
		scroller.FocusIndex(0);
	}
}

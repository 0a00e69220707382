using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// A short message over the screen. UIManager shows it as an overlay (no history entry, no dim
/// background and no HidePopup case), so it closes itself: Setting restarts the timer, and a
/// newer message replaces the one still shown.
/// </summary>
public class NoticePopup : UIPopup
{
	public Text mt_Msg;
	public float mf_ShowTime = 2.0f;

	public void Setting(string msg)
	{
		mt_Msg.text = msg;

		StopAllCoroutines();
		StartCoroutine(CoHide());
	}

	IEnumerator CoHide()
	{
		yield return new WaitForSeconds(mf_ShowTime);
		Hide(false);
	}
}

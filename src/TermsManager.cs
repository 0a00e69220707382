/*
 * Tracks two agreement toggles and swaps each button's sprite between slot 0 (off) and slot 1
 * (on); when both are on, it saves TermsState as 1 and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TermsManager : MonoBehaviour 
{
	public Image[] mi_Btn;
	public Sprite[] mi_BtnSprite;
	bool[] mb_Okey = new bool[2];

	string ms_TermsState = "TermsState";

	public void ClickOk(int index)
	{
		mb_Okey[index] = !mb_Okey[index];

		if(mb_Okey[index])
		{
			mi_Btn[index].sprite = mi_BtnSprite[1];
		}
		else
		{
			mi_Btn[index].sprite = mi_BtnSprite[0];
		}

		if(mb_Okey[0] && mb_Okey[1])
		{
			PlayerPrefs.SetInt(ms_TermsState, 1);
			gameObject.SetActive(false);
		}
	}
}

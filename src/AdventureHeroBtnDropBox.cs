/*
 * Gives each drop box button its array index once in Awake, then refreshes all of them on
 * SettingDropBox.
 */
using UnityEngine;

public class AdventureHeroBtnDropBox : MonoBehaviour {

	public AdventureDropBoxBtn[] dropBoxList;

	void Awake ()
	{
		for (int i = 0; i < dropBoxList.Length; i++)
		{
			dropBoxList[i].myIdx = i;
		}
	}

	public void SettingDropBox ()
	{
		for (int i = 0; i < dropBoxList.Length; i++)
		{
			dropBoxList[i].SettingBoxBtn ();
		}
	}
}

/*
 * Submits the trimmed input text as a new user name, or shows an error when it is blank.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateUserPopup : MonoBehaviour {
	public Text mt_InputText;
	
	public void Click() {
		if(mt_InputText.text.Trim() == string.Empty) {
            ServerSelectManager.sInstance.ShowErrorMsg(Translation.GetStr(6073));
            return;
		}
		ServerSelectManager.sInstance.CreateUser(mt_InputText.text.Trim());
	}
	
	/// <summary>
	/// Clears any shown error when editing ends.
	/// </summary>
	public void OnEndEdit() {
		ServerSelectManager.sInstance.ShowErrorMsg(string.Empty);
	}
}

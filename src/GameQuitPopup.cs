using UnityEngine;

public class GameQuitPopup : UnityEngine.MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnQuit()
	{
		// Application.Quit has no effect in the editor.
		Application.Quit();
	}

	public void OnCancel()
	{
		gameObject.SetActive(false);
	}

}

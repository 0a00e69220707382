/*
 * Passes dialogueIdx to the tutorial manager when the object appears: in OnEnable outside
 * DialogueScene, or in Start inside it. OnDisable clears isTutorial after a null check on
 * s_Instance.
 */
using UnityEngine;

public class DialogueMgr : MonoBehaviour {

    public int dialogueIdx = 1;

	void OnEnable()
	{
		if(!SceneDefine.IsScene("DialogueScene"))
		EpicTales.s_Instance.tutorialMgr.SetDialogueData(dialogueIdx, false);
	}
	
	void OnDisable()
	{
		if(EpicTales.s_Instance != null)
			EpicTales.s_Instance.isTutorial = false;
    }

    //DialogueScene에서 없을 때 추가
    void Start()
    {
        if (SceneDefine.IsScene("DialogueScene"))
        {
            EpicTales.s_Instance.tutorialMgr.SetDialogueData(dialogueIdx, false);
        }
    }
    
    // Update is called once per frame
    void Update ()
    {
		
	}
}

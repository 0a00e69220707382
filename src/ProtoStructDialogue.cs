/*
 * Serializable dialogue rows: each DialogueData holds one line's type, hero, in/out and from
 * types, target, flip, angle, text IDs and emotion, and DialogueElement groups them in an ordered
 * list.
 */
using UnityEngine;
[System.Serializable]
public class DialogueData
{
    public int dialogueID;
    public eDialogueType dialogueType;
    public int heroID;
    public eInOutType dialogueInOut;
    public eFromType dialogueFrom;
    public int dialogueTo;
    public bool bFlip;
    public float fAngle;
    public int dialogueDescID;
    public string dialogueDesc = "None";
    public int emotion = 1;
}

/// <summary>
/// List order is insertion order; nothing here sorts by dialogueID.
/// </summary>
[System.Serializable]
public class DialogueElement
{
    public System.Collections.Generic.List<DialogueData> dialogueDataList = new System.Collections.Generic.List<DialogueData>();
}

/*
 * Unity component holding one integer-keyed dialogue table, created empty.
 */
using UnityEngine;

public class ProtoDialogueMgr : MonoBehaviour
{
    public IntDialogueElementDic dialogueElementDic = new IntDialogueElementDic();
}

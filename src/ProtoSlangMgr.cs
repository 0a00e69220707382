/*
 * Unity component whose only state is two public, Inspector-serialized string lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProtoSlangMgr : MonoBehaviour 
{
    public List<string> SlangList;
    public List<string> nameList;
}

/*
 * Unity component holding a single IntLordMemoryElementDic, created empty.
 */
using UnityEngine;

public class ProtoLordMemoryMgr : MonoBehaviour
{
    public IntLordMemoryElementDic lordMemoryElementDic = new IntLordMemoryElementDic();
}

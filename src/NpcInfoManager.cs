/*
 * Exposes an array of NPC model objects through a static instance set on Awake.
 */
using UnityEngine;

public class NpcInfoManager : MonoBehaviour {
    public static NpcInfoManager sInstance;
    public GameObject[] npcModelList;

    void Awake()
    {
        sInstance = this;
    }
}

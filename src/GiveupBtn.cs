/*
 * Passes a UI button click to BattleMgr's stage give-up call.
 */
using UnityEngine;

public class GiveupBtn : MonoBehaviour {

    public void OnClick()
    {
        BattleMgr.s_Instance.GiveUpStage();
    }
}

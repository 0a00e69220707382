using UnityEngine;

/// <summary>
/// The test scene's panel for the board system (NetworkMgr adds it in TestBoardSystemScene).
/// </summary>
public class BoardGUI : MonoBehaviour {
}

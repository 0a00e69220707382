using UnityEngine;

/// <summary>
/// The test scene's panel for the arena system (NetworkMgr adds it in TestArenaSystemScene).
/// </summary>
public class ArenaGUI : MonoBehaviour {
}

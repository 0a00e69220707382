using UnityEngine;

/// <summary>
/// The test scene's panel for the mail system (NetworkMgr adds it in TestPostSystemScene).
/// </summary>
public class PostGUI : MonoBehaviour {
}

using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Holds no state. Its only member is a parameterless constructor.
/// </summary>
public class GeneralSharingiOSBridge {

    public GeneralSharingiOSBridge()
    {}
}

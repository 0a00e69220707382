/*
 * Empty class with a parameterless constructor and no state.
 */
using UnityEngine;

public class GeneralSharingiOSBridge {

    public GeneralSharingiOSBridge()
    {}
}

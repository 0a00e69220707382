/*
 * Declares an empty UIMenu subclass that adds nothing to its base.
 */
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;

public class MarchingMapMenu : UIMenu
{

}

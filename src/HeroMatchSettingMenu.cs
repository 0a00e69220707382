/*
 * Empty menu type that adds nothing to UIMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HeroMatchSettingMenu : UIMenu{

}

/*
 * Declares a component with one private MainMenuBtnManager field and no methods.
 */
using UnityEngine;

public class SlidingMenuCanvas : MonoBehaviour
{
    private MainMenuBtnManager m_MainMenuBtnManager;
}

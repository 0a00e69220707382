/*
 * Holds an inspector-assigned ScrollManager reference and has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;



public class MainMenuManager : MonoBehaviour {

	public ScrollManager m_ScrollManager;

}

/*
 * Holds an inventory menu kind; its click handler does nothing.
 */
using UnityEngine;
public class InventoryBtn : MonoBehaviour {
	public InventoryMenu_E m_Kind;
	public void Click()
	{
	}
}

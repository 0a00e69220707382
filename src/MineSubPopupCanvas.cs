/*
 * Holds the mine popup's shared overlay pieces and builds the summary popup on demand.
 */
using UnityEngine;
using UnityEngine.UI;

public class MineSubPopupCanvas : MonoBehaviour
{
	[HideInInspector]
	public MineAllOpenPopup m_MineAllOpenPopup = null;

	public GameObject mg_AllOpenBg;
	public GameObject mg_Time;
	public GameObject mg_ResetBtn;

	public Text mt_Time;

	public MineAllOpenPopup MineAllOpenPopup
	{
		get
		{
			// Loads and instantiates the summary prefab under this canvas on first access, then
			// reuses the stored component.
			if (m_MineAllOpenPopup == null)
			{
				GameObject source = BundleResources.Load("Prefabs/UI/Popup/MineAllOpenPopup") as GameObject;
				GameObject copy = (GameObject)Instantiate(source, Vector3.zero, Quaternion.identity);
				copy.transform.SetParent(transform);
				copy.transform.localScale = Vector3.one;
				m_MineAllOpenPopup = copy.GetComponent<MineAllOpenPopup>();
			}
			return m_MineAllOpenPopup;
		}
	}

	/// <summary>
	/// Forwards the reset button to MinePopup.ClickResetMine.
	/// </summary>
	public void ClickResetMine()
	{
		UIManager.s_Instance.m_MinePopup.ClickResetMine();
	}
}

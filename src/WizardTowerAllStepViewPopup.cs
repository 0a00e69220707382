/*
 * A popup whose only action is hiding its own GameObject when closed.
 */
using UnityEngine;
using UnityEngine.UI;
using Locus.NetMessage;

public class WizardTowerAllStepViewPopup : MonoBehaviour
{

	public WizardTowerAllStepViewPopup()
	{
	}

	public void HidePopup()
	{
		base.gameObject.SetActive(false);
	}
}

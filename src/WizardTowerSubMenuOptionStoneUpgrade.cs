using UnityEngine;

/// <summary>
/// Tab with no behaviour of its own yet.
/// </summary>
public class WizardTowerSubMenuOptionStoneUpgrade : MonoBehaviour
{
    // Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}

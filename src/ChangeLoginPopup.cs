using UnityEngine;

/// <summary>
/// The account change box OptionPopup opens for a guest account; OptionPopup shows and hides it.
/// </summary>
public class ChangeLoginPopup : MonoBehaviour
{
}

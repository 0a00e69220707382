using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coupon entry box OptionPopup opens; each opening starts with an empty field.
/// </summary>
public class CouponPopup : MonoBehaviour
{
	public InputField mi_CouponInput;

	public void SettingPopup()
	{
		mi_CouponInput.text = string.Empty;
	}
}

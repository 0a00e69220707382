/*
 * Shows one slot either as empty, with only the placeholder image on, or as filled, with the icon,
 * battle type and frame images on.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainCharCell : MonoBehaviour
{
	public Image		charIcon;
	public Image		battleType;
	public Image		frame;
	public Image		noSelectImage;

	public void EmptySlot()
	{
		noSelectImage.enabled 	= true;
		charIcon.enabled 		= false;
		battleType.enabled 		= false;
		frame.enabled 			= false;
	}

	public void OpenSlot()
	{
		noSelectImage.enabled 	= false;
		charIcon.enabled 		= true;
		battleType.enabled 		= true;
		frame.enabled 			= true;
	}
}

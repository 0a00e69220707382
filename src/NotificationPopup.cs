using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the notice the chat server last sent (EpicTales.notificationList).
/// </summary>
public class NotificationPopup : UIPopup
{
	public Text mt_Notification;

	public void SettingPopup()
	{
		mt_Notification.text = string.Join("\n", EpicTales.s_Instance.notificationList.ToArray());
	}
}

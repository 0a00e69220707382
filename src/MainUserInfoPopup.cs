/*
 * Two button handlers, each opening a popup (change portrait or user info) and then calling its
 * SettingPopup.
 */
using UnityEngine;

public class MainUserInfoPopup : MonoBehaviour {
    public void ClickChangePortrait()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.ChangePortraitPopup);
        UIManager.s_Instance.m_ChangePortraitPopup.SettingPopup();
    }

    public void ClickChangeRepresentCharBtn()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.UserInfoPopup);
        UIManager.s_Instance.m_UserInfoPopup.SettingPopup();
    }
}

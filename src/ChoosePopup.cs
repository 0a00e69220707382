/*
 * A yes/no dialog: SettingPopup fills the texts, shows or hides the cancel button and stores a
 * callback, which receives true from ClickOK and false from HidePopup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ChoosePopup : UIPopup
{
    public LocalizedText titleText;
    public LocalizedText msgText;
    public LocalizedText okText;
    public GameObject cancelBtnObj;

    Action<bool> currentAction;

    public void SettingPopup(bool bShowCancelBtn, string title, string msg, string okMsg, Action<bool> delegateAction)
    {
        cancelBtnObj.SetActive(bShowCancelBtn);

        titleText.text = title;
        msgText.text = msg;
        okText.text = okMsg;
        currentAction = delegateAction;
    }

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.ChoosePopup);

        if (currentAction != null)
            currentAction(false);
    }
    /// <summary>
    /// Only invokes the callback; it does not hide the popup itself.
    /// </summary>
    public void ClickOK()
    {
        if (currentAction != null)
            currentAction(true);
    }
}

/*
 * A yes/no prompt that stores a callback and its argument in SettingPopup and calls them only when
 * OK is pressed; Cancel just hides it.
 */
using UnityEngine;

public class NowTrainingComletePopup : MonoBehaviour {

    public LocalizedText msg;
    private System.Action<int> okAction;
    private int doneArg;

    public void SettingPopup(int arg ,System.Action<int> _okAction , int translationId)
    {
        okAction = _okAction; 
        doneArg = arg;
        msg.text = Translation. GetStr(translationId);
        gameObject.SetActive(true);
    }

    public void ClickCancel()
    {
        gameObject.SetActive(false);
    }

    public void ClickOk()
    {
        okAction(doneArg);
        gameObject.SetActive(false);
    }
}

/*
 * Lets the player rename themselves for a fixed gem price. ClickChangeBtn first checks the local
 * gem balance, then trims the input and runs IsValidName, and only when that passes and the
 * network is connected does it start CoChangeUserName. The coroutine sends the name to the server.
 * On success it stores the new name and the gem balance the server returns, then closes back to
 * the user info popup; on failure it maps server return codes to notices.
 */
using UnityEngine;
using System.Collections;

public class ChangeUserNamePopup : UIPopup
{
    public UnityEngine.UI.InputField nameInputField;
    public UnityEngine.UI.Text priceText;

    /// <summary>
    /// Prefills the field with the current name, so submitting it untouched fails IsValidName as
    /// unchanged.
    /// </summary>
    public void SettingPopup()
    {
        nameInputField.text = EpicTales.s_Instance.m_playerName;
        priceText.text = Const.c_iChangeNamePrice.ToString();
    }

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.ChangeUserNamePopup);
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.UserInfoPopup, false);
        UIManager.s_Instance.m_UserInfoPopup.SettingPopup();
    }

    /// <summary>
    /// Checks run in a fixed order and stop at the first failure, each showing its own notice. The
    /// unchanged-name check comes first, so the current name is reported as unchanged and is not
    /// tested further. Either slang filter counts as a failure when match returns a positive value.
    /// </summary>
    ErrorCode IsValidName(string name)
    {
        if (name == EpicTales.s_Instance.m_playerName)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6083));
            return ErrorCode.NoChanged;
        }

        if (name == string.Empty)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6073));
            return ErrorCode.IdisEmpty;
        }

        if (NameChecker.IsInvalidLength(name))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6074));
            return ErrorCode.PlayerNameLength;
        }

        if (NameChecker.HasSpecialChar(name, (int)Translation.s_Instance.m_LocalizationType))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6075));
            return ErrorCode.PlayerNameInvalid;
        }

        if (EpicTales.s_Instance.slang.match(name) > 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6075));
            return ErrorCode.PlayerNameSlang;
        }

        if (EpicTales.s_Instance.slangName.match(name) > 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6075));
            return ErrorCode.PlayerNameSlang;
        }

        return ErrorCode.Ok;
    }

    public void ClickChangeBtn()
    {
        // The price check happens before validation, so a player short of gems sees the gem popup
        // even for an invalid name.
        if (EpicTales.s_Instance.m_iGem < Const.c_iChangeNamePrice)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
        }
        else
        {
            // Trimming turns input of only spaces into an empty string, which the empty check then
            // rejects.
            string name = nameInputField.text.Trim();
            ErrorCode errorCode = IsValidName(name);
            if (errorCode == ErrorCode.Ok)
            {
                // When not connected, nothing is sent and this method shows no message itself.
                if (NetworkMgr.IsConnected())
                {
                    StartCoroutine(CoChangeUserName(name));
                }
            }
            return;
        }
    }
    IEnumerator CoChangeUserName(string name)
    {
        var res = NetworkMgr.GameServer.SendOPREncrypted<string, int>("sendChangePlayerNameOPR", name);
        yield return res.WaitUntilDoneWithLoadingBar();
        if (res.IsSucceeded)
        {
            EpicTales.s_Instance.m_playerName = name;
            // The gem balance is taken from the server's second result rather than by subtracting
            // the price locally.
            EpicTales.s_Instance.m_iGem = res.Result2;
            MainUserInfo.sInstance.RefreshUserName();
            HidePopup();
            DBG.Log("sendChangePlayerNameOPR Success");
        }
        else
        {
            // Return code 9 opens the same popup as the local gem check, 89 shows the same text as
            // the unchanged-name check, and 23 shows a separate notice. Any other code goes to the
            // shared error handler.
            if (res.ReturnCode == 9)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
            }
            else if (res.ReturnCode == 89)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6083));
            }
            else if (res.ReturnCode == 23)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6072));
            }
            else
            {
                NetworkMgr.Instance.ProcessError(res);
                DBG.Log(res.ReturnCode);
            }
        }
    }
}

/*
 * Runs the login screen. When enabled, it may show the terms panel, hides every login button and
 * starts an automatic sign-in through LanberexService. If that sign-in fails, it shows the buttons
 * that fit the build and platform, and each button handler signs in with its own auth type. Every
 * successful path ends in coLogin, which asks for the server list, waits for it, opens the first
 * banner popup and hands off to LogoSceneManager. The shared loading spinner and info text are
 * switched on while sign-in or the server request is pending and off when buttons are shown or the
 * next step begins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LoginManager : MonoBehaviour
{
    public GameObject mg_FaceBookLoginBtn;  // 페이스북로그인 버튼
    public GameObject mg_GoogleLoginBtn;    // 구글로그인 버튼
    public GameObject mg_GuestLoginBtn;     // 게스트로그인 버튼
    public GameObject mg_KakaoLoginBtn;

    public LocalizedText mt_LoginInfoText;
    public GameObject mg_TermsManager;

    /// <summary>
    /// PlayerPrefs key for the terms state. A missing key reads as 0, so the terms panel opens on
    /// every enable until something stores a nonzero value.
    /// </summary>
    string ms_TermsState = "TermsState";

    void OnEnable()
    {
        // Opening the terms panel does not stop the flow; the auto-login coroutine below starts in
        // the same call.
        if(PlayerPrefs.GetInt(ms_TermsState,0) == 0)
        {
            mg_TermsManager.SetActive(true);
        }

        DBG.Log("LoginManager Enabled!!");
       // Buttons are hidden first so none can be pressed while auto sign-in is pending; only
       // ShowLoginButtonUI brings them back.
       HideLoginButtonUI();
        mt_LoginInfoText.gameObject.SetActive(false);
        StartCoroutine(CheckAutoLogin());
    }

    IEnumerator CheckAutoLogin()
    {
        DBG.Log("Start CheckAutoLogin!!");
        // Auto sign-in is tried only when no auth type is set yet; an existing session goes
        // straight to coLogin.
        if (LanberexService.CurrentAuthType == LanberexService.AuthType.None)
        {
            // The coroutine waits on the AutoSignIn enumerator. Its callback gets the resulting
            // type, where None means the attempt failed.
            yield return LanberexService.AutoSignIn((LanberexService.AuthType type) =>
            {
                if (type == LanberexService.AuthType.None)
                {
                    DBG.Log("Auto Login FAIL");
                    ShowLoginButtonUI();
                }
                else
                {
                    DBG.Log("Auto Login Success! ReqAuthType:" + type + " currentType:" 
                        + LanberexService.CurrentAuthType + " id:" 
                        + LanberexService.CurrentPlayerUniqueId + " name:" 
                        + LanberexService.CurrentPlayerName);

                    StartCoroutine(coLogin());
                }
            });
        }
        else
        {
            DBG.Log("No Need login!! (Already logged in) currentAuthType:" 
                + LanberexService.CurrentAuthType + " id:" 
                + LanberexService.CurrentPlayerUniqueId + " name:" 
                + LanberexService.CurrentPlayerName);
            StartCoroutine(coLogin());
        }
    }

    void ShowLoginButtonUI()
    {
        LogoSceneManager.s_Instance.mg_CheckUI.SetActive(false);

        // Kakao builds show only the Kakao button. Other builds show Guest, and add Facebook and
        // Google outside the editor.
        if (NetworkMgr.isKakao())
        {
            mg_GuestLoginBtn.SetActive(false);
            mg_KakaoLoginBtn.SetActive(true);
            mg_FaceBookLoginBtn.SetActive(false);
            mg_GoogleLoginBtn.SetActive(false);
        }
        else
        {
            mg_KakaoLoginBtn.SetActive(false);
            mg_GuestLoginBtn.SetActive(true);

            // In the editor the Facebook and Google buttons stay hidden, which matches the editor
            // shortcut in their handlers.
            if (!Application.isEditor)
            {
                mg_FaceBookLoginBtn.SetActive(true);
                mg_GoogleLoginBtn.SetActive(true);
            }
            else
            {
                mg_FaceBookLoginBtn.SetActive(false);
                mg_GoogleLoginBtn.SetActive(false);
            }
        }

        mt_LoginInfoText.gameObject.SetActive(true);
        mt_LoginInfoText.text = Translation.GetStr(448);
        // Turning off the spinner here marks the end of a failed or pending attempt, so the user
        // can pick a button.
        EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(false);
    }


    void HideLoginButtonUI()
    {
        mg_FaceBookLoginBtn.SetActive(false);
        mg_GoogleLoginBtn.SetActive(false);
        mg_GuestLoginBtn.SetActive(false);
        mg_KakaoLoginBtn.SetActive(false);
    }

    public void GuestLogin()
    {
        // If the session is already of this type, SignIn is skipped. Unlike the other handlers,
        // guest sign-in has no editor shortcut.
        if (LanberexService.CurrentAuthType == LanberexService.AuthType.Guest)
        {
            StartCoroutine(coLogin());
        }
        else
        {
            EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(true);
            HideLoginButtonUI();
            mt_LoginInfoText.text = Translation.GetStr(449);

            LanberexService.SignIn(LanberexService.AuthType.Guest, (bool success) =>
            {
                DBG.Log("guest = GoogleSignInResult " + success);
                if (success)
                {
                    StartCoroutine(coLogin());
                }
                else
                {
                    ShowLoginButtonUI();
                }
            });
        }
    }

    public void GoogleLogin()
    {
        if (LanberexService.CurrentAuthType == LanberexService.AuthType.Google)
        {
            StartCoroutine(coLogin());
        }
        else
        {
            EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(true);
            HideLoginButtonUI();
            mt_LoginInfoText.text = Translation.GetStr(450);
            // In the editor the platform sign-in is skipped and coLogin runs without changing
            // CurrentAuthType.
            if (Application.isEditor)
            {
                StartCoroutine(coLogin());
            }
            else
            {
                LanberexService.SignIn(LanberexService.AuthType.Google, (bool success) =>
                {
                    DBG.Log("google = GoogleSignInResult " + success);
                    if (success)
                    {
                        StartCoroutine(coLogin());
                    }
                    else
                    {
                        ShowLoginButtonUI();
                    }
                });
            }
        }
    }

    public void KakaoLogin()
    {
        if (LanberexService.CurrentAuthType == LanberexService.AuthType.Kakao)
        {
            StartCoroutine(coLogin());
        }
        else
        {
            EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(true);
            HideLoginButtonUI();
            mt_LoginInfoText.text = Translation.GetStr(450);
            if (Application.isEditor)
            {
                StartCoroutine(coLogin());
            }
            else
            {
                // On failure the callback restores the buttons, and on success it continues to
                // coLogin, as in the other handlers.
                LanberexService.SignIn(LanberexService.AuthType.Kakao, (bool success) =>
                {
                    DBG.Log("kakao = KakaoSignInResult " + success);
                    if (success)
                    {
                        StartCoroutine(coLogin());
                    }
                    else
                    {
                        ShowLoginButtonUI();
                    }
                });
            }
        }
    }

    public void FaceBookLogin()
    {
        if (LanberexService.CurrentAuthType == LanberexService.AuthType.Facebook)
        {
            StartCoroutine(coLogin());
        }
        else
        {
            EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(true);
            HideLoginButtonUI();
            mt_LoginInfoText.text = Translation.GetStr(451);
            if (Application.isEditor)
            {
                StartCoroutine(coLogin());
            }
            else
            {
                LanberexService.SignIn(LanberexService.AuthType.Facebook, (bool success) =>
                {
                    DBG.Log("facebook = FaceBookSignInResult " + success);
                    if (success)
                    {
                        StartCoroutine(coLogin());
                    }
                    else
                    {
                        ShowLoginButtonUI();
                    }
                });
            }
        }
    }

    IEnumerator coLogin()
    {
        LogoSceneManager.s_Instance.mg_CheckUI.SetActive(false);
        EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(true);

        // The server list request is only made when the root singleton exists.
        if (RootSingleTone.s_Instance != null)
        {
            RootSingleTone.s_Instance.GetServerList();
        }

        // Polls once per frame with no timeout. If the singleton is null, the loop ends at once.
        while (RootSingleTone.s_Instance != null && RootSingleTone.s_Instance.mb_GetServerListSuccess == false)
        {
            yield return null;
        }
        // Checked again because the singleton may be gone after the wait; in that case the
        // coroutine ends without calling NextStep.
        if (RootSingleTone.s_Instance != null)
        {
            EpicTales.s_Instance.OpenFirstBannerPopup();
            NextStep();
        }
    }

    /// <summary>
    /// Clears the spinner and the Facebook and Google buttons, then passes control to
    /// LogoSceneManager.NextProcess.
    /// </summary>
    void NextStep()
    {
        EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(false);
        mg_FaceBookLoginBtn.SetActive(false);
        mg_GoogleLoginBtn.SetActive(false);
        LogoSceneManager.s_Instance.NextProcess();
    }
}

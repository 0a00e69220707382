/*
 * Extension methods that hand a ResponseBase wait to the shared StaticCoroutine runner and return
 * a Coroutine the caller can yield on. The loading indicator, when asked for, is shown around each
 * 20-second wait. Failure codes become warning popups, retry waits or a permanent hold.
 */
using UnityEngine;
using System.Collections;
using Locus.NetMessage;

public static class ResponseExtention
{
    public static Coroutine WaitUntilDoneWithLoadingBar(this ResponseBase baseObj)
    {
        return StaticCoroutine.StartStaticCoroutine(_WaitUntilDoneWithLoadingBar(baseObj, true));
    }

    public static Coroutine WaitUntilDoneNoLoadingBar(this ResponseBase baseObj)
    {
        return StaticCoroutine.StartStaticCoroutine(_WaitUntilDoneWithLoadingBar(baseObj, false));
    }
    /// <summary>
    /// Loops so the same response is awaited again after a retry popup clears bConnectTry. A
    /// non-negative code, the iPhone network-change path or any other negative code the server
    /// answered returns to the caller; a request still Disconnected is awaited again until it is
    /// sent once the link is back.
    /// </summary>
    public static IEnumerator _WaitUntilDoneWithLoadingBar(ResponseBase baseObj, bool bWithLoadingBar)
    {
        while (true)
        {
            if (EpicTales.s_Instance != null && bWithLoadingBar)
            {
                EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(true);
            }

            yield return baseObj.WaitUntilDone(20f);

            // The indicator is hidden before any popup is shown, so it never stays visible while a
            // popup waits.
            if (EpicTales.s_Instance != null && bWithLoadingBar)
            {
                EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(false);
            }
            if (baseObj.ReturnCode >= 0)
            {
                yield break;
            }
            else if (baseObj.ReturnCode == -4)
            {   // 서버에서 체크하도록 한다.
                // Yields every frame forever, so a caller yielding on this coroutine never
                // resumes.
                while (true)
                {
                    yield return null;
                }
            }
            else if (baseObj.ReturnCode == -3)
            {   // 타임아웃
                if (Application.platform == RuntimePlatform.IPhonePlayer && NetworkMgr.Instance.CheckIPEnvChange())
                {
                    EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                    EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.Disconnected, string.Empty);
                    yield break;
                }
                
                DBG.Log("[_WaitUntilDoneWithLoadingBar] Timeout Returned. hashcode:" + baseObj.GetHashCode());
                EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.ConnectTry, string.Empty);
                // The flag is set before polling starts, so the loop below holds until bConnectTry
                // turns false or the root instance is gone. Then the outer loop shows the
                // indicator again and waits on the same response.
                RootSingleTone.s_Instance.bConnectTry = true;
                while (RootSingleTone.s_Instance != null && RootSingleTone.s_Instance.bConnectTry)
                {
                    yield return null;
                }
            }
            else if (baseObj.ReturnCode == -1)
            {   // 서버 오류
                DBG.Log("[_WaitUntilDoneWithLoadingBar] ServerError Returned. hashcode:" + baseObj.GetHashCode());
                EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
                // The fixed code text goes to the popup, and the loop below then holds forever,
                // like the -4 case.
                EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.Disconnected, "(CODE : 799)");
                while (true)
                {
                    yield return null;
                }
            }
            else if (baseObj.IsDone)
            {
                yield break;
            }
        }
    }  


}

/*
 * Shows a modal warning for connection, patch, version and account-state problems, and turns the
 * player's answer into a restart, quit, retry or reconnect. Setting stores the state in
 * m_ConnectWarningState, then picks the message, which of the three buttons in mg_Btns are
 * visible, and their labels and horizontal positions. ConnectFail, ReTry and InputEscape read that
 * same stored state later to decide what a press does, so Setting has to run before any of them
 * for the current showing. InputEscape routes an escape input to one of those handlers using the
 * state first and the visible buttons second.
 */
using UnityEngine;
using UnityEngine.UI;
using Locus.NetMessage;

public class ConnectWarningPopup : MonoBehaviour
{
    /// <summary>
    /// Written only by Setting and read by every handler below; if a handler runs before any
    /// Setting call, it sees the initial Normal value.
    /// </summary>
    [HideInInspector]
    public ConnectWarningState_E m_ConnectWarningState = ConnectWarningState_E.Normal;

    /// <summary>
    /// Indexed 0 to 2 throughout, so it needs at least three entries. Index 0 is labelled through
    /// btnText1, index 1 through btnText2 and index 2 through btnText3. InputEscape treats index 0
    /// as the ConnectFail path and index 2 as the ReTry path.
    /// </summary>
    public GameObject[] mg_Btns;
    public Text title;
    public Text msg;
    public GameObject verObj;

    public Text btnText1;
    public Text btnText2;
    public Text btnText3;


    /// <summary>
    /// Some states use errorString as the message or append it: ServerCheckTime, VersionMismatch,
    /// Disconnected, DisconnectedBySameID, Restart, Blocked, PatchError and PatchNotEnoughSpace.
    /// The other states ignore it. Each branch sets the visibility of all three buttons, so no
    /// earlier state's visibility carries over.
    /// </summary>
    public void Setting(ConnectWarningState_E type, string errorString = "")
    {
        // UIManager의 메시지 팝업이 켜지게 하는 방법을 찾지못해서 이렇게 처리한다. ConnectionWarinigPopup이 띄워지면 UIManager.s_Instance.m_EventPopup은 닫는다.
        if (UIManager.s_Instance != null && UIManager.s_Instance.m_EventPopup != null && UIManager.s_Instance.m_EventPopup.gameObject.activeSelf == true)
        {
            UIManager.s_Instance.m_EventPopup.HidePopup();
        }

        m_ConnectWarningState = type;

        // 겹치는 메세지 중에 겹치지 않는 내용은 이곳에서 예외처리 한다.
        msg.gameObject.SetActive(true);
        // Together with the msg activation above, this undoes the VersionIsLow branch, which hides
        // msg and shows verObj; without it, a popup reused after that state would keep showing the
        // version view.
        verObj.SetActive(false);


        // Only this state, ServerCheckTime and CantCreate show button 1. No branch ever moves
        // button 1, so it keeps its scene position, and for these three states InputEscape just
        // hides the popup.
        if (m_ConnectWarningState == ConnectWarningState_E.ServerSelectConnectFail)
        {
            btnText2.text = Translation.GetStr(10193);
            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(true);
            mg_Btns[2].SetActive(false);

            msg.text = Translation.GetStr(10098);
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.ServerCheckTime)
        {
            btnText2.text = Translation.GetStr(10193);
            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(true);
            mg_Btns[2].SetActive(false);

            // The message is the caller's errorString alone, so the default empty argument leaves
            // the message blank.
            msg.text = errorString;
        }
        // ConnectWarningState_E.Normal은 index 0으로 보낸다.
        else if (m_ConnectWarningState == ConnectWarningState_E.Normal)
        {
            btnText1.text = Translation.GetStr(10194);
            mg_Btns[0].SetActive(true);
            // Single-button states reset x to 0 because the popup is reused, and ConnectTry or
            // WifiConnectionFaild may have left this button at +120 or -120. Only x changes; y and
            // z are kept.
            mg_Btns[0].transform.localPosition = new Vector3(0, mg_Btns[0].transform.localPosition.y, mg_Btns[0].transform.localPosition.z);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(false);

            msg.text = Translation.GetStr(10099);
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.VersionMismatch)
        {
            btnText1.text = Translation.GetStr(10194);
            mg_Btns[0].SetActive(true);
            mg_Btns[0].transform.localPosition = new Vector3(0, mg_Btns[0].transform.localPosition.y, mg_Btns[0].transform.localPosition.z);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(false);

            msg.text = errorString;
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.Disconnected)
        {
            btnText1.text = Translation.GetStr(10194);
            mg_Btns[0].SetActive(true);
            mg_Btns[0].transform.localPosition = new Vector3(0, mg_Btns[0].transform.localPosition.y, mg_Btns[0].transform.localPosition.z);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(false);

            msg.text = Translation.GetStr(10100) + "\n" + errorString;
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.DisconnectedBySameID)
        {
            // On iPhone the lone button gets the same label button 0 uses elsewhere, matching
            // ReTry, which restarts there instead of calling Application.Quit. This platform
            // switch appears in exactly the eight states that ReTry sends to its restart-or-quit
            // group.
            if (Application.platform == RuntimePlatform.IPhonePlayer)//AppStore
                btnText3.text = Translation.GetStr(10194); // exit -> confirm.
            else
                btnText3.text = Translation.GetStr(10196);

            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(0, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            msg.text = Translation.GetStr(10201) + "\n" + errorString;
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.ConnectTry)
        {
            DBG.Log("[Setting] ConnectWarningState_E.ConnectTry fired. errorStr:" + errorString);

            btnText1.text = Translation.GetStr(10194);
            btnText3.text = Translation.GetStr(10195);
            mg_Btns[0].SetActive(true);
            // ConnectTry puts button 0 on the right (+120) and button 2 on the left (-120);
            // WifiConnectionFaild uses the mirrored layout.
            mg_Btns[0].transform.localPosition = new Vector3(120f, mg_Btns[0].transform.localPosition.y, mg_Btns[0].transform.localPosition.z);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(-120, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            msg.text = Translation.GetStr(10101);
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.Restart)
        {
            btnText1.text = Translation.GetStr(10194);
            mg_Btns[0].SetActive(true);
            mg_Btns[0].transform.localPosition = new Vector3(0, mg_Btns[0].transform.localPosition.y, mg_Btns[0].transform.localPosition.z);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(false);


            // An empty errorString is replaced by a fixed code line, so this message always has a
            // second line.
            if( string.IsNullOrEmpty(errorString) == true )
                msg.text = Translation.GetStr(10102) + "\n(CODE : 405)";
            else
                msg.text = Translation.GetStr(10102) + "\n" + errorString;
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.DailyInit)
        {
            btnText1.text = Translation.GetStr(10194);
            mg_Btns[0].SetActive(true);
            mg_Btns[0].transform.localPosition = new Vector3(0, mg_Btns[0].transform.localPosition.y, mg_Btns[0].transform.localPosition.z);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(false);

            msg.text = Translation.GetStr(10103);
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.Kicked)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)//AppStore
                btnText3.text = Translation.GetStr(10194); // exit -> confirm.
            else
                btnText3.text = Translation.GetStr(10196);

            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(0, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            msg.text = Translation.GetStr(10104);
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.KickAll)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)//AppStore
                btnText3.text = Translation.GetStr(10194); // exit -> confirm.
            else
                btnText3.text = Translation.GetStr(10196);

            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(0, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            msg.text = Translation.GetStr(10248);
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.Blocked)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)//AppStore
                btnText3.text = Translation.GetStr(10194); // exit -> confirm.
            else
                btnText3.text = Translation.GetStr(10196);

            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(0, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            // Unlike the other branches that use errorString, this one joins it with a space, so
            // it continues on the same line.
            msg.text = Translation.GetStr(10258) + " " + errorString;
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.CantCreate)
        {
            btnText2.text = Translation.GetStr(10193);
            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(true);
            mg_Btns[2].SetActive(false);

            msg.text = Translation.GetStr(10300);
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.WifiConnectionFaild)
        {
            btnText1.text = Translation.GetStr(10197);

            if (Application.platform == RuntimePlatform.IPhonePlayer)//AppStore
                btnText3.text = Translation.GetStr(10194); // exit -> confirm.
            else
                btnText3.text = Translation.GetStr(10196);

            mg_Btns[0].SetActive(true);
            // For this state, ConnectFail clears bWifiMode and bPatchTry instead of restarting,
            // while ReTry puts it in the restart-or-quit group.
            mg_Btns[0].transform.localPosition = new Vector3(-120f, mg_Btns[0].transform.localPosition.y, mg_Btns[0].transform.localPosition.z);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(120f, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            msg.text = Translation.GetStr(10105);
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.PatchError)
        {
            btnText3.text = Translation.GetStr(10198); // retry
            // PatchError, PatchWarning, VersionFileError and VersionIsLow all show only button 2,
            // and ReTry handles all four by clearing bPatchTry.
            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(0, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            msg.text = Translation.GetStr(10106) + "\n" + errorString;
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.PatchWarning)
        {
            btnText3.text = Translation.GetStr(10125);
            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(0, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            msg.text = Translation.GetStr(10107);
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.GameQuit)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)//AppStore
                btnText3.text = Translation.GetStr(10194); // exit -> confirm.
            else
                btnText3.text = Translation.GetStr(10196);

            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(0, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            msg.text = Translation.GetStr(10157);
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.UnknownError)
        {
            btnText1.text = Translation.GetStr(10194);
            mg_Btns[0].SetActive(true);
            mg_Btns[0].transform.localPosition = new Vector3(0, mg_Btns[0].transform.localPosition.y, mg_Btns[0].transform.localPosition.z);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(false);

            msg.text = Translation.GetStr(10188);// "알려지지않은 오류"
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.MovieError)
        {
            btnText3.text = Translation.GetStr(10198); // retry
            // ReTry handles this state by clearing bConnectTry alone, without the reconnect call
            // made for its default group.
            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(0, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            msg.text = Translation.GetStr(10189);// "인트로 동영상 실패"
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.VersionFileError)
        {
            btnText3.text = Translation.GetStr(10195);
            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(0, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            msg.text = Translation.GetStr(10190);
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.VersionIsNotReady)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)//AppStore
                btnText3.text = Translation.GetStr(10194); // exit -> confirm.
            else
                btnText3.text = Translation.GetStr(10196);

            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(0, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            msg.text = Translation.GetStr(10191);// VersionIsNotReady
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.VersionIsLow)
        {
            btnText3.text = Translation.GetStr(10125);
            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(0, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            // Only this branch hides msg and shows verObj instead; the resets at the top of
            // Setting reverse that on the next call.
            msg.gameObject.SetActive(false);
            verObj.SetActive(true);
            msg.text = Translation.GetStr(10192);
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.PatchNotEnoughSpace)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)//AppStore
                btnText3.text = Translation.GetStr(10194); // exit -> confirm.
            else
                btnText3.text = Translation.GetStr(10196);

            mg_Btns[0].SetActive(false);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(true);
            mg_Btns[2].transform.localPosition = new Vector3(0, mg_Btns[2].transform.localPosition.y, mg_Btns[2].transform.localPosition.z);

            msg.text = Translation.GetStr(10200) + "\n" + errorString;
        }
        else
        {
            btnText1.text = Translation.GetStr(10194);
            mg_Btns[0].SetActive(true);
            mg_Btns[0].transform.localPosition = new Vector3(0, mg_Btns[0].transform.localPosition.y, mg_Btns[0].transform.localPosition.z);
            mg_Btns[1].SetActive(false);
            mg_Btns[2].SetActive(false);

            // A state value without its own branch gets one centred button and the literal message
            // "None". An escape input then reaches ConnectFail, which restarts.
            msg.text = "None";
        }
    }

    /// <summary>
    /// Only deactivates the GameObject; m_ConnectWarningState keeps its value until the next
    /// Setting call.
    /// </summary>
    public void HidePopup()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Handler for the button-0 path, also reached from InputEscape. WifiConnectionFaild only has
    /// its two flags cleared; every other state calls RootSingleTone.Restart. In both cases the
    /// popup is deactivated afterwards.
    /// </summary>
    public void ConnectFail()
    {
        if (m_ConnectWarningState == ConnectWarningState_E.WifiConnectionFaild)
        {
            RootSingleTone.s_Instance.bWifiMode = false;
            RootSingleTone.s_Instance.bPatchTry = false;
        }
        else
            RootSingleTone.s_Instance.Restart();

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Handler for the button-2 path, also used by InputEscape for ConnectTry. The groups are
    /// checked in order: the patch and version-file states clear bPatchTry, and the terminal states
    /// restart or quit. MovieError clears bConnectTry. Every other state clears bConnectTry and
    /// then asks NetworkMgr to reconnect.
    /// </summary>
    public void ReTry()
    {
        // Without a RootSingleTone instance no group runs and the popup only closes.
        if (RootSingleTone.s_Instance != null)
        {
            if (m_ConnectWarningState == ConnectWarningState_E.PatchError
                 || m_ConnectWarningState == ConnectWarningState_E.PatchWarning
                || m_ConnectWarningState == ConnectWarningState_E.VersionFileError
                || m_ConnectWarningState == ConnectWarningState_E.VersionIsLow
                )
            {
                RootSingleTone.s_Instance.bPatchTry = false;
            }
            else if (m_ConnectWarningState == ConnectWarningState_E.WifiConnectionFaild
                || m_ConnectWarningState == ConnectWarningState_E.GameQuit
                || m_ConnectWarningState == ConnectWarningState_E.Kicked
                || m_ConnectWarningState == ConnectWarningState_E.KickAll
                || m_ConnectWarningState == ConnectWarningState_E.VersionIsNotReady
                || m_ConnectWarningState == ConnectWarningState_E.PatchNotEnoughSpace
                || m_ConnectWarningState == ConnectWarningState_E.DisconnectedBySameID
                || m_ConnectWarningState == ConnectWarningState_E.Blocked
                )
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)//AppStore
                    RootSingleTone.s_Instance.Restart();
                else
                    Application.Quit();
            }
            else if (m_ConnectWarningState == ConnectWarningState_E.MovieError)
            {
                RootSingleTone.s_Instance.bConnectTry = false;
            }
            else
            {
                // Default group, reached by ConnectTry, Normal, Disconnected, Restart and every
                // other state not listed above.
                RootSingleTone.s_Instance.bConnectTry = false;
                NetworkMgr.Instance.SetRetryConnectGlue();
            }
        }

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The explicit state checks come first because ConnectTry and WifiConnectionFaild both show
    /// buttons 0 and 2. The visibility fallback below would send both of them to ConnectFail, but
    /// they need opposite handlers.
    /// </summary>
    public void InputEscape()
    {
        if (m_ConnectWarningState == ConnectWarningState_E.ConnectTry)
        {
            ReTry();
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.WifiConnectionFaild)
        {
            ConnectFail();
        }
        else if (m_ConnectWarningState == ConnectWarningState_E.ServerSelectConnectFail
            || m_ConnectWarningState == ConnectWarningState_E.ServerCheckTime
            || m_ConnectWarningState == ConnectWarningState_E.CantCreate
            )
        {
            // These three states show only button 1, which the fallbacks below never check, so the
            // popup is hidden without touching any flags.
            HidePopup();
        }
        else if(this.mg_Btns[0].activeSelf==true)
        {
            ConnectFail();
        }
        else if(this.mg_Btns[2].activeSelf == true)
        {
            ReTry();
        }
    }



}

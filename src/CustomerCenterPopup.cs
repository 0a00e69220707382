/*
 * Collects a support inquiry (category, title and body) and submits it with the player's id and
 * name and a device report. SettingPopup clears the form and fills in the player and server names.
 * ClickTypeCellBtn records the chosen category both as visible text and as typeIdx. ClickSendBtn
 * flags each empty field, and Update hides each flag once its field is filled. A valid form starts
 * BoardMgr's upload coroutine, and its callback shows a result notice and returns to the option
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

public class CustomerCenterPopup : UIPopup
{
    public InputField inputTitle;
    public InputField inputBody;
    public Text lordIdText;
    public Text serverTesxt;

    public GameObject typePlac;
    public GameObject typeSelect;
    public Text typeText;

    public GameObject titleError;
    public GameObject bodyError;
    public GameObject typeError;

    /// <summary>
    /// -1 means no category has been chosen. ClickSendBtn validates typeText rather than this
    /// value.
    /// </summary>
    int typeIdx = -1;

    /// <summary>
    /// Polled every frame so that an error marker disappears as soon as its field gets text,
    /// without waiting for the next send.
    /// </summary>
    private void Update()
    {
        if (titleError.activeSelf == true && inputTitle.text != string.Empty)
        {
            titleError.SetActive(false);
        }

        if (bodyError.activeSelf == true && inputBody.text != string.Empty)
        {
            bodyError.SetActive(false);
        }

        if (typeError.activeSelf == true && typeText.text != string.Empty)
        {
            typeError.SetActive(false);
        }
    }

    /// <summary>
    /// Resets every field, marker and the category, so nothing from an earlier inquiry remains. If
    /// RootSingleTone has no instance, the server label keeps its previous text.
    /// </summary>
    public void SettingPopup()
    {
        typeIdx = -1;

        titleError.SetActive(false);
        bodyError.SetActive(false);
        typeError.SetActive(false);

        ClearType();
        ClearText();

        lordIdText.text = EpicTales.s_Instance.m_playerName;
        if (RootSingleTone.s_Instance != null)
            serverTesxt.text = RootSingleTone.s_Instance.m_NowConnectServer.ServerName;
    }

    void ClearType()
    {
        typePlac.SetActive(true);
        typeText.text = string.Empty;
        typeSelect.SetActive(false);
    }

    void ClearText()
    {
        inputTitle.text = inputBody.text = string.Empty;
    }

    /// <summary>
    /// Closing this popup reopens OptionPopup and refreshes it, so the player ends up back on the
    /// options screen.
    /// </summary>
    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.CustomerCenterPopup);
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.OptionPopup, false);
        UIManager.s_Instance.m_OptionPopup.SettingPopup();
    }

    public void ClickTypeSelectBtn()
    {
        typeSelect.SetActive(typeSelect.activeSelf ? false : true);
    }

    /// <summary>
    /// btnNum is both the string ID for the cell label and the source of the category: typeIdx is
    /// its offset from 4155, so btnNum 4157 gives typeIdx 2.
    /// </summary>
    public void ClickTypeCellBtn(int btnNum)
    {
        typePlac.SetActive(false);
        typeText.text = Translation.GetStr(btnNum);
        typeSelect.SetActive(false);

        typeIdx = btnNum - 4155;
    }

    /// <summary>
    /// All three checks run before the early return, so one press flags every empty field. The
    /// comparison is exact, so whitespace-only text passes; Trim is applied only to the values that
    /// are sent.
    /// </summary>
    public void ClickSendBtn()
    {
        bool isError = false;

        if (inputTitle.text == string.Empty)
        {
            titleError.SetActive(true);
            isError = true;
        }

        if (inputBody.text == string.Empty)
        {
            bodyError.SetActive(true);
            isError = true;
        }

        if (typeText.text == string.Empty)
        {
            typeError.SetActive(true);
            isError = true;
        }

        if (isError == true)
            return;

        // Without a connection nothing is sent and no message appears. insertBoardOPRDelegate is
        // passed as the completion callback.
        if (NetworkMgr.IsConnected())
            StartCoroutine(BoardMgr.s_Instance.insertBoardCenterOPR(RootSingleTone.BoardURL,
                                                                    typeIdx,
                                                                    EpicTales.s_Instance.m_Id,
                                                                    EpicTales.s_Instance.m_playerName,
                                                                    inputTitle.text.Trim(),
                                                                    inputBody.text.Trim(),
                                                                    GetSystemInfo(),
                                                                    insertBoardOPRDelegate));
    }


    // 디바이스 정보 중에 문제가 되는 부분이 있는지 파악이 너무 힘듬... 잘못된 값을 받는다거나, 별다른 이유없이 갑자기 crash 난다거나..
    public string GetSystemInfo()
    {
        // Builds one "Label : value" line per property. The last line, the market type, has no
        // trailing newline.
        StringBuilder aString = new StringBuilder();
        //Operating System
        aString.Append("Operating System : " + SystemInfo.operatingSystem);
        aString.AppendLine();

        //Device Name
        aString.Append("Device Name : " + SystemInfo.deviceName);
        aString.AppendLine();

        //Device Type
        aString.Append("Device Type : " + SystemInfo.deviceType);
        aString.AppendLine();

        //Device Model
        aString.Append("Device Model : " + SystemInfo.deviceModel);
        aString.AppendLine();

        //CPU
        aString.Append("CPU Type : " + SystemInfo.processorType);
        aString.AppendLine();
        aString.Append("CPU Count : " + SystemInfo.processorCount);
        aString.AppendLine();

        //System Memory
        aString.Append("System Memory : " + GetBytesReadable(SystemInfo.systemMemorySize * 1024L * 1024L));
        aString.AppendLine();




        //Graphics
        aString.Append("Graphics Device Name : " + SystemInfo.graphicsDeviceName);
        aString.AppendLine();
        // Graphics Device Vendor
        aString.Append("Graphics Device Vendor : " + SystemInfo.graphicsDeviceVendor);
        aString.AppendLine();
        // Graphics Device Version
        aString.Append("Graphics Device Version : " + SystemInfo.graphicsDeviceVersion);
        aString.AppendLine();
        // Graphics Max Tex Size
        aString.Append("Graphics Max Tex Size : " + SystemInfo.maxTextureSize);
        aString.AppendLine();
        // Graphics NPOT Support
        aString.Append("Graphics NPOT Support : " + SystemInfo.npotSupport);
        aString.AppendLine();
        // Graphics Render Textures
        aString.Append("Graphics Render Textures : " + string.Format("{0} ({1})", SystemInfo.supportsRenderTextures ? "Yes" : "No", SystemInfo.supportedRenderTargetCount));
        aString.AppendLine();
        // Graphics 3D Textures
        aString.Append("Graphics 3D Textures : " + SystemInfo.supports3DTextures);
        aString.AppendLine();
        // Graphics Compute Shaders
        aString.Append("Graphics Compute Shaders : " + SystemInfo.supportsComputeShaders);
        aString.AppendLine();
        // Graphics Image Effects
        aString.Append("Graphics Image Effects : " + SystemInfo.supportsImageEffects);
        aString.AppendLine();
        // Graphics Cubemaps
        aString.Append("Graphics Cubemaps : " + SystemInfo.supportsRenderToCubemap);
        aString.AppendLine();
        // Graphics Shadows
        aString.Append("Graphics Shadows : " + SystemInfo.supportsShadows);
        aString.AppendLine();
        // Graphics Stencil
        aString.Append("Graphics Stencil : " + SystemInfo.supportsStencil);
        aString.AppendLine();
        // Graphics Sparse Textures
        aString.Append("Graphics Sparse Textures : " + SystemInfo.supportsSparseTextures);
        aString.AppendLine();

        // Build Version
        aString.Append("Build Version : " + NetworkMgr.buildVer);
        aString.AppendLine();
        // Build Type
        aString.Append("Build Type : " + NetworkMgr.GetBuildType());
        aString.AppendLine();
        // Market Type
        aString.Append("Market Type : " + NetworkMgr.GetMarketType());

        string result = aString.ToString();
        return result;
    }

    /// <summary>
    /// Each branch shifts i down to the next smaller unit, then the shared division by 1024 reaches
    /// the chosen unit with up to three decimals. For 4294967296, the GB branch gives 4294967296
    /// &gt;&gt; 20 = 4096 and 4096 / 1024 = 4, so "4 GB". For 1536, the KB branch gives 1536 / 1024
    /// = 1.5, so "1.5 KB". Values under 1024 print as whole bytes.
    /// </summary>
    public string GetBytesReadable(long i)
    {
        // Get absolute value
        string sign = (i < 0 ? "-" : "");
        double readable = (i < 0 ? -i : i);
        string suffix;
        if (i >= 0x1000000000000000) // Exabyte
        {
            suffix = "EB";
            readable = (i >> 50);
        }
        else if (i >= 0x4000000000000) // Petabyte
        {
            suffix = "PB";
            readable = (i >> 40);
        }
        else if (i >= 0x10000000000) // Terabyte
        {
            suffix = "TB";
            readable = (i >> 30);
        }
        else if (i >= 0x40000000) // Gigabyte
        {
            suffix = "GB";
            readable = (i >> 20);
        }
        else if (i >= 0x100000) // Megabyte
        {
            suffix = "MB";
            readable = (i >> 10);
        }
        else if (i >= 0x400) // Kilobyte
        {
            suffix = "KB";
            readable = i;
        }
        else
        {
            return i.ToString(sign + "0 B"); // Byte
        }
        readable = readable / 1024;
        // Divide by 1024 to get fractional value
        // Return formatted number with suffix
        return sign + readable.ToString("0.### ") + suffix;
    }

    /// <summary>
    /// On either result a notice popup is shown, and then HidePopup closes this popup and returns
    /// to OptionPopup.
    /// </summary>
    public void insertBoardOPRDelegate(BoardErrorCode returnCode, Board boardRemain)
    {
        if (returnCode == BoardErrorCode.Success)
        {
            DBG.Log("[insertBoardOPR] Success! ");
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4153));
        }
        else
        {
            DBG.Log("[insertBoardOPR] response FAIL. returnCode : " + returnCode.ToString());
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4154));
        }

        HidePopup();
    }
}

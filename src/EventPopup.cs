/*
 * Shows an event web page in a UniWebView confined to a UI rectangle. Awake turns the LeftUp and
 * RightDown anchors into pixel insets. SettingPopup marks the event as seen in PlayerPrefs the
 * first time, then runs coSettingPopup. That coroutine creates or reuses the web view, downloads
 * the event link with coGetWebViewLink and loads the link with area code and user id appended.
 * OnLoadComplete shows the view and sets bShowWebView. Pause events and HidePopup read that flag
 * and the webView field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;


public class EventPopup : UIPopup {
    /// <summary>
    /// LeftUp and RightDown mark the corners of the area the web page may cover; their anchored
    /// positions are measured from the UI center.
    /// </summary>
    public RectTransform LeftUp;			//UI 영역
    public RectTransform RightDown;

    public Image TestImg;

    private UniWebView webView;
    private int iUp;
    private int iLeft;
    private int iDown;
    private int iRight;

    /// <summary>
    /// Set only by a successful coGetWebViewLink; coSettingPopup clears it first, so an empty value
    /// after the fetch means failure.
    /// </summary>
    private string eventLink;
    private bool bShowWebView = false;

    // Use this for initialization
    private void Awake()
    {
        float fOrValue = UIManager.s_Instance.m_UIPopupEff.GetComponent<OrthoRatioScaler>().originalSize;   //초기값
        // Ratio of the popup camera's current orthographic size to its original size; it stretches
        // the 768 reference height to match.
        float fSize = UIManager.s_Instance.m_UIPopupEff.orthographicSize / fOrValue;

        DBG.Log("LeftUp : " + LeftUp.anchoredPosition3D);
        DBG.Log("RightDown : " + RightDown.anchoredPosition3D);

        DBG.Log("Screen Width : " + UniWebViewHelper.screenWidth);
        DBG.Log("Screen Height : " + UniWebViewHelper.screenHeight);

        //UI사이즈와 현재 스크린 대비
        float iWidth = 1366;
        float iHeight = 768 * fSize;

        float iValue1 = UniWebViewHelper.screenWidth / iWidth;
        float iValue2 = UniWebViewHelper.screenHeight / iHeight;

        // Converts a center-based UI x to a pixel distance from the screen's left edge. For
        // example, with screenWidth 2732 (iValue1 = 2) and LeftUp.x = -600, the result is (683 -
        // 600) * 2 = 166. RightDown is mirrored from the right edge, and the y values are measured
        // from the top and bottom.
        iLeft = (int)((iWidth / 2f + LeftUp.anchoredPosition3D.x) * iValue1);
        iRight = (int)((iWidth / 2f - RightDown.anchoredPosition3D.x) * iValue1);

        iUp = (int)((iHeight / 2f - LeftUp.anchoredPosition3D.y) * iValue2);
        iDown = (int)((iHeight / 2f + RightDown.anchoredPosition3D.y) * iValue2);

        DBG.Log("Left : " + iLeft);
        DBG.Log("Right : " + iRight);
        DBG.Log("Up : " + iUp);
        DBG.Log("Down : " + iDown);
    }

    // Use this for initialization
    void Start () 
    {
       
    }

    // Update is called once per frame
    void Update () 
    {

	}

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.EventPopup);

        // The component is destroyed only when it is active and enabled; the reference and show
        // flag are cleared either way, so the next SettingPopup adds a new component.
        if (webView != null && webView.isActiveAndEnabled)
            Destroy(webView);

        webView = null;
        bShowWebView = false;      
    }

    IEnumerator coGetWebViewLink()
	{
        WWW www = new WWW(RootSingleTone.URLWebViewLink);
        // Timeout of 15 seconds since the last progress. Progress pushes the deadline back. A
        // stall only logs an error and extends the deadline by 5 seconds, so the loop keeps
        // waiting until the request finishes or reports an error.
        float endTime = Time.time + 15f;
        float oldProgress = www.progress;

        while (www.isDone == false)
        {
			if(string.IsNullOrEmpty (www.error) == false)
				break;
		

            if (www.progress > oldProgress)
            {
                endTime = Time.time + 15f;
                oldProgress = www.progress;
            }
            if (Time.time > endTime)
            {
                
                DBG.LogError("coGetWebViewLink pending. url:" + RootSingleTone.URLWebViewLink);
                endTime = Time.time + 5f;
            }
            yield return null;
        }

   
        if (string.IsNullOrEmpty(www.error))
        {
            EpicTales.s_Instance.warningPopup.gameObject.SetActive(false);
            // Waits one frame after hiding the warning popup before storing the response body as
            // the link.
            yield return null;
            eventLink = www.text;

            yield break;
        }
        else
        {
            EpicTales.s_Instance.warningPopup.gameObject.SetActive(true);
            EpicTales.s_Instance.warningPopup.Setting(ConnectWarningState_E.MovieError, string.Empty);

            // On failure, shows the warning popup and waits while bConnectTry stays true or until
            // the root singleton is gone. eventLink stays empty, so the caller stops.
            RootSingleTone.s_Instance.bConnectTry = true;
            while (RootSingleTone.s_Instance != null && RootSingleTone.s_Instance.bConnectTry == true)
            {
                yield return null;
            }      

        }
		
    }


    public void SettingPopup()
    {
        // Only the first opening writes the "Event" key and calls MainMenuBtnManager.SetEvent;
        // later openings skip this.
        if(!PlayerPrefsMgr.HasKey("Event"))
        {
            PlayerPrefsMgr.SaveValue("Event", 1);
            MainMenuBtnManager.sInstance.SetEvent();
        }

        StartCoroutine(coSettingPopup());
    }
    IEnumerator coSettingPopup()
    {
        // Reuses a scene object named "WebView" if one exists. A UniWebView component is added and
        // wired only when this popup holds none, so handlers are not attached twice.
        GameObject webViewGameObject = GameObject.Find("WebView");
        if (webViewGameObject == null)
        {
            webViewGameObject = new GameObject("WebView");
        }

        
        if (webView == null)
        {
            webView = webViewGameObject.AddComponent<UniWebView>();

            webView.backButtonEnable = true;
            webView.OnWebViewShouldClose += OnWebViewShouldClose;
            webView.OnLoadComplete += OnLoadComplete;
            // Insets go in up, left, down, right order, as computed in Awake.
            webView.insets = new UniWebViewEdgeInsets(iUp, iLeft, iDown, iRight);
            webView.toolBarShow = false;
        }

        eventLink = string.Empty;

        //이벤트 서버 연결
        yield return StartCoroutine(coGetWebViewLink());

        if (string.IsNullOrEmpty(eventLink))
        {
            yield break;
        }

        // Parameters are appended with "&", so the downloaded link is expected to carry a query
        // string already.
        string url = string.Format("{0}&areaCode={1}&userId={2}", eventLink, RootSingleTone.s_Instance.m_NowConnectServer.AreaCode, EpicTales.s_Instance.m_Id);

        webView.url = url;
        webView.Load();

        //유니티에서 출력할 수 있게 제공하는 url
        if(Application.isEditor)
        {
            if (TestImg.sprite == null)
            {
                float fOrValue = UIManager.s_Instance.m_UIPopupEff.GetComponent<OrthoRatioScaler>().originalSize;   //초기값
                float fSize = UIManager.s_Instance.m_UIPopupEff.orthographicSize / fOrValue;

                //UI사이즈와 현재 스크린 대비
                float iWidth = 1366;
                float iHeight = 768 * fSize;

                // These are reversed from Awake and convert screen pixels to UI units; with a
                // 1366-pixel-wide screen, iValue1 is 1.
                float iValue1 = iWidth / Screen.width;
                float iValue2 = iHeight / Screen.height;
                
                var tex = new Texture2D(Screen.width - iLeft - iRight, Screen.height-iUp-iDown, TextureFormat.ARGB32, false);
                var rec = new Rect(0, 0, tex.width, tex.height); //crop

                TestImg.sprite = Sprite.Create(tex, rec, new Vector2(0.0f, 0.0f), 0.01f);
                TestImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(tex.width * iValue1, tex.height * iValue2);
            }

            Application.OpenURL(url);
        }
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            // Just show the web view. The first parameter means if you want the web view to show
            // without animation or not. When animation is true, you can use the fourth and fifth parameter to
            // specify a transition effect in Show.
            webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
            // Marks the view as visible so pause and resume know to hide and re-show it.
            bShowWebView = true;
        }
        else
        {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
        }
    }

    bool OnWebViewShouldClose(UniWebView webView)
    {
        DBG.LogWarning("Web View Should Close!");

        HidePopup();

        DBG.LogWarning("Web View Should Close Finished!");
        // Returning true lets the web view close after HidePopup has cleaned up.
        return true;
    }

    //실행 이후 특정 행동에 의해 일정시간 동안 멈추게 됨
    public void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            // Only a view that finished loading and was shown gets hidden on pause and shown again
            // on resume.
            if (webView != null && bShowWebView)
            {
                webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
            }
        }
        else
        {
            if (webView != null && bShowWebView)
            {
                webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
            }
        }
    }

}

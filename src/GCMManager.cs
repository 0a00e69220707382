/*
 * Connects Unity to an Android push-messaging plugin. It registers the device for a token,
 * subscribes and unsubscribes topics, and the native side reports each result by calling the
 * public receiver methods on the GameObject whose name Start passes in. Each request coroutine
 * shares a result code with its receiver method: it resets the code to -1, makes the native call,
 * and polls every frame until the receiver writes 0 for success or 1 for failure. After a failure
 * it waits reconnectTime and then repeats the call. Topic requests need the token that token_res
 * stores, so registration has to finish before any topic call gets through.
 */
using UnityEngine;
using System;
using System.Collections;

public class GCMManager : MonoBehaviour
{
    // singleton
    public static GCMManager sInstance;

	public static byte[] tokenBin;

    /// <summary>
    /// Stays empty until token_res stores the token. The topic native calls check it and refuse to
    /// run while it is empty.
    /// </summary>
    public static string token = string.Empty;

	[HideInInspector]
	public static string senderId = "YOUR_GCM_SENDER_ID";

    public static bool tokenSent;

    /// <summary>
    /// Seconds to wait after a failure reply before the request is sent again.
    /// </summary>
    public float reconnectTime = 5f;

	#region Type
    /// <summary>
    /// A class rather than an int so that a coroutine and a receiver method share one result slot
    /// through a reference. Iterator methods cannot take ref parameters, and an int argument would
    /// be a copy the receiver never updates.
    /// </summary>
    class ResultCodeReceiver
    {
        public int errorCode;
    }
	#endregion
	#region Private Member	
    // native codes
    private string myName = "com.lanberex.gcmsimple.gcm"; // 플러그인 이름
    /// <summary>
    /// Result of token registration: -1 while a reply is pending, 0 after token_res, 1 after
    /// token_res_fail.
    /// </summary>
    private int errorCode = -1;

    private ResultCodeReceiver globalTopicErrorCode = new ResultCodeReceiver();
    private ResultCodeReceiver serverTopicErrorCode = new ResultCodeReceiver(); 

    /// <summary>
    /// Same -1 pending, 0 success and 1 failure scheme as errorCode, used for unregistration.
    /// </summary>
    private int unregistErrorCode = -1;
    private ResultCodeReceiver globalUntopicErrorCode = new ResultCodeReceiver();
    private ResultCodeReceiver serverUntopicErrorCode = new ResultCodeReceiver();

    /// <summary>
    /// PlayerPrefs key whose stored int is the language number placed in the global topic name.
    /// </summary>
    private string gTopicKey = "LanguageType";
    public string globalTopicName = string.Empty;
    public string serverTopicName = string.Empty;
	#endregion

    private void Awake()
    {
        sInstance = this;
        // Runs in Awake so the stored topic is ready when Start sends it to the plugin.
        GetglobalTopicName();
    }

    void Start()
    {
        // 콜백되는 gameObject 이름 전달
        SendObjName();

        // senderId 전달
        SendSenderId();


         // With no stored language "L0" is sent. Otherwise the full topic name is sent, for
         // example "L3_" plus the build type name when the stored value is 3.
         SendLanguage(globalTopicName == string.Empty ? "L0" : globalTopicName);
    }

    void Update()
    {

    }
    #region Protocol
    private void GetglobalTopicName()
    {
        if(PlayerPrefs.HasKey(gTopicKey))
        {
            // Builds "L{language}_{buildType}", which has exactly one underscore as long as the
            // build type name has none. The receivers use that count to tell global topic replies
            // from server topic replies.
            string topicName = string.Format("L{0}_{1}",PlayerPrefs.GetInt(gTopicKey),NetworkMgr.buildType.ToString());
            this.globalTopicName = topicName;
        }
    }
    private void SendSenderId()
    {
        // Each native helper creates a new plugin object and calls a static method on it. Start
        // calls them in this order: callback object name, sender id, then language.
        AndroidJavaObject aPlugin = new AndroidJavaObject(myName);
        aPlugin.CallStatic("setSenderId", senderId);
    }

    private void SendObjName()
    {
        AndroidJavaObject aPlugin = new AndroidJavaObject(myName);
        aPlugin.CallStatic("setCallbackObjName", gameObject.name);
    }
    public void SendLanguage(string lang)
    {
        AndroidJavaObject aPlugin = new AndroidJavaObject(myName);
        aPlugin.CallStatic("setLang", lang);
    }
    #endregion
    #region Public Function

    /// <summary>
    /// 구글 게시자 서버에 가입
    /// </summary>
    public void GCMRegist()
    {
        // Returns at once. Completion shows only in the log and in token becoming non-empty.
        StartCoroutine(CoGCMRegist());
    }

    /// <summary>
    /// 구글 게시자 서버에 탈퇴
    /// </summary>
    public void GCMUnRegist()
    {
		StartCoroutine(CoGCMUnRegist());
    }

    /// <summary>
    /// 전체 공지 받기
    /// </summary>
    /// <param name="delegateAction">토픽 검증이 끝났을때 불러지는 함수</param>
    public void GCMRegistGlobalTopic(string topicName, Action delegateAction = null)
    {
        // Global and server topics have separate result slots, so one of each can be pending at a
        // time. Two requests of the same kind running together would share one slot.
        StartCoroutine(CoGCMRegistTopic(globalTopicErrorCode, topicName , delegateAction));
    }

    /// <summary>
    /// 서버 공지 받기
    /// </summary>
    /// <param name="delegateAction">토픽 검증이 끝났을때 불러지는 함수</param>
    public void GCMRegistServerTopic(string topicName, Action delegateAction = null)
    {
        StartCoroutine(CoGCMRegistTopic(serverTopicErrorCode, topicName, delegateAction));
    }

    /// <summary>
    /// 전체 공지 받기 끄기
    /// </summary>
    public void GCMUnregistGlobalTopic(string topicName , Action delegateAction = null)
    {
        StartCoroutine(CoGCMUnRegistTopic(globalUntopicErrorCode, topicName, delegateAction));
    }

    /// <summary>
    /// 서버 공지 받기 끄기
    /// </summary>
    public void GCMUnregistServerTopic(string topicName, Action delegateAction)
    {
        StartCoroutine(CoGCMUnRegistTopic(serverUntopicErrorCode, topicName, delegateAction));
    }

    #endregion


	#region Native Call

    private bool CallNativeRegist()
	{
        AndroidJavaClass aPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject aPlugin = new AndroidJavaObject(myName);

        // The current Unity activity is passed so the plugin can run its registration against it.
        aPlugin.CallStatic("call", aPlayer.GetStatic<AndroidJavaObject>("currentActivity"));
        return true;
	}

    private bool CallNativeUnRegist()
    {
        AndroidJavaClass aPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject aPlugin = new AndroidJavaObject(myName);
		
        aPlugin.CallStatic("unregist", aPlayer.GetStatic<AndroidJavaObject>("currentActivity"));
        return true;
    }

    private bool CallNativeRegistTopic(string topicName)
    {
        // Returning false here makes the topic coroutines retry on the next frame until
        // registration has produced a token.
        if (token == string.Empty)
        {
            return false;
        }

        AndroidJavaClass aPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject aPlugin = new AndroidJavaObject(myName);

        aPlugin.CallStatic("RegistTopic", aPlayer.GetStatic<AndroidJavaObject>("currentActivity"), token, topicName);
        return true;
    }

    private bool CallNativeUnRegistTopic(string topicName)
    {
        if (token == string.Empty)
        {
            return false;
        }
        AndroidJavaClass aPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject aPlugin = new AndroidJavaObject(myName);
		
        aPlugin.CallStatic("UnRegistTopic", aPlayer.GetStatic<AndroidJavaObject>("currentActivity") , token , topicName);
		
        return true;
    }
	#endregion

	#region Coroutine
    private IEnumerator CoGCMRegist()
    {
		print("Call Regist Android");
		
        errorCode = -1;
        while (true)
        {
            if (CallNativeRegist())
            {
                break;
            }

            yield return new WaitForSeconds(reconnectTime);
        }

        while (true)
        {
            if (errorCode == 0)
            {
                break;
            }
            // A negative code means no reply yet, so the coroutine keeps polling once per frame
            // with no time limit.
            if (errorCode < 0)
            {
                yield return null;
                continue;
            }

            // Reached only on a failure reply. For example, token_res_fail sets 1, the coroutine
            // waits 5 seconds, and if no success arrived during the wait it sends the request
            // again.
            yield return new WaitForSeconds(reconnectTime);

            if (errorCode == 0)
            {
                break;
            }

            // The code is reset before the call so the old failure does not send the loop straight
            // back into another wait.
            errorCode = -1;
            print("Call Regist has no response. Let's retry Regist");
            CallNativeRegist();
        }
		
        print("Call Regist End Android");
    }
    
    /// <summary>
    /// Topic 정보 
    /// </summary>
    private IEnumerator CoGCMRegistTopic(ResultCodeReceiver resultReceiver , string topicName , Action delegateAction)
    {
        print("Call RegistTopic : " + topicName);
		
        resultReceiver.errorCode = -1;
        while (true)
        { 
            // Polls every frame, not every reconnectTime, so the topic request goes out on the
            // first frame after token_res stores the token.
            if (CallNativeRegistTopic(topicName ))
            {
                break;
            }

            yield return null;
        }

        while (true)
        {
            if (resultReceiver.errorCode == 0)
            {
                break;
            }
            
            if (resultReceiver.errorCode < 0)
            {
                yield return null;
                continue;
            }

            yield return new WaitForSeconds(reconnectTime);

            if (resultReceiver.errorCode == 0)
            {
                break;
            }

            resultReceiver.errorCode = -1;
            CallNativeRegistTopic(topicName);
        }

        print("RegistTopic End : " + topicName);

        // The callback runs only after a success reply, because the loop above exits only when the
        // code is 0.
        if( delegateAction != null )
        {
            delegateAction();
        }
    }

    /// <summary>
    /// UnTopic 정보
    /// </summary>
    private IEnumerator CoGCMUnRegistTopic(ResultCodeReceiver resultReceiver, string topicName , Action delegateAction)
    {
        print("Call UnregistTopic : " + topicName);

        resultReceiver.errorCode = -1;
        while (true)
        {
            if (CallNativeUnRegistTopic(topicName))
            {
                break;
            }

            yield return null;
        }

        while (true)
        {
            if (resultReceiver.errorCode == 0)
            {
                break;
            }

            if (resultReceiver.errorCode < 0)
            {
                yield return null;
                continue;
            }

            yield return new WaitForSeconds(reconnectTime);

            if (resultReceiver.errorCode == 0)
            {
                break;
            }

            resultReceiver.errorCode = -1;
            CallNativeUnRegistTopic(topicName);
        }

        print("UnRegistTopic End : " + topicName);

        if (delegateAction != null)
        {
            delegateAction();
        }
    }


    private IEnumerator CoGCMUnRegist()
    {
        print("Call UnRegist Android");
        while (true)
        {
            if (CallNativeUnRegist())
            {
                break;
            }

            yield return new WaitForSeconds(reconnectTime);
        }

        // Unregistration tracks its own code, so it does not overwrite the registration result in
        // errorCode.
        unregistErrorCode = -1;
        while (true)
        {
            if (unregistErrorCode == 0)
            {
                break;
            }
            if (unregistErrorCode < 0)
            {
                yield return null;
                continue;
            }

            yield return new WaitForSeconds(reconnectTime);

            if (unregistErrorCode == 0)
            {
                break;
            }

            unregistErrorCode = -1;
            print("Call UnRegist has no response. Let's retry UnRegist");
            CallNativeUnRegist();
        }
        
        print("Call UnRegist End Android");
    }
#endregion

	#region Native Receive
    // 리시버 전역 함수로 구현
    public void token_res(string str)
    {
        DBG.Log("token_res Result = " + str);

        // 토큰 받은 Android
        errorCode = 0;
        // Storing the token here lets waiting topic coroutines pass their token check.
        token = str;
    }

    public void token_res_fail(string str)
    {
        DBG.Log("token_res_fail = " + str);

        // 토큰 받기 실패
        errorCode = 1;
    }

    public void topic_res(string str)
    {
        DBG.Log("topic_res = " + str);

        // The reply is the topic name: the global topic is "L" + language + "_" + build type, and a
        // server topic adds "_" + area code, so one underscore means the global topic. The same
        // rule applies in the other topic receivers.
        if (str.Split('_').Length == 2)
        {
            // A successful global reply also replaces the remembered global topic name with the
            // one the plugin confirmed.
            this.globalTopicName = str;
            this.globalTopicErrorCode.errorCode = 0;
        }
        else
        {
            this.serverTopicName = str;
            this.serverTopicErrorCode.errorCode = 0;
        }
    }

    public void topic_res_fail(string str)
    {
        DBG.Log("topic_res_fail = " + str);

        // A failure is routed to the global or server slot by the same underscore count.
        if (str.Split('_').Length == 2)
        {
            this.globalTopicErrorCode.errorCode = 1;
        }
        else
        {
            this.serverTopicErrorCode.errorCode = 1;
        }

    }

    public void untoken_res(string str)
    {
        DBG.Log("untoken_res = " + str);

        // Unblocks CoGCMUnRegist. The token field is left unchanged.
        this.unregistErrorCode = 0;
    }

    public void untoken_res_fail(string str)
    {
        DBG.Log("untoken_res_fail = " + str);

        this.unregistErrorCode = 1;
    }

    public void untopic_res(string str)
    {
        DBG.Log("untopic_res = " + str);

        // The untopic replies mark only the unsubscribe slots, so a pending subscribe for the same
        // topic is not released.
        if (str.Split('_').Length == 2)
        {
            this.globalUntopicErrorCode.errorCode = 0;
        }
        else
        {
            this.serverUntopicErrorCode.errorCode = 0;
        }
    }

    public void untopic_res_fail(string str)
    {
        DBG.Log("untopic_res_fail = " + str);

        if (str.Split('_').Length == 2)
        {
            this.globalUntopicErrorCode.errorCode = 1;
        }
        else
        {
            this.serverUntopicErrorCode.errorCode = 2;
        }
    }

    public void android_res(string str)
    {
        // Only logs the message and changes no state.
        print("android_res() : " + str);
    }

    /// <summary>
    /// Calls to print inside this class resolve here instead of Unity's static print, so all
    /// messages go through DBG.Log with the "ANDROID : " prefix.
    /// </summary>
    private void print(string str)
    {
        DBG.Log("ANDROID : " + str);
    }

	#endregion
}

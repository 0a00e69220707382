/*
 * Connects the game to an Android plugin that is reached through the current activity object over
 * JNI. Product queries and payments are passed to that plugin, and its string results are turned
 * into response objects for IAPService. Static entry points create, on first use, a persistent
 * GameObject that carries this component. The plugin's results come back through public methods
 * such as PurchaseComplete, ProductComplete, LoginComplete and PurchaseWebviewStatus. Init must
 * run first, because it stores the IAPService that every result is reported to and binds the
 * plugin object. A non-empty reqItemId marks a payment in progress: CallPaymentRequest sets it,
 * and PurchaseComplete or a closing webview clears it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 컬쳐랜드 결제창 호출 결과(지급승인 요청 포함)
/// Request Result about purchase request
/// </summary>
public class CultureLandPaymentResponse
{
	public CultureLandPaymentResponse(string returnCode, string errorMessage, string controlCode,
		string cashAmount, string safeAmount, string sku)
	{
		this.returnCode = returnCode;
		this.errorMessage = errorMessage;
		this.controlCode = controlCode;
		this.cashAmount = cashAmount;
		this.safeAmount = safeAmount;
		this.sku = sku;
	}

	/// <summary>
	/// 도서문화상품권 조회 및 구매 결과 코드
	/// Result code of cultureland query command
	/// </summary>
	public string returnCode { get; private set; }
	/// <summary>
	/// 도서문화상품권 조회 및 구매 결과 메시지
	/// Result Message of cultureland query command
	/// </summary>
	public string errorMessage { get; private set; }
	/// <summary>
	/// 제어코드 : 해당 결제 정보에 대한 컬쳐랜드 제어코드
	/// 요청이 정상적으로 처리된 경우 전달
	/// controlCode : cultureland controlcode about the payment.
	/// sent when the request perform as the way expected.
	/// </summary>
	public string controlCode { get; private set; }
	/// <summary>
	/// 승인 결과 캐쉬 금액
	/// Cash amount
	/// </summary>
	public string cashAmount { get; private set; }
	/// <summary>
	/// 승인 결과 보너스캐쉬 금액
	/// Bonus cash amount
	/// </summary>
	public string safeAmount { get; private set; }
	/// <summary>
	/// 구매물품 SKU
	/// Purchased item's SKU
	/// </summary>
	public string sku { get; private set; }
}

/// <summary>
/// Result of a product query. The list is empty unless the return code is "0000" and a "data" array
/// is present.
/// </summary>
public class CultureLandCommandResponse
{
	public CultureLandCommandResponse(string returnCode, string returnMessage, List<CultureLandProduct> cultureLandProductList)
	{
		this.returnCode = returnCode;
		this.returnMessage = returnMessage;
		this.cultureLandProductList = cultureLandProductList;
	}

	public string returnCode {get; private set;}
	public string returnMessage {get; private set;}
	public System.Collections.Generic.List<CultureLandProduct> cultureLandProductList { get; private set;}
}

public class CultureLandProduct
{
	/// <summary>
	/// Reads each key only when it is present. A missing key leaves a string null and price at 0.
	/// </summary>
	public CultureLandProduct(JSONNode node)
	{
		if (node["code"] != null)
			code = node["code"].Value;
		if (node["name"] != null)
			name = node["name"].Value;
		if (node["price"] != null)
			price = node["price"].AsInt;
		if (node["activated"] != null)
			activated = node["activated"].Value;
	}
	public string code { get; private set; }
	public string name { get; private set; }
	public int price { get; set; }
	public string activated { get; set; }
}

public class CultureLandIapManager : MonoBehaviour 
{
	private const string CULTURELAND_RECEIVER_NAME = "CultureLandIapManager";
	private const string appId = "YOUR_CULTURELAND_APP_ID";
	private static IAPService iapService;
	private static CultureLandIapManager _instance = null;

	private AndroidJavaObject unityPlayerClass;
	private AndroidJavaObject currentActivity;
	private AndroidJavaObject culturelandIapManager;

	string strLabelPayment = string.Empty; // 결제 요청 결과 출력용 문자열
	// String to print result about payment request
	string strLabelQuery = string.Empty; // 도서문화상품권 조회 결과 출력용 문자열
	// String to print result about product query
	DateTime nextReqWebviewStatus = System.DateTime.Now;
	/// <summary>
	/// PurchaseWebviewStatus sets this, together with nextReqWebviewStatus, which it moves two
	/// seconds ahead when the webview opens.
	/// </summary>
	bool bReqWebviewStatus;
	string reqItemId;
	/// <summary>
	/// CallPaymentRequest saves the current orientation here before forcing portrait, and
	/// PurchaseComplete restores it.
	/// </summary>
	ScreenOrientation oldOrientation = ScreenOrientation.LandscapeLeft;

	/// <summary>
	/// Passed to the plugin's InitPlugin. Init overwrites it.
	/// </summary>
	static bool DEBUG_MODE = true;
	
	/// <summary>
	/// The first access creates a GameObject and adds this component to it. Awake then keeps that
	/// object alive across scene loads.
	/// </summary>
	private static CultureLandIapManager instance
	{
		get
		{
			if(_instance == null)
			{
				GameObject obj = new GameObject(CULTURELAND_RECEIVER_NAME);
				_instance = obj.AddComponent<CultureLandIapManager>();
			}
			
			return _instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Must run before any other static call, because the callbacks below report to iapService.
	/// </summary>
	public static void Init(IAPService service, bool debug_mode)
	{
		iapService = service;
		DEBUG_MODE = debug_mode;
		instance.Refresh();
	}

	/// <summary>
	/// Waits one frame and then 0.2 s after PurchaseComplete restores the saved orientation, before
	/// allowing auto-rotation again.
	/// </summary>
	IEnumerator CoInitOrientation()
	{
		yield return null;
		yield return new WaitForSeconds(0.2f);
		Screen.orientation = ScreenOrientation.AutoRotation;

	}


	public void Refresh()
	{
		// In the editor, culturelandIapManager stays null, so every plugin call in this class is
		// skipped.
		if (Application.isEditor)
			return;
		
		AndroidJNI.AttachCurrentThread();

		unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"); // Activity 인스턴스를 가져온다._ 
		                                                                                    // It retrieves instance of activity.
		if(currentActivity != null)
			culturelandIapManager = currentActivity;
		// When InitPlugin returns false, the labels read "Init Fail" but the activity is still
		// kept as the plugin object.
		if(culturelandIapManager != null && !culturelandIapManager.Call<bool>("InitPlugin", DEBUG_MODE)) // 초기화가 되었는지 확인한다. _ check if initialization is completed.
		{
			strLabelPayment = "Init Fail"; // 초기화가 안됨. _ not initialized.
			strLabelQuery = "Init Fail"; // 초기화가 안됨. _ not initialized
		}
	}

	private void Start()
	{
	}

	private void Destroy()
	{
		if(unityPlayerClass != null)
			unityPlayerClass.Dispose();
		if(currentActivity != null)
			currentActivity.Dispose();
	}

	private void Update()
	{
		// Forwards Escape to the plugin only while a payment is in progress.
		if (Input.GetKeyDown(KeyCode.Escape) && !string.IsNullOrEmpty(reqItemId))
		{
			if(culturelandIapManager != null)
				culturelandIapManager.Call("backPressed");
		}
	}

	public static void retrieveProducDetails()
	{
		instance.CallProductRequest();
	}

	public static void purchase(string sku, string developerPayload)
	{
		// The call is ignored if a payment is already pending.
		instance.CallPaymentRequest(sku);
	}
	public void ProcessError(string errorCode, string errorMessage)
	{
		DBG.Log("[OneStoreIapManager] Process Error. code:" + errorCode + " message:" + errorMessage);
	}
	/// <summary>
	/// Handles the webview status notification.
	/// </summary>
	/// <param name="strParam">String parameter.</param>
	public void PurchaseWebviewStatus(string strParam)
	{
		DBG.Log("PurchaseWebviewStatus Called : " + strParam);
		// Only the exact string "true" counts as the webview opening. Any other value is treated
		// as the webview closing.
		if (strParam == "true")
		{
			bReqWebviewStatus = true;
			nextReqWebviewStatus = System.DateTime.Now.AddSeconds(2);
		}
		else
		{
			bReqWebviewStatus = false;
			if (!Screen.fullScreen)
				Screen.fullScreen = true;
			// A webview that closes while a payment is pending is reported as a result with return
			// code "9999", an empty control code and amounts of "0". reqItemId is cleared first,
			// so a new payment can start.
			if(!string.IsNullOrEmpty(reqItemId))
			{
				var purchaseResponse = new CultureLandPaymentResponse(9999.ToString(), "결제를 취소하였습니다.", string.Empty, "0", "0", reqItemId);
				reqItemId = string.Empty;
				iapService.OnPurchaseFinishedCallback_CultureLand(purchaseResponse);
			}
		}
	}
	public void ProductComplete(string strParam)
	{
		DBG.Log("[ProductComplete] ProductComplete Succeeded! " + strParam);
		strLabelQuery = "Result of productComplete = " + strParam;
		strLabelPayment = string.Empty;

		// If retCode is missing, the method only logs and returns, so IAPService gets no product
		// callback.
		JSONNode node = JSONNode.Parse(strParam);
		string returnCode = "9999";
		string errorMessage = string.Empty;

		if (node["retCode"] != null)
			returnCode = node["retCode"].Value;
		else
		{
			DBG.LogError("[CommandComplete] retCode is Empty");
			return;
		}

		if (node["errorMessage"] != null)
			errorMessage = node["errorMessage"].Value;

		List<CultureLandProduct> productList = new List<CultureLandProduct>();
		// Any code other than "0000" is still reported, with its message and an empty list.
		if (returnCode != "0000")
		{
			// response is not OK
		}
		else {
			if (node["data"] != null) {
				var dataArray = node["data"].AsArray;
				
				for (int i=0; i<dataArray.Count; ++i)
				{
					var foundNode = dataArray[i].AsObject;
					productList.Add(new CultureLandProduct(foundNode));
				}
			}
		}

		var response = new CultureLandCommandResponse(returnCode, errorMessage, productList);
		
		iapService.OnProductDetailsRecive_CultureLand(response);
	}
	public void LoginComplete(string strData)
	{
		// A limit of 2 splits only at the first '|'. For example, "item|key|x" gives "item" and
		// "key|x". Without a '|', the whole string becomes the product ID and userKey stays empty.
		string[] tmpData = strData.Split(new char[] {'|'}, 2);
		string strProductId = reqItemId;
		string userKey = string.Empty;

		if (tmpData.Length > 0)
			strProductId = tmpData[0];
		if (tmpData.Length > 1)
			userKey = tmpData[1];

		DBG.Log("[LoginComplete] Login Succeeded! continue purchase item : " + strProductId);
		// The item named by the plugin replaces the pending one.
		if (strProductId != reqItemId)
		{
			DBG.Log("[LoginComplete] Item is different. strProductId : " + strProductId + " oldItemId : " + reqItemId);
			reqItemId = strProductId;
		}
		StartCoroutine(PayAgain(userKey, strProductId));
	}
	/// <summary>
	/// Sends the user key and item to NetworkMgr and then waits 0.2 s. Nothing runs after the wait.
	/// </summary>
	public IEnumerator PayAgain(string userKey, string strProductId)
	{
		NetworkMgr.Instance.SendCultureLandUserKeyRPC(userKey, strProductId);
		yield return new WaitForSeconds(0.2f);
	}

	public void PurchaseComplete(string strParam)
	{
		Screen.orientation = oldOrientation;
		StartCoroutine(CoInitOrientation());
		if (!Screen.fullScreen)
			Screen.fullScreen = true;

		bReqWebviewStatus = false;
		// The SKU is copied before reqItemId is cleared. The clear happens even when retCode is
		// missing and nothing is reported.
		string purchaseItemId = reqItemId;
		reqItemId = string.Empty;
		strLabelPayment = "Result of payment request = " + strParam;
		strLabelQuery = string.Empty;
	
		DBG.Log("CommandComplete Response Start");
		DBG.Log(strParam);
		DBG.Log("======== end of response json ==========");
		
		JSONNode node = JSONNode.Parse(strParam);
		string returnCode = "9999";
		string errorMessage = string.Empty;
		string controlCode = string.Empty;
		string cashAmount = string.Empty;
		string safeAmount = string.Empty;

		if (node["retCode"] != null)
			returnCode = node["retCode"].Value;
		else
		{
			DBG.LogError("[CommandComplete] retCode is Empty");
			return;
		}

		if (node["errorMessage"] != null)
			errorMessage = node["errorMessage"].Value;

		if (returnCode != "0000")
		{
			// response is not OK
		}
		else {
			// Payment details are read only for "0000". Otherwise controlCode and both amounts
			// stay empty strings.
			if (node["data"] != null) {
				var productNode = node["data"].AsObject;

				controlCode = productNode["controlCode"].Value;
				cashAmount = productNode["cashAmount"].Value;
				safeAmount = productNode["safeAmount"].Value;
			}
		}
		var purchaseResponse = new CultureLandPaymentResponse(returnCode, errorMessage, controlCode, cashAmount, safeAmount, purchaseItemId);
		iapService.OnPurchaseFinishedCallback_CultureLand(purchaseResponse);
	}
	public void CallPaymentRequest(string strItemId)
	{
		// Only one payment can be in progress at a time.
		if (!string.IsNullOrEmpty(reqItemId))
		{
			DBG.Log("[CallPaymentRequest] Cant do payment now. Last payment is in progress!");
			return;
		}

		// reqItemId is set even when no plugin object is bound, and only a plugin callback clears
		// it again.
		reqItemId = strItemId;

		if(culturelandIapManager != null)
		{
			// Leaves full screen and forces portrait before getPay. PurchaseComplete later undoes
			// both.
			oldOrientation = Screen.orientation;
			Screen.fullScreen = false;
			Screen.orientation = ScreenOrientation.Portrait;

			culturelandIapManager.Call("getPay", strItemId); // Native->wide webview(Unity_android.java)->screen change occur
		}
	}
	public void CallProductRequest()
	{
		if(culturelandIapManager != null)
		{
			culturelandIapManager.Call("getProducts");
		}
	}

	/// <summary>
	/// Reports the consume straight to IAPService without calling the plugin.
	/// </summary>
	internal static void Consume(string SKU)
	{
		instance.ConsumeInternal(SKU);
	}

	public void ConsumeInternal(string SKU)
	{
		iapService.OnConsumeFinishedCallBack_CultureLand(SKU);
	}

}

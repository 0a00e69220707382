/*
 * Wraps in-app billing for Android and iOS behind one hidden MonoBehaviour that receives native
 * callbacks by name and turns them into coroutine-based request objects. Callers create a
 * RefreshRequest or PurchaseRequest and yield on its coroutine. The static coroutines send a
 * command to the store layer, then poll responseStatus each frame until one of the callback
 * methods sets it to Succeed or Error. Store state lives in static fields: products and purchases
 * in the Android and iOS inventories, the hasInit and shouldRefresh flags, and one current refresh
 * and one current purchase-or-consume request, which act as busy locks and as the targets for
 * callbacks. A refresh must finish before purchases or consumes are accepted, and a failed
 * purchase or consume forces another refresh. On Android the market type chooses between the
 * built-in billing bridge and the OneStore and CultureLand managers; the last two keep unconsumed
 * purchases in PlayerPrefs.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Globalization;

/// <summary>
/// Only the instance getter creates this component, on a GameObject whose name is the receiver name
/// handed to native code. The callback methods below are public so they can be invoked on that
/// object by name.
/// </summary>
public class IAPService : MonoBehaviour
{
    /// <summary>
    /// Field separator for every string payload the native callbacks send; parsing uses only its
    /// first character, DATA_SPLITTER[0].
    /// </summary>
    public const string DATA_SPLITTER = "|";
    public const string DATA_EOF = "endofline";

    /// <summary>
    /// Static hooks called on iPhone: _loadStore from ConnectWithIds, _consumePurchase from consume
    /// and _buyProduct from purchase.
    /// </summary>
    static void _initIOSNative( string appId ) { }
    static void _loadStore( string ids, string receiverName ) { }
    static void _restorePurchases() { }
    static void _buyProduct( string id, string payload ) { }
    static void _consumePurchase( string productId ) { }
    static void _verifyLastPurchase( string url ) { }

    /// <summary>
    /// Name given both to the GameObject created in instance and to the native connect calls, so
    /// native replies reach the callback methods on that object.
    /// </summary>
    private const string BILLING_RECEIVER_NAME = "BILLINGRECEIVER";

    private static AndroidJavaObject mMainAct;
    /// <summary>
    /// Set when instance is first built. purchase, consume and retrieveProducDetails branch on it,
    /// while ConnectWithIds reads NetworkMgr.GetMarketType() directly.
    /// </summary>
    private static eMarketType marketType;
    /// <summary>
    /// Handshake value between a waiting coroutine and a callback: the coroutine sets Waiting
    /// before sending a command and loops while it stays Waiting, and a callback writes Succeed or
    /// Error.
    /// </summary>
    public enum ResponseStatus { Waiting = 0, Succeed = 1, Error = 2 }
    /// <summary>
    /// One purchase or consume operation. isDone, isSucceeded, error and errorCode are the result
    /// the caller reads after the coroutine ends. The same object can be passed to Consume after a
    /// successful Purchase, or after it comes back inside a RefreshRequest.
    /// </summary>
    public class PurchaseRequest
    {
        public ResponseStatus responseStatus;
        public bool canceled = false;
        public bool isSucceeded = false;
        public bool isDone = false;
        public string error = null;
        public IAPErrorCode errorCode;

        /// <summary>
        /// Receipt data from the store: the purchase JSON on Android, the receipt on iOS, or the
        /// saved control code or JSON on the CultureLand and OneStore paths. signature is copied
        /// only on the Android paths.
        /// </summary>
        public string original;
        public string signature;
        public string SKU;
        public string price;
        public string devPayLoad;

        public PurchaseRequest( string product_id, string payLoad )
        {
            SKU = product_id;
            devPayLoad = payLoad;
        }

        /// <summary>
        /// Runs _Purchase on the shared instance, creating it on first use. In the editor it
        /// finishes at once with an error and returns null, so a caller yielding on the result
        /// resumes next frame with isDone already true.
        /// </summary>
        public Coroutine Purchase()
        {
            if (Application.isEditor == false)
            {
                return IAPService.instance.StartCoroutine( _Purchase( this ) );
            }
            else
            {
                isSucceeded = false;
                isDone = true;
                error = "Not available in editor";
                return null;
            }
        }

        /// <summary>
        /// Same pattern as Purchase but runs _Consume, which accepts only a request that already
        /// completed a successful purchase.
        /// </summary>
        public Coroutine Consume()
        {
            if (Application.isEditor == false)
            {
                return IAPService.instance.StartCoroutine( _Consume( this ) );
            }
            else
            {
                isSucceeded = false;
                isDone = true;
                error = "Not available in editor";
                return null;
            }
        }
    }

    /// <summary>
    /// Result of loading the store. After a successful Refresh, purchases holds one completed
    /// PurchaseRequest for each owned item found in the platform inventory.
    /// </summary>
    public class RefreshRequest
    {
        public List<PurchaseRequest> purchases = new List<PurchaseRequest>();
        public ResponseStatus responseStatus;
        public bool isSucceeded = false;
        public bool isDone = false;
        public string error = null;
        public IAPErrorCode errorCode;

        public Coroutine Refresh()
        {
            if (Application.isEditor == false)
            {
                return IAPService.instance.StartCoroutine( _RefreshStore( this ) );
            }
            else
            {
                isSucceeded = false;
                isDone = true;
                error = "Not available in editor";
                errorCode = IAPErrorCode.NotAvailableInEditor;
                return null;
            }
        }
    }

    private static IAPService _instance;
    /// <summary>
    /// Static, so the product and purchase lists survive ResetIAPService and are replaced only by
    /// the callbacks below.
    /// </summary>
    private static AndroidInventory androidInventory = new AndroidInventory();
    private static IOSInventory iosInventory = new IOSInventory();

    /// <summary>
    /// PlayerPrefs key prefixes for the CultureLand slots: slot i uses prefixCulturePid + i for the
    /// SKU and prefixCultureCode + i for the control code, with i from 0 to 9.
    /// </summary>
    private string prefixCulturePid = "CulPid";
    private string prefixCultureCode = "Culcode";

    /// <summary>
    /// OneStore purchases are saved under prefixOnePid followed by the SKU, one key per SKU.
    /// </summary>
    private string prefixOnePid = "OnePid";
    private string prefixOneTxid = "OneTxid";
    private string prefixOneReceipt = "OneReceipt";

    /// <summary>
    /// hasInit is set once the store connection step passes. shouldRefresh starts true and is set
    /// again by failed purchases, failed consumes and account changes. Together they gate _Purchase
    /// and _Consume.
    /// </summary>
    private static bool hasInit = false;
    private static bool shouldRefresh = true;
    /// <summary>
    /// Set by a callback when a purchase ends in cancel; _Purchase reads and clears it to tell
    /// UserCancel from PurchaseFail.
    /// </summary>
    private static bool purchaseUserCanceled = false;
    /// <summary>
    /// Only one refresh and one purchase or consume may run at a time. These hold the running
    /// request so callbacks, which carry no request reference, know which object to update.
    /// </summary>
    private static RefreshRequest currentRefreshRequest = null;
    private static PurchaseRequest currentPurchaseRequest = null;
    /// <summary>
    /// Product ids registered through AddProduct. ConnectWithIds sends them only while hasInit is
    /// false, so ids added after a successful connect are not sent until hasInit is cleared.
    /// </summary>
    private static List<string> SKU_List = new List<string>();

    /// <summary>
    /// Filled by onStoreCountryReceived with the upper-cased country string from the iOS layer;
    /// empty until then.
    /// </summary>
    public static string iOSStoreCountry = string.Empty;

    /// <summary>
    /// True while a refresh is still needed, including before the first successful initialization.
    /// </summary>
    public static bool ShouldRefresh
    {
        get { return shouldRefresh || !hasInit; }
    }

    /// <summary>
    /// Lazily builds the receiver object the first time any request touches it. Test mode is on for
    /// every build type except Live and Review. For the OneStore and CultureLand markets the
    /// manager is initialized here with this instance, so ConnectWithIds has nothing to connect for
    /// them.
    /// </summary>
    private static IAPService instance
    {
        get
        {
            if (_instance == null)
            {
                marketType = NetworkMgr.GetMarketType();

                var go = new GameObject( BILLING_RECEIVER_NAME );

                _instance = go.AddComponent<IAPService>();

                bool useStoreTestMode = true;
                if (NetworkMgr.buildType == eBuildType.Live || NetworkMgr.buildType == eBuildType.Review)
                {
                    useStoreTestMode = false;
                }

                if (marketType == eMarketType.OneStore)
                    OneStoreIapManager.Init( _instance, useStoreTestMode );
                else if (marketType == eMarketType.CultureLand)
                    CultureLandIapManager.Init( _instance, useStoreTestMode );
            }

            return _instance;
        }
    }

    /// <summary>
    /// Destroys the receiver object so the next access to instance builds a new one and
    /// re-initializes the market manager. The static inventories and flags are left as they are.
    /// </summary>
    public static void ResetIAPService()
    {
        if (_instance != null)
        {
            Destroy( _instance.gameObject );
            _instance = null;
        }
    }

    void Awake()
    {
        // Keeps the receiver alive across scene loads so native callbacks can still find it by
        // name after a scene change.
        DontDestroyOnLoad( gameObject );
    }

    /// <summary>
    /// Duplicate SKUs are ignored, so registering the same id twice leaves GetSKUCount unchanged.
    /// </summary>
    public static void AddProduct( string SKU )
    {
        if (!SKU_List.Contains( SKU ))
        {
            SKU_List.Add( SKU );
        }
    }

    public static int GetSKUCount()
    {
        return SKU_List.Count;
    }

    /// <summary>
    /// Loads the store in three steps: connect once, re-query products on Android when
    /// shouldRefresh is set, then copy every owned purchase from the platform inventory into
    /// request.purchases. Each exit path clears currentRefreshRequest, except the busy exit, which
    /// never took it.
    /// </summary>
    static IEnumerator _RefreshStore( RefreshRequest request )
    {
        // A second refresh while one is running fails at once with ServiceBusy instead of
        // queueing.
        if (currentRefreshRequest != null)
        {
            request.isDone = true;
            request.isSucceeded = false;
            request.error = "IAP service is busy";
            request.errorCode = IAPErrorCode.ServiceBusy;
            yield break;
        }
        else
        {
            currentRefreshRequest = request;
        }

        //setup android billing store
        if (!hasInit)
        {
            // ConnectWithIds returns false for Android markets other than PlayStore and
            // KakaoPlayStore. Those markets were set up in instance, so the store is marked
            // initialized without waiting for a setup callback.
            if (ConnectWithIds( SKU_List ))
            {
                request.responseStatus = ResponseStatus.Waiting;
                // Waits for a setup reply, such as OnBillingSetupFinishedCallback on Android or
                // onStoreDataRecived on iOS, to set the status.
                while (request.responseStatus == ResponseStatus.Waiting)
                {
                    yield return null;
                }

                if (request.responseStatus == ResponseStatus.Succeed)
                {
                    DBG.Log( "Load store succeeded" );
                    hasInit = true;
                }
                else
                {
                    request.isDone = true;
                    request.isSucceeded = false;
                    request.error = "Can not initialize store";
                    request.errorCode = IAPErrorCode.CantInitStore;
                    currentRefreshRequest = null;
                    yield break;
                }
            }
            else
            {
                hasInit = true;
            }
        }

        //retrieve all products
        if (Application.platform == RuntimePlatform.Android && shouldRefresh)
        {
            // Products are re-queried only on Android; on iOS the list loaded during connect is
            // reused. For OneStore and CultureLand, Succeed arrives only after the product
            // callback has also loaded purchases. On the built-in path it arrives through
            // OnQueryInventoryFinishedCallBack.
            request.responseStatus = ResponseStatus.Waiting;
            retrieveProducDetails();

            while (request.responseStatus == ResponseStatus.Waiting)
            {
                yield return null;
            }

            // Anything other than Error counts as success here.
            if (request.responseStatus == ResponseStatus.Error)
            {
                request.isDone = true;
                request.isSucceeded = false;
                request.error = "Refresh faild";
                request.errorCode = IAPErrorCode.CantRefresh;
                currentRefreshRequest = null;
                yield break;
            }
            else
            {
                DBG.Log( "RefreshDone" );
            }
        }

        //check product that not consumed
        shouldRefresh = false;
        // shouldRefresh has just been cleared on every platform. Each owned purchase becomes a
        // PurchaseRequest already marked done and succeeded, which is exactly the state _Consume
        // requires, so callers can consume these directly. The price comes from the matching
        // product when one exists and stays null otherwise.
        if (Application.platform == RuntimePlatform.Android)
        {
            foreach (var purchase in androidInventory.purchases)
            {
                var purchaseRequest = new PurchaseRequest( purchase.SKU, purchase.developerPayload );
                purchaseRequest.isDone = true;
                purchaseRequest.isSucceeded = true;
                purchaseRequest.original = purchase.jsonStr;
                purchaseRequest.signature = purchase.signature;
                var purchasedProduct = androidInventory.products.Find( ( obj ) => { return obj.SKU == purchase.SKU; } );
                if (purchasedProduct != null)
                {
                    purchaseRequest.price = purchasedProduct.price;
                }
                request.purchases.Add( purchaseRequest );
            }
        }
        else
        {
            foreach (var purchase in iosInventory.purchases)
            {
                var purchaseRequest = new PurchaseRequest( purchase.id, purchase.payload );
                purchaseRequest.isDone = true;
                purchaseRequest.isSucceeded = true;
                purchaseRequest.original = purchase.receipt;
                var purchasedProduct = iosInventory.products.Find( ( obj ) => { return obj.id == purchase.id; } );
                if (purchasedProduct != null)
                {
                    purchaseRequest.price = purchasedProduct.localizedPrice;
                }
                request.purchases.Add( purchaseRequest );
            }
        }

        request.isDone = true;
        request.isSucceeded = true;
        request.errorCode = IAPErrorCode.Ok;
        currentRefreshRequest = null;
    }

    /// <summary>
    /// Checks, in order, that a refresh has completed, that the SKU is among the loaded products,
    /// and that no other purchase or consume is running. Only after these checks does it take
    /// currentPurchaseRequest, so early failures leave the lock untouched.
    /// </summary>
    static IEnumerator _Purchase( PurchaseRequest request )
    {
        bool isAndroid = Application.platform == RuntimePlatform.Android;

        if (hasInit == false || shouldRefresh == true)
        {
            request.isSucceeded = false;
            request.isDone = true;
            request.error = "Refresh First";
            request.errorCode = IAPErrorCode.NotRefresh;
            yield break;
        }

        //check product exist
        if (isAndroid)
        {
            var productToBuy = androidInventory.products.Find( ( GoogleProductTemplate obj ) => { return obj.SKU == request.SKU; } );
            if (productToBuy == null)
            {
                request.isSucceeded = false;
                request.isDone = true;
                request.error = "Unavailable Product";
                request.errorCode = IAPErrorCode.NotExistProduct;
                yield break;
            }
            // The display price is copied before buying, so the caller has it even if the purchase
            // fails.
            request.price = productToBuy.price;
        }
        else
        {
            var productToBuy = iosInventory.products.Find( ( IOSProductTemplate obj ) => { return obj.id == request.SKU; } );
            if (productToBuy == null)
            {
                request.isSucceeded = false;
                request.isDone = true;
                request.error = "Unavailable Product";
                request.errorCode = IAPErrorCode.NotExistProduct;
                yield break;
            }
            request.price = productToBuy.localizedPrice;
        }

        //check need consume
        if (currentPurchaseRequest != null)
        {
            request.isDone = true;
            request.isSucceeded = false;
            request.error = "IAP service is busy";
            request.errorCode = IAPErrorCode.ServiceBusy;
            yield break;
        }
        else
        {
            currentPurchaseRequest = request;
        }
        request.responseStatus = ResponseStatus.Waiting;

        // On iPhone, any leftover purchase of the same SKU is consumed first. The consume result
        // is not checked, and the status is reset to Waiting before the real purchase starts.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            consume( request.SKU );
            while (request.responseStatus == ResponseStatus.Waiting)
            {
                yield return null;
            }
            request.responseStatus = ResponseStatus.Waiting;
        }

        //start purchase
        purchase( request.SKU, request.devPayLoad );

        // Completed by a purchase callback such as OnPurchaseFinishedCallback, onProductBought or
        // onTransactionFailed, or by their OneStore and CultureLand counterparts.
        while (request.responseStatus == ResponseStatus.Waiting)
        {
            yield return null;
        }

        // A cancel flagged by the callback gives UserCancel and clears the flag. Any other failure
        // gives PurchaseFail and sets shouldRefresh, so the next purchase or consume returns
        // NotRefresh until a refresh runs.
        if (request.responseStatus == ResponseStatus.Error)
        {
            request.isDone = true;
            request.isSucceeded = false;
            request.error = "Purchase Faild";
            if (purchaseUserCanceled == true)
            {
                request.canceled = true;
                purchaseUserCanceled = false;
                request.errorCode = IAPErrorCode.UserCancel;
            }
            else
            {
                shouldRefresh = true;
                request.errorCode = IAPErrorCode.PurchaseFail;
            }

            currentPurchaseRequest = null;
            yield break;
        }

        request.isDone = true;
        request.isSucceeded = true;
        request.errorCode = IAPErrorCode.Ok;

        currentPurchaseRequest = null;
    }

    /// <summary>
    /// Consumes a purchase the caller already holds. It uses the same currentPurchaseRequest lock
    /// as _Purchase, so a consume cannot start while a purchase is in flight, and the reverse.
    /// </summary>
    static IEnumerator _Consume( PurchaseRequest request )
    {
        if (hasInit == false || shouldRefresh == true)
        {
            request.isSucceeded = false;
            request.isDone = true;
            request.error = "Refresh First";
            request.errorCode = IAPErrorCode.NotRefresh;
            yield break;
        }

        // The request must look like a finished, successful, uncancelled purchase with no error; a
        // fresh PurchaseRequest has isDone false and is rejected. errorCode becomes
        // CantConsumeWithError only if it is still Ok, so an earlier failure's code is kept.
        if (request.canceled == true || request.isSucceeded == false || request.isDone == false || !string.IsNullOrEmpty( request.error ))
        {
            request.isSucceeded = false;
            request.isDone = true;
            request.error = "Invalid purchase";

            if (request.errorCode == IAPErrorCode.Ok)
                request.errorCode = IAPErrorCode.CantConsumeWithError;
            yield break;
        }

        // Result fields are cleared so the caller can tell this consume's outcome from the
        // purchase that filled them; the receipt fields are kept.
        request.isDone = false;
        request.isSucceeded = false;
        request.error = null;

        //check need consume
        if (currentPurchaseRequest != null)
        {
            request.isDone = true;
            request.isSucceeded = false;
            request.error = "IAP service is busy";
            request.errorCode = IAPErrorCode.ServiceBusy;
            yield break;
        }
        else
        {
            currentPurchaseRequest = request;
        }
        request.responseStatus = ResponseStatus.Waiting;

        //start cosume
        consume( request.SKU );
        // Completed by a consume reply such as OnConsumeFinishedCallBack, onConsumeFinished or the
        // OneStore and CultureLand consume handlers.
        while (request.responseStatus == ResponseStatus.Waiting)
        {
            yield return null;
        }

        // A failed consume sets shouldRefresh, so the inventory must be reloaded before another
        // purchase or consume is accepted.
        if (request.responseStatus == ResponseStatus.Error)
        {
            request.isDone = true;
            request.isSucceeded = false;
            request.error = "Consume Faild";
            request.errorCode = IAPErrorCode.ConsumeFail;
            shouldRefresh = true;
            currentPurchaseRequest = null;
            yield break;
        }

        request.isDone = true;
        request.isSucceeded = true;
        request.errorCode = IAPErrorCode.Ok;

        currentPurchaseRequest = null;
    }

    /// <summary>
    /// Joins the ids with commas, so ["a","b"] becomes "a,b", and starts the store connection with
    /// the receiver name. Returns false only on Android when the market is not PlayStore or
    /// KakaoPlayStore.
    /// </summary>
    static bool ConnectWithIds( IEnumerable<string> ids )
    {
        string serializedIds = string.Join( ",", ids.ToArray() );

        if (Application.platform == RuntimePlatform.Android)
        {
            if (NetworkMgr.GetMarketType() == eMarketType.PlayStore || NetworkMgr.GetMarketType() == eMarketType.KakaoPlayStore)
                CallBillingStaticFunction( "Billing_Connect", serializedIds, string.Empty, BILLING_RECEIVER_NAME );
            else
                return false;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _loadStore( serializedIds, BILLING_RECEIVER_NAME );
        }

        return true;
    }

    /// <summary>
    /// Starts a product query on Android only, routed by marketType; the reply arrives through the
    /// matching product-details callback.
    /// </summary>
    public static void retrieveProducDetails()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (marketType == eMarketType.OneStore)
                OneStoreIapManager.retrieveProducDetails();
            else if (marketType == eMarketType.CultureLand)
                CultureLandIapManager.retrieveProducDetails();
            else
                CallBillingStaticFunction( "Billing_RetrieveProducDetails" );
        }
    }

    /// <summary>
    /// The OneStore and CultureLand managers are called only while currentPurchaseRequest is set;
    /// the built-in bridge and iPhone are called regardless.
    /// </summary>
    public static void consume( string SKU )
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (marketType == eMarketType.OneStore)
            {
                if (currentPurchaseRequest != null)
                    OneStoreIapManager.Consume( SKU );
            }
            else if (marketType == eMarketType.CultureLand)
            {
                if (currentPurchaseRequest != null)
                    CultureLandIapManager.Consume( SKU );
            }
            else
                CallBillingStaticFunction( "Billing_Consume", SKU );
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _consumePurchase( SKU );
        }
    }

    /// <summary>
    /// Sends the buy command to the store chosen by platform and marketType. The payload defaults
    /// to empty and is passed through unchanged.
    /// </summary>
    public static void purchase( string SKU, string developerPayload = "" )
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (marketType == eMarketType.OneStore)
                OneStoreIapManager.purchase( SKU, developerPayload );
            else if (marketType == eMarketType.CultureLand)
                CultureLandIapManager.purchase( SKU, developerPayload );
            else
                CallBillingStaticFunction( "Billing_Purchase", SKU, developerPayload );
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _buyProduct( SKU, developerPayload );
        }
    }

    /// <summary>
    /// Looks up the current Unity activity and runs the named static method of the Java billing
    /// bridge on the UI thread with the given arguments. The call is posted, so it returns before
    /// the Java side runs. Exceptions raised while posting are logged and not rethrown.
    /// </summary>
    private static void CallBillingStaticFunction( string methodName, params object[] args )
    {
        try
        {
            DBG.Log( "calling : " + methodName );
            AndroidJavaClass UnityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
            AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );
            AndroidJavaClass bridge = new AndroidJavaClass( "com.android.billing.core.BillingManager" );
            activity.Call( "runOnUiThread", new AndroidJavaRunnable( () => bridge.CallStatic( methodName, args ) ) );
        }
        catch (Exception e)
        {
            DBG.Log( "Damn Exception!!" );
            DBG.LogWarning( e.Message );
        }
    }

    /// <summary>
    /// Clears hasInit and sets shouldRefresh, so the next refresh reconnects and any purchase or
    /// consume before it returns NotRefresh. The argument is ignored.
    /// </summary>
    public void OnAccountChangedCallback( string trash )
    {
        hasInit = false;
        shouldRefresh = true;
    }

    /// <summary>
    /// Parses a reply holding a response code and a message, followed on success by six purchase
    /// fields. For example "0|msg|sku|pkg|payload|order|json|sig" splits into eight parts and adds
    /// that purchase to the Android inventory. A code of -1005 sets purchaseUserCanceled, so
    /// _Purchase reports UserCancel.
    /// </summary>
    public void OnPurchaseFinishedCallback( string data )
    {
        DBG.Log( "OnPurchaseFinishedCallback : " + data );
        string[] parts = data.Split( DATA_SPLITTER[0] );
        int response = Convert.ToInt32( parts[0] );

        GooglePurchaseTemplate purchase = null;

        if (response == 0)
        {
            purchase = new GooglePurchaseTemplate();
            purchase.SKU = parts[2];
            purchase.packageName = parts[3];
            purchase.developerPayload = parts[4];
            purchase.orderId = parts[5];
            purchase.jsonStr = parts[6];
            purchase.signature = parts[7];
            androidInventory.addPurchase( purchase );
        }

        if (response == -1005)
            purchaseUserCanceled = true;

        // The request's outcome follows BillingResult.isSuccess. The receipt JSON and signature
        // are copied only when a purchase was parsed.
        BillingResult result = new BillingResult( response, parts[1], purchase );

        if (currentPurchaseRequest != null)
        {
            currentPurchaseRequest.responseStatus = result.isSuccess ? ResponseStatus.Succeed : ResponseStatus.Error;

            if (purchase != null)
            {
                currentPurchaseRequest.original = purchase.jsonStr;
                currentPurchaseRequest.signature = purchase.signature;
            }
        }
    }

    /// <summary>
    /// Same layout as the purchase reply, but on code 0 the parsed purchase is removed from the
    /// Android inventory instead of added.
    /// </summary>
    public void OnConsumeFinishedCallBack( string data )
    {
        DBG.Log( "OnConsumeFinishedCallBack : " + data );
        string[] parts = data.Split( DATA_SPLITTER[0] );
        int response = Convert.ToInt32( parts[0] );

        GooglePurchaseTemplate purchase = null;

        if (response == 0)
        {
            purchase = new GooglePurchaseTemplate();
            purchase.SKU = parts[2];
            purchase.packageName = parts[3];
            purchase.developerPayload = parts[4];
            purchase.orderId = parts[5];
            purchase.jsonStr = parts[6];
            purchase.signature = parts[7];
            androidInventory.removePurchase( purchase );
        }

        BillingResult result = new BillingResult( response, parts[1], purchase );

        if (currentPurchaseRequest != null)
        {
            currentPurchaseRequest.responseStatus = result.isSuccess ? ResponseStatus.Succeed : ResponseStatus.Error;
        }
    }

    /// <summary>
    /// Completes the connect step of _RefreshStore from the first two fields of the reply.
    /// </summary>
    public void OnBillingSetupFinishedCallback( string data )
    {
        DBG.Log( "OnBillingSetupFinishedCallback : " + data );
        string[] parts = data.Split( DATA_SPLITTER[0] );
        int response = Convert.ToInt32( parts[0] );

        BillingResult result = new BillingResult( response, parts[1] );

        if (currentRefreshRequest != null)
        {
            currentRefreshRequest.responseStatus = result.isSuccess ? ResponseStatus.Succeed : ResponseStatus.Error;
        }
    }

    /// <summary>
    /// Completes the Android product query step of _RefreshStore. The product and purchase lists
    /// themselves arrive through OnProducttDetailsRecive and OnPurchasesRecive.
    /// </summary>
    public void OnQueryInventoryFinishedCallBack( string data )
    {
        DBG.Log( "OnQueryInventoryFinishedCallBack : " + data );
        string[] parts = data.Split( DATA_SPLITTER[0] );
        int response = Convert.ToInt32( parts[0] );

        BillingResult result = new BillingResult( response, parts[1] );

        if (currentRefreshRequest != null)
        {
            currentRefreshRequest.responseStatus = result.isSuccess ? ResponseStatus.Succeed : ResponseStatus.Error;
        }
    }

    /// <summary>
    /// Replaces the Android purchase list with records of six fields each: SKU, package name,
    /// payload, order id, JSON and signature. Twelve parts give two purchases, at i = 0 and i = 6.
    /// An empty string returns before clearing, so the previous list stays.
    /// </summary>
    public void OnPurchasesRecive( string data )
    {
        DBG.Log( "OnPurchasesRecive : " + data );

        if (data.Equals( string.Empty ))
        {
            DBG.Log( "InAppPurchaseManager, no purchases avaiable" );
            return;
        }

        string[] parts = data.Split( DATA_SPLITTER[0] );
        androidInventory.purchases.Clear();

        for (int i = 0; i < parts.Length; i += 6)
        {
            GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
            purchase.SKU = parts[i];
            purchase.packageName = parts[i + 1];
            purchase.developerPayload = parts[i + 2];
            purchase.orderId = parts[i + 3];
            purchase.jsonStr = parts[i + 4];
            purchase.signature = parts[i + 5];
            androidInventory.addPurchase( purchase );
        }

        DBG.Log( "InAppPurchaseManager, tottal purchases loaded: " + androidInventory.purchases.Count );
    }

    /// <summary>
    /// Replaces the Android product list with six-field records: SKU, display price, title,
    /// description, price in micros and currency code. It does not touch currentRefreshRequest.
    /// </summary>
    public void OnProducttDetailsRecive( string data )
    {
        DBG.Log( "OnProducttDetailsRecive : " + data );

        if (data.Equals( string.Empty ))
        {
            DBG.Log( "InAppPurchaseManager, no products avaiable" );
            return;
        }

        string[] parts = data.Split( DATA_SPLITTER[0] );

        androidInventory.products.Clear();

        for (int i = 0; i < parts.Length; i += 6)
        {
            GoogleProductTemplate product = new GoogleProductTemplate();
            product.SKU = parts[i];
            product.price = parts[i + 1];
            product.title = parts[i + 2];
            product.description = parts[i + 3];

            // For example "1990000" becomes 1.99.
            product.priceNumber = float.Parse( parts[i + 4] ) * 0.000001f; //1000000 micro
            product.currencyCode = parts[i + 5];

            androidInventory.addProduct( product );
        }

        DBG.Log( "InAppPurchaseManager, total products loaded: " + androidInventory.products.Count );
    }

    /// <summary>
    /// Handles a CultureLand consume reply for one SKU. The first saved slot holding that SKU is
    /// popped from PlayerPrefs, and the matching inventory entry is rewritten from it and removed.
    /// If no slot holds the SKU, the result code is 9999 with a message. The current request is
    /// then updated from BillingResult.isSuccess.
    /// </summary>
    public void OnConsumeFinishedCallBack_CultureLand( string sku )
    {
        var paymentResponse = PopPurchase_CultureLand( sku );

        GooglePurchaseTemplate purchaseInfo = null;
        int ret = 0;
        string retMsg = string.Empty;

        if (paymentResponse != null)
        {
            purchaseInfo = androidInventory.GetPurchaseDetails( sku );

            purchaseInfo.SKU = paymentResponse.sku;
            purchaseInfo.packageName = "test";
            purchaseInfo.developerPayload = string.Empty;
            purchaseInfo.orderId = paymentResponse.controlCode;
            purchaseInfo.jsonStr = paymentResponse.controlCode; ;
            purchaseInfo.signature = paymentResponse.controlCode;

            androidInventory.removePurchase( purchaseInfo );
        }
        else
        {
            ret = 9999;
            retMsg = "Consume Product cannot found. " + sku;
        }

        BillingResult result = new BillingResult( ret, retMsg, purchaseInfo );

        if (currentPurchaseRequest != null)
        {
            currentPurchaseRequest.responseStatus = result.isSuccess ? ResponseStatus.Succeed : ResponseStatus.Error;
        }
    }

    /// <summary>
    /// Scans the ten CultureLand slots in order, removes the first one whose saved SKU equals sku,
    /// and returns it as a response with return code "0000"; returns null when none matches. With
    /// the same SKU in slots 2 and 5, slot 2 is popped first.
    /// </summary>
    private CultureLandPaymentResponse PopPurchase_CultureLand( string sku )
    {
        for (int i = 0; i < 10; ++i)
        {
            var pidKey = prefixCulturePid + i;
            var codeKey = prefixCultureCode + i;
            if (PlayerPrefs.HasKey( pidKey ))
            {
                var pid = PlayerPrefs.GetString( pidKey );
                if (pid == sku)
                {
                    var code = PlayerPrefs.GetString( codeKey );

                    CultureLandPaymentResponse response = new CultureLandPaymentResponse( "0000",
                                                                                            string.Empty, code,
                                                                                            string.Empty, string.Empty, pid );

                    PlayerPrefs.DeleteKey( pidKey );
                    PlayerPrefs.DeleteKey( codeKey );

                    DBG.Log( "[PopPurchase]product:" + pid + " poped for consume" );
                    return response;
                }
            }
        }

        return null;
    }



    /// <summary>
    /// Reads every occupied CultureLand slot without removing it. Empty slots are skipped, so the
    /// result holds zero to ten entries.
    /// </summary>
    private List<CultureLandPaymentResponse> RetrievePurchase_CultureLand()
    {
        List<CultureLandPaymentResponse> rv = new List<CultureLandPaymentResponse>();

        for (int i = 0; i < 10; ++i)
        {
            var pidKey = prefixCulturePid + i;
            var codeKey = prefixCultureCode + i;
            if (PlayerPrefs.HasKey( pidKey ))
            {
                var pid = PlayerPrefs.GetString( pidKey );
                var code = PlayerPrefs.GetString( codeKey );

                CultureLandPaymentResponse response = new CultureLandPaymentResponse( "0000",
                                                                                      string.Empty, code,
                                                                                      string.Empty, string.Empty, pid );

                rv.Add( response );

                DBG.Log( "[RetrievePurchase]product:" + pid + " added" );
            }
        }

        return rv;
    }

    /// <summary>
    /// Writes the SKU and control code into the first free slot and saves PlayerPrefs at once. When
    /// all ten slots are taken, the loop ends without saving anything.
    /// </summary>
    private void SavePurchase_CultureLand( CultureLandPaymentResponse paymentResponse )
    {
        for (int i = 0; i < 10; ++i)
        {
            var pidKey = prefixCulturePid + i;
            var codeKey = prefixCultureCode + i;

            if (!PlayerPrefs.HasKey( pidKey ))
            {
                PlayerPrefs.SetString( pidKey, paymentResponse.sku );
                PlayerPrefs.SetString( codeKey, paymentResponse.controlCode );
                PlayerPrefs.Save();

                DBG.Log( "[SavePurchase]product:" + paymentResponse.sku + " saved for consume" );
                break;
            }
        }
    }

    /// <summary>
    /// Rebuilds the Android purchase list from the saved CultureLand slots, using the control code
    /// as order id, JSON and signature. It then completes the refresh with Succeed.
    /// </summary>
    public void OnPurchasesRecive_CultureLand()
    {
        var bankCards = RetrievePurchase_CultureLand();

        androidInventory.purchases.Clear();

        for (int i = 0; i < bankCards.Count; ++i)
        {
            var card = bankCards[i];

            GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
            purchase.SKU = card.sku;
            purchase.packageName = "test";
            purchase.developerPayload = string.Empty;
            purchase.orderId = card.controlCode;
            purchase.jsonStr = card.controlCode;
            purchase.signature = card.controlCode;

            androidInventory.addPurchase( purchase );
        }

        DBG.Log( "InAppPurchaseManager for CultureLand, total purchases loaded: " + androidInventory.purchases.Count );
        if (currentRefreshRequest != null)
        {
            currentRefreshRequest.responseStatus = ResponseStatus.Succeed;
        }
    }

    /// <summary>
    /// Return code "0000" converts to 0 and is treated as a bought item. It is added to the
    /// inventory and saved to a slot, so it can be restored and consumed later. A code of 9999 sets
    /// purchaseUserCanceled.
    /// </summary>
    public void OnPurchaseFinishedCallback_CultureLand( CultureLandPaymentResponse paymentResponse )
    {
        DBG.Log( "OnPurchaseFinishedCallback_CultureLand retcode : " + paymentResponse.returnCode + " retMsg : " + paymentResponse.errorMessage );

        int response = Convert.ToInt32( paymentResponse.returnCode );

        GooglePurchaseTemplate purchase = null;

        if (response == 0)
        {
            purchase = new GooglePurchaseTemplate();
            purchase.SKU = paymentResponse.sku;
            purchase.packageName = "test";
            purchase.developerPayload = string.Empty;
            purchase.orderId = paymentResponse.controlCode;
            purchase.jsonStr = paymentResponse.controlCode;
            purchase.signature = paymentResponse.controlCode;

            androidInventory.addPurchase( purchase );

            SavePurchase_CultureLand( paymentResponse );
        }

        if (response == 9999)
            purchaseUserCanceled = true;

        BillingResult result = new BillingResult( response, paymentResponse.errorMessage, purchase );

        if (currentPurchaseRequest != null)
        {
            currentPurchaseRequest.responseStatus = result.isSuccess ? ResponseStatus.Succeed : ResponseStatus.Error;

            if (purchase != null)
            {
                currentPurchaseRequest.original = purchase.jsonStr;
                currentPurchaseRequest.signature = purchase.signature;
            }
        }
    }

    /// <summary>
    /// An empty or missing product list fails the refresh. Otherwise the products replace the
    /// Android list, with the price used both as display string and as number, and the currency
    /// fixed to "kr".
    /// </summary>
    public void OnProductDetailsRecive_CultureLand( CultureLandCommandResponse commandResponse )
    {
        DBG.Log( "OnProductDetailsRecive_CultureLand retcode : " + commandResponse.returnCode + " retMsg : " + commandResponse.returnMessage );

        if (commandResponse.cultureLandProductList == null || commandResponse.cultureLandProductList.Count <= 0)
        {
            DBG.Log( "InAppPurchaseManager, no products avaiable" );
            if (currentRefreshRequest != null)
            {
                currentRefreshRequest.responseStatus = ResponseStatus.Error;
            }
            return;
        }

        androidInventory.products.Clear();

        for (int i = 0; i < commandResponse.cultureLandProductList.Count; ++i)
        {
            CultureLandProduct cultureProduct = commandResponse.cultureLandProductList[i];

            GoogleProductTemplate product = new GoogleProductTemplate();
            product.SKU = cultureProduct.code;
            product.price = cultureProduct.price.ToString();
            product.title = cultureProduct.name;
            product.description = cultureProduct.activated;

            product.priceNumber = (float)cultureProduct.price;
            product.currencyCode = "kr";

            androidInventory.addProduct( product );
        }

        //이어서 구매한 리스트까지 가져옴
        OnPurchasesRecive_CultureLand();

        DBG.Log( "InAppPurchaseManager, total products loaded: " + androidInventory.products.Count );
    }
    /// <summary>
    /// Deletes the saved OneStore entry for sku; nothing happens if there is none.
    /// </summary>
    private void PopPurchase_OneStore( string sku )
    {
        var pidKey = prefixOnePid + sku;

        if (PlayerPrefs.HasKey( pidKey ))
        {
            PlayerPrefs.DeleteKey( pidKey );
        }
    }
    /// <summary>
    /// Returns the saved JSON for sku wrapped in a response, or null when nothing was saved.
    /// </summary>
    private OneStorePaymentResponse RetrievePurchase_OneStore( string sku )
    {
        var pidKey = prefixOnePid + sku;
        if (PlayerPrefs.HasKey( pidKey ))
        {
            var jsonStr = PlayerPrefs.GetString( pidKey );

            OneStorePaymentResponse response = new OneStorePaymentResponse( sku, jsonStr );

            return response;
        }

        return null;
    }

    /// <summary>
    /// There is one key per SKU, so a second save for the same SKU logs an error and then
    /// overwrites the first entry.
    /// </summary>
    private void SavePurchase_OneStore( string sku, string jsonStr )
    {
        var pidKey = prefixOnePid + sku;

        if (PlayerPrefs.HasKey( pidKey ))
        {
            DBG.LogError( "Duplicate purchase save occur. sku:" + sku );
        }

        PlayerPrefs.SetString( pidKey, jsonStr );
        PlayerPrefs.Save();

        DBG.Log( "[SavePurchase_OneStore]product:" + sku + " saved for consume. jsonStr:" + jsonStr );
    }

    /// <summary>
    /// Routes a OneStore command reply by its method name to the purchase-history, consume or
    /// product-info handler. Unknown names are only logged.
    /// </summary>
    public void OnOneStoreCommandResponse( OneStoreCommandResponse commandResponse )
    {
        switch (commandResponse.method)
        {
            case "request_purchase_history":
                OnPurchasesRecive_OneStore( commandResponse );
                break;
            case "change_product_properties":
                OnConsumeFinishedCallBack_OneStore( commandResponse );
                break;
            case "request_product_info":
                OnProducttDetailsRecive_OneStore( commandResponse );
                break;
            default:
                DBG.LogError( "[OnOneStoreCommandResponse] method invalid : " + commandResponse.method );
                break;
        }
    }

    /// <summary>
    /// Marks the current purchase as failed without setting purchaseUserCanceled, so _Purchase
    /// reports PurchaseFail and sets shouldRefresh.
    /// </summary>
    public void OnPurchaseFailCallback_OneStore( string productId, string original )
    {
        if (currentPurchaseRequest != null)
        {
            currentPurchaseRequest.responseStatus = ResponseStatus.Error;
        }
    }

    /// <summary>
    /// Treats the reply as a success. The purchase is added with only SKU and JSON filled, and the
    /// JSON is saved under the SKU key so the history handler can restore it later.
    /// </summary>
    public void OnPurchaseFinishedCallback_OneStore( string productId, string original )
    {
        GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
        purchase.SKU = productId;
        purchase.packageName = string.Empty;
        purchase.developerPayload = string.Empty;
        purchase.orderId = string.Empty;
        purchase.jsonStr = original;
        purchase.signature = string.Empty;
        androidInventory.addPurchase( purchase );

        SavePurchase_OneStore( productId, original );

        BillingResult result = new BillingResult( 0, string.Empty, purchase );

        if (currentPurchaseRequest != null)
        {
            currentPurchaseRequest.responseStatus = result.isSuccess ? ResponseStatus.Succeed : ResponseStatus.Error;

            if (purchase != null)
            {
                currentPurchaseRequest.original = purchase.jsonStr;
                currentPurchaseRequest.signature = purchase.signature;
            }
        }
    }

    /// <summary>
    /// Success needs return code "0000" and at least one product, and only the first product is
    /// used. Its inventory entry gets an order id built from the id and the start date, is removed,
    /// and its saved key is deleted. The status follows a BillingResult built from the numeric
    /// return code, where "0000" becomes 0.
    /// </summary>
    public void OnConsumeFinishedCallBack_OneStore( OneStoreCommandResponse commandResponse )
    {
        DBG.Log( "OnConsumeFinishedCallBack_OneStore retcode : " + commandResponse.returnCode + " retMsg : " + commandResponse.returnMessage );

        int response = Convert.ToInt32( commandResponse.returnCode );

        GooglePurchaseTemplate purchaseInfo = null;

        if (commandResponse.returnCode == "0000" &&
            commandResponse.oneStoreProductList.Count >= 1)
        {
            var retProduct = commandResponse.oneStoreProductList[0];

            purchaseInfo = androidInventory.GetPurchaseDetails( retProduct.id );
            purchaseInfo.SKU = retProduct.id;
            purchaseInfo.orderId = retProduct.id + retProduct.startDate;

            androidInventory.removePurchase( purchaseInfo );
            PopPurchase_OneStore( retProduct.id );
        }

        BillingResult result = new BillingResult( response, commandResponse.returnMessage, purchaseInfo );

        if (currentPurchaseRequest != null)
        {
            currentPurchaseRequest.responseStatus = result.isSuccess ? ResponseStatus.Succeed : ResponseStatus.Error;
        }
    }

    /// <summary>
    /// Completes the connect step for OneStore from the numeric return code, when a refresh is
    /// current.
    /// </summary>
    public void OnBillingSetupFinishedCallback_OneStore( OneStoreCommandResponse commandResponse )
    {
        DBG.Log( "OnBillingSetupFinishedCallback_OneStore retcode : " + commandResponse.returnCode + " retMsg : " + commandResponse.returnMessage );

        int response = Convert.ToInt32( commandResponse.returnCode );

        BillingResult result = new BillingResult( response, commandResponse.returnMessage );

        if (currentRefreshRequest != null)
        {
            currentRefreshRequest.responseStatus = result.isSuccess ? ResponseStatus.Succeed : ResponseStatus.Error;
        }
    }

    /// <summary>
    /// Clears the Android purchase list first, so an empty history leaves it empty and still
    /// completes the refresh with Succeed.
    /// </summary>
    public void OnPurchasesRecive_OneStore( OneStoreCommandResponse commandResponse )
    {
        DBG.Log( "OnPurchasesRecive_OneStore retcode : " + commandResponse.returnCode + " retMsg : " + commandResponse.returnMessage );

        androidInventory.purchases.Clear();

        if (commandResponse.oneStoreProductList == null || commandResponse.oneStoreProductList.Count <= 0)
        {
            DBG.Log( "[OnPurchasesRecive_OneStore], no purchases avaiable" );

            if (currentRefreshRequest != null)
            {
                currentRefreshRequest.responseStatus = ResponseStatus.Succeed;
            }

            return;
        }

        // A history entry becomes a purchase only when it is non-null, has a non-zero validity,
        // and has JSON saved locally by SavePurchase_OneStore. For example, an entry with validity
        // 1 but no saved key is skipped.
        for (int i = 0; i < commandResponse.oneStoreProductList.Count; ++i)
        {
            var retProduct = commandResponse.oneStoreProductList[i];
            if (retProduct == null)
            {
                DBG.LogError( "[OnPurchasesRecive_OneStore] retrieve product is NULL." );
                continue;
            }

            DBG.Log( "[OnPurchasesRecive_OneStore] product retrieved. id:" + retProduct.id );

            var remainConsumeCount = retProduct.validity;
            if (remainConsumeCount == 0)
            {
                continue;
            }

            DBG.Log( "[OnPurchasesRecive_OneStore] product remain cnt:" + remainConsumeCount );

            OneStorePaymentResponse response = RetrievePurchase_OneStore( retProduct.id );

            if (response == null)
            {
                continue;
            }

            GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
            purchase.SKU = retProduct.id;
            purchase.packageName = string.Empty;
            purchase.developerPayload = string.Empty;
            purchase.orderId = string.Empty;
            purchase.jsonStr = response.jsonStr;
            purchase.signature = string.Empty;

            androidInventory.addPurchase( purchase );
        }

        DBG.Log( "InAppPurchaseManager, tottal purchases loaded: " + androidInventory.purchases.Count );


        if (currentRefreshRequest != null)
        {
            currentRefreshRequest.responseStatus = ResponseStatus.Succeed;
        }
    }

    /// <summary>
    /// An empty list fails the refresh. Otherwise the products replace the Android list, and
    /// retrievePayment is called last, so the refresh completes only when the history reply reaches
    /// OnPurchasesRecive_OneStore.
    /// </summary>
    public void OnProducttDetailsRecive_OneStore( OneStoreCommandResponse commandResponse )
    {
        DBG.Log( "OnProducttDetailsRecive_OneStore retcode : " + commandResponse.returnCode + " retMsg : " + commandResponse.returnMessage );

        if (commandResponse.oneStoreProductList == null || commandResponse.oneStoreProductList.Count <= 0)
        {
            DBG.Log( "InAppPurchaseManager, no products avaiable" );

            if (currentRefreshRequest != null)
            {
                currentRefreshRequest.responseStatus = ResponseStatus.Error;
            }

            return;
        }

        androidInventory.products.Clear();

        for (int i = 0; i < commandResponse.oneStoreProductList.Count; ++i)
        {
            var retProduct = commandResponse.oneStoreProductList[i];

            GoogleProductTemplate product = new GoogleProductTemplate();
            product.SKU = retProduct.id;
            product.price = retProduct.price.ToString();
            product.title = retProduct.name;
            product.description = retProduct.kind;

            product.priceNumber = (float)retProduct.price;
            product.currencyCode = "kr";

            androidInventory.addProduct( product );
        }

        DBG.Log( "InAppPurchaseManager, total products loaded: " + androidInventory.products.Count );

        OneStoreIapManager.retrievePayment();
    }



    public void onStoreCountryReceived( string data )
    {
        iOSStoreCountry = data.ToUpper();
    }

    /// <summary>
    /// Replaces the iOS product list with six-field records: id, title, description, localized
    /// price, price and currency code, then completes the refresh step. The numeric price is parsed
    /// with the invariant culture, so "0.99" gives 0.99 whatever the device locale. An empty string
    /// fails the refresh and keeps the old list.
    /// </summary>
    public void onStoreDataRecived( string data )
    {
        if (data.Equals( string.Empty ))
        {
            DBG.Log( "InAppPurchaseManager, no products avaiable: " + iosInventory.products.Count );
            if (currentRefreshRequest != null)
            {
                currentRefreshRequest.responseStatus = ResponseStatus.Error;
            }
            return;
        }

        string[] parts = data.Split( DATA_SPLITTER[0] );
        iosInventory.ClearProducts();

        for (int i = 0; i < parts.Length; i += 6)
        {
            IOSProductTemplate product = new IOSProductTemplate();
            product.id = parts[i];
            product.title = parts[i + 1];
            product.description = parts[i + 2];
            product.localizedPrice = parts[i + 3];
            product.price = parts[i + 4];
            product.currencyCode = parts[i + 5];
            product.priceNumber = float.Parse( product.price, CultureInfo.InvariantCulture );

            iosInventory.addProduct( product );
        }

        if (currentRefreshRequest != null)
        {
            currentRefreshRequest.responseStatus = ResponseStatus.Succeed;
        }

        DBG.Log( "InAppPurchaseManager, total products loaded: " + iosInventory.products.Count );
    }

    /// <summary>
    /// Expects id, receipt and payload. The purchase always goes into the iOS inventory, but the
    /// current request is completed only when its SKU matches the id.
    /// </summary>
    public void onProductBought( string array )
    {
        string[] parts = array.Split( DATA_SPLITTER[0] );

        IOSPurchaseTemplate purchase = new IOSPurchaseTemplate();
        purchase.id = parts[0];
        purchase.receipt = parts[1];
        purchase.payload = parts[2];
        iosInventory.addPurchase( purchase );

        if (currentPurchaseRequest != null && currentPurchaseRequest.SKU == purchase.id)
        {
            currentPurchaseRequest.original = purchase.receipt;
            currentPurchaseRequest.responseStatus = ResponseStatus.Succeed;
        }
    }

    /// <summary>
    /// A first field of "0" means success, and the second field is the product id. Only the id is
    /// set on the template passed to removePurchase. The current request is updated whether or not
    /// the id matches its SKU.
    /// </summary>
    public void onConsumeFinished( string array )
    {
        string[] parts = array.Split( DATA_SPLITTER[0] );

        bool isSuccess = parts[0] == "0";
        string targetId = parts[1];

        if (isSuccess)
        {
            IOSPurchaseTemplate purchase = new IOSPurchaseTemplate();
            purchase.id = targetId;
            iosInventory.removePurchase( purchase );
        }

        if (currentPurchaseRequest != null)
        {
            currentPurchaseRequest.responseStatus = isSuccess ? ResponseStatus.Succeed : ResponseStatus.Error;
        }
    }

    /// <summary>
    /// Every transaction failure is recorded as a user cancel, so _Purchase reports UserCancel
    /// without forcing a refresh. The cancel flag is set regardless, but the status changes only
    /// when the first field matches the current SKU.
    /// </summary>
    public void onTransactionFailed( string array )
    {
        string[] parts = array.Split( DATA_SPLITTER[0] );

        DBG.Log( parts[1] );

        purchaseUserCanceled = true;

        if (currentPurchaseRequest != null && currentPurchaseRequest.SKU == parts[0])
        {
            currentPurchaseRequest.responseStatus = ResponseStatus.Error;
        }
    }

    /// <summary>
    /// Only logs the reply.
    /// </summary>
    public void onVerificationResult( string array )
    {
        DBG.Log( array );
    }

    /// <summary>
    /// Draws the Android inventory's debug view with GUILayout, so it must be called from an OnGUI
    /// pass.
    /// </summary>
    public static void GUIFunc()
    {
        if (androidInventory == null)
        {
            GUILayout.Label( "no inventory" );
            return;
        }
        androidInventory.GUIFunc();
    }
}

// Stands in for the OneStore IAP SDK and its manager. No store can be reached here, so the store
// answers as one that sells nothing and takes no payment: no products, no purchase history, every
// purchase and consume refused. No receipt is made. Its answers go to the receiver handed to Init,
// by handler name, as the native plugin sends them.
using System.Collections.Generic;
using UnityEngine;

public static class OneStoreIapManager
{
	private const string NOT_AVAILABLE_CODE = "9999";
	private const string NOT_AVAILABLE_MESSAGE = "OneStore is not available";

	private static MonoBehaviour s_Receiver;

	public static void Init(MonoBehaviour receiver, bool testMode)
	{
		s_Receiver = receiver;
	}

	public static void retrieveProducDetails()
	{
		SendCommandResponse("request_product_info");
	}

	public static void retrievePayment()
	{
		SendCommandResponse("request_purchase_history");
	}

	public static void purchase(string sku, string developerPayload)
	{
		((dynamic)s_Receiver).OnPurchaseFailCallback_OneStore(sku, string.Empty);
	}

	public static void Consume(string sku)
	{
		SendCommandResponse("change_product_properties");
	}

	private static void SendCommandResponse(string method)
	{
		var response = new OneStoreCommandResponse(method, NOT_AVAILABLE_CODE, NOT_AVAILABLE_MESSAGE, new List<OneStoreProduct>());
		((dynamic)s_Receiver).OnOneStoreCommandResponse(response);
	}
}

// Stands in for the store billing plugin's GooglePurchaseTemplate: one purchase as the Android
// store reports it.
public class GooglePurchaseTemplate
{
	public string SKU;
	public string packageName;
	public string developerPayload;
	public string orderId;
	public string jsonStr;
	public string signature;
}

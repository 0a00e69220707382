// Stands in for the OneStore IAP SDK's payment answer: the SKU and the purchase JSON the store
// gave for it.
public class OneStorePaymentResponse
{
	public OneStorePaymentResponse(string sku, string jsonStr)
	{
		this.sku = sku;
		this.jsonStr = jsonStr;
	}

	public string sku { get; private set; }
	public string jsonStr { get; private set; }
}

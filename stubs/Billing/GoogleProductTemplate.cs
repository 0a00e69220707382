// Stands in for the store billing plugin's GoogleProductTemplate: one product as the Android
// store lists it.
public class GoogleProductTemplate
{
	public string SKU;
	public string price;
	public string title;
	public string description;
	public float priceNumber;
	public string currencyCode;
}

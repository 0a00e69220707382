// Stands in for the store billing plugin's IOSProductTemplate: one product as the iOS store
// lists it.
public class IOSProductTemplate
{
	public string id;
	public string title;
	public string description;
	public string localizedPrice;
	public string price;
	public string currencyCode;
	public float priceNumber;
}

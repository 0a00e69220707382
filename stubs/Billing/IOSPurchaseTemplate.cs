// Stands in for the store billing plugin's IOSPurchaseTemplate: one purchase as the iOS store
// reports it.
public class IOSPurchaseTemplate
{
	public string id;
	public string receipt;
	public string payload;
}

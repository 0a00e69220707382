// Stands in for the OneStore IAP SDK's product record, one entry of a command answer's product
// list.
public class OneStoreProduct
{
	public string id;
	public string name;
	public string kind;
	public int price;
	public int validity;
	public string startDate;
}

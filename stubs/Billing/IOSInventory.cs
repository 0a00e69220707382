// Stands in for the store billing plugin's IOSInventory: the iOS store's products and purchases,
// one of each per id.
using System.Collections.Generic;

public class IOSInventory
{
	public List<IOSProductTemplate> products = new List<IOSProductTemplate>();
	public List<IOSPurchaseTemplate> purchases = new List<IOSPurchaseTemplate>();

	public void addProduct(IOSProductTemplate product)
	{
		products.RemoveAll(p => p.id == product.id);
		products.Add(product);
	}

	public void addPurchase(IOSPurchaseTemplate purchase)
	{
		purchases.RemoveAll(p => p.id == purchase.id);
		purchases.Add(purchase);
	}

	public void removePurchase(IOSPurchaseTemplate purchase)
	{
		purchases.RemoveAll(p => p.id == purchase.id);
	}

	public void ClearProducts()
	{
		products.Clear();
	}
}

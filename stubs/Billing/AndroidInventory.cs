// Stands in for the store billing plugin's AndroidInventory: the Android store's products and
// purchases, one of each per SKU.
using System.Collections.Generic;
using UnityEngine;

public class AndroidInventory
{
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();

	public void addProduct(GoogleProductTemplate product)
	{
		products.RemoveAll(p => p.SKU == product.SKU);
		products.Add(product);
	}

	public void addPurchase(GooglePurchaseTemplate purchase)
	{
		purchases.RemoveAll(p => p.SKU == purchase.SKU);
		purchases.Add(purchase);
	}

	public void removePurchase(GooglePurchaseTemplate purchase)
	{
		purchases.RemoveAll(p => p.SKU == purchase.SKU);
	}

	public GooglePurchaseTemplate GetPurchaseDetails(string SKU)
	{
		return purchases.Find(p => p.SKU == SKU);
	}

	public void GUIFunc()
	{
		foreach (GoogleProductTemplate product in products)
			GUILayout.Label("product : " + product.SKU + " " + product.price);
		foreach (GooglePurchaseTemplate purchase in purchases)
			GUILayout.Label("purchase : " + purchase.SKU + " " + purchase.orderId);
	}
}

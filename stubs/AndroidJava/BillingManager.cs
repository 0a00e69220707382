// Stands in for the store billing plugin's Java class com.android.billing.core.BillingManager, which the game calls
// through the engine's Java bridge (IAPService.CallBillingStaticFunction). No store is here: it is set up with no
// products on sale and no purchases kept, and it refuses every purchase, so nothing is ever paid. It answers as the
// plugin does, with UnityPlayer.UnitySendMessage to the receiver that Billing_Connect names
// ("code|message": 0 is success, 4 an item that is not on sale, 8 an item not owned).
using com.unity3d.player;

namespace com.android.billing.core
{
	public static class BillingManager
	{
		static string s_Receiver;

		public static void Billing_Connect(string productIds, string publicKey, string receiverName)
		{
			s_Receiver = receiverName;
			UnityPlayer.UnitySendMessage(s_Receiver, "OnBillingSetupFinishedCallback", "0|Setup successful");
		}

		public static void Billing_RetrieveProducDetails()
		{
			UnityPlayer.UnitySendMessage(s_Receiver, "OnProducttDetailsRecive", string.Empty);
			UnityPlayer.UnitySendMessage(s_Receiver, "OnPurchasesRecive", string.Empty);
			UnityPlayer.UnitySendMessage(s_Receiver, "OnQueryInventoryFinishedCallBack", "0|Inventory refreshed");
		}

		public static void Billing_Purchase(string sku, string developerPayload)
		{
			UnityPlayer.UnitySendMessage(s_Receiver, "OnPurchaseFinishedCallback", "4|Item unavailable");
		}

		public static void Billing_Consume(string sku)
		{
			UnityPlayer.UnitySendMessage(s_Receiver, "OnConsumeFinishedCallBack", "8|Item not owned");
		}
	}
}

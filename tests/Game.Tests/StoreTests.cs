using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The store as the game reaches it: IAPService calls the billing plugin through the engine's Java bridge and the
	// plugin answers the game's receiver (BILLINGRECEIVER). Nothing is on sale here and nothing is ever paid.
	public class StoreTests
	{
		[Fact]
		public void TheStoreRefreshEndsAndAGemPurchaseIsRefused()
		{
			// the refresh that NetworkMgr.CoIAPRefresh runs, then the purchase of CoIAPPurchase
			IAPService.AddProduct("gem3300");
			IAPService.RefreshRequest refresh = new IAPService.RefreshRequest();
			refresh.Refresh();
			Assert.True(TestGame.RunUntil(() => refresh.isDone));
			Assert.True(refresh.isSucceeded);
			Assert.Empty(refresh.purchases);
			Assert.False(IAPService.ShouldRefresh);

			IAPService.PurchaseRequest purchase = new IAPService.PurchaseRequest("gem3300", "payload");
			purchase.Purchase();
			Assert.True(TestGame.RunUntil(() => purchase.isDone));
			Assert.False(purchase.isSucceeded);
			Assert.Equal(IAPErrorCode.NotExistProduct, purchase.errorCode);
			Assert.Null(purchase.original);
		}
	}
}

// Stand-in for the Prime31 Google Play billing plug-in (namespace Prime31): answers unpaid unless a test's own call sets billingSupported, products and purchasesSucceed.
using System;
using System.Collections.Generic;
#pragma warning disable CS0414 // events raised only where the stand-in answers

namespace Prime31
{
	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased, Canceled, Refunded }

		public string productId { get; set; }
		public string originalJson { get; set; }
		public GooglePurchaseState purchaseState { get; set; }
		public long purchaseTime { get; set; }
	}

	public class GoogleSkuInfo
	{
		public string productId { get; set; }
		public string title { get; set; }
		public string price { get; set; }
		public string description { get; set; }
	}

	public class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		const string unavailable = "billing not available";
		const int billingUnavailable = 3;

		internal static void Init()
		{
			if (GoogleIAB.billingSupported) billingSupportedEvent?.Invoke();
			else billingNotSupportedEvent?.Invoke(unavailable);
		}

		internal static void Query(string[] skus)
		{
			if (!GoogleIAB.billingSupported)
			{
				queryInventoryFailedEvent?.Invoke(unavailable);
				return;
			}
			var asked = new List<string>(skus);
			// The purchase list is always empty, so nothing reads as already owned, unlike the
			// real plug-in, which returns the account's purchases.
			queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), GoogleIAB.products.FindAll(p => asked.Contains(p.productId)));
		}

		internal static void Purchase(string sku)
		{
			// This stub answers purchases and consumptions at once, inside the call, and never
			// raises purchaseCompleteAwaitingVerificationEvent, whereas the real plug-in answers
			// later, after the store's own flow.
			if (GoogleIAB.purchasesSucceed) purchaseSucceededEvent?.Invoke(Bought(sku));
			else purchaseFailedEvent?.Invoke(unavailable, billingUnavailable);
		}

		internal static void Consume(string sku)
		{
			if (GoogleIAB.purchasesSucceed) consumePurchaseSucceededEvent?.Invoke(Bought(sku));
			else consumePurchaseFailedEvent?.Invoke(unavailable);
		}

		static GooglePurchase Bought(string sku)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			return new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased, purchaseTime = now, originalJson = "{\"productId\":\"" + sku + "\",\"purchaseTime\":" + now + "}" };
		}

		// Player.Reset: the destroyed scene's handlers go.
		internal static void Clear()
		{
			billingSupportedEvent = null;
			billingNotSupportedEvent = null;
			queryInventorySucceededEvent = null;
			queryInventoryFailedEvent = null;
			purchaseCompleteAwaitingVerificationEvent = null;
			purchaseSucceededEvent = null;
			purchaseFailedEvent = null;
			consumePurchaseSucceededEvent = null;
			consumePurchaseFailedEvent = null;
		}
	}

	public class GoogleIAB
	{
		// Set only by a test's own call; Player.Reset puts them back to unpaid.
		public static bool billingSupported;
		public static List<GoogleSkuInfo> products = new List<GoogleSkuInfo>();
		public static bool purchasesSucceed;

		public static void init(string publicKey) { GoogleIABManager.Init(); }
		/// <summary>
		/// The setting is ignored in this stub, because purchases are never checked against a
		/// signature.
		/// </summary>
		public static void setAutoVerifySignatures(bool shouldVerify) { }
		public static void queryInventory(string[] skus) { GoogleIABManager.Query(skus); }
		public static void purchaseProduct(string sku) { GoogleIABManager.Purchase(sku); }
		public static void consumeProduct(string sku) { GoogleIABManager.Consume(sku); }

		internal static void Reset()
		{
			billingSupported = false;
			products = new List<GoogleSkuInfo>();
			purchasesSucceed = false;
			GoogleIABManager.Clear();
		}
	}
}

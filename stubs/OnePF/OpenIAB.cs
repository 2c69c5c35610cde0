// Stand-in for OpenIAB (OnePF in-app billing): an unpaid store — billing is supported, the inventory is empty, and every purchase fails as cancelled by the user unless a test has called OpenIAB.MarkPaidForTest for that SKU; answers come at once through OpenIABEventManager's events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public enum OptionsVerifyMode { VERIFY_EVERYTHING }

	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public string[] availableStoreNames;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public class Purchase
	{
		public Purchase(string sku, string developerPayload)
		{
			Sku = sku;
			DeveloperPayload = developerPayload;
		}

		public string Sku { get; private set; }
		public string DeveloperPayload { get; private set; }

		public override string ToString() { return "Purchase(sku '" + Sku + "', payload '" + DeveloperPayload + "')"; }
	}

	public class Inventory
	{
		readonly List<Purchase> m_Purchases;

		internal Inventory(List<Purchase> purchases) { m_Purchases = purchases; }

		public List<Purchase> GetAllPurchases() { return new List<Purchase>(m_Purchases); }
	}

	public class OpenIABEventManager : MonoBehaviour
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;
		public static event Action<string> transactionRestoredEvent;
		public static event Action restoreSucceededEvent;
		public static event Action<string> restoreFailedEvent;

		internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
		internal static void QueryInventorySucceeded(Inventory inventory) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(inventory); }
		internal static void PurchaseSucceeded(Purchase purchase) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
		internal static void PurchaseFailed(int errorCode, string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(errorCode, error); }
		internal static void ConsumeSucceeded(Purchase purchase) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); }
		internal static void ConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
	}

	public static class OpenIAB
	{
		// Google Play billing response codes, as the scripts read them.
		const int USER_CANCELED = 1;
		const int ITEM_ALREADY_OWNED = 7;

		static readonly Dictionary<string, string> s_StoreSkus = new Dictionary<string, string>();
		static readonly HashSet<string> s_PaidForTest = new HashSet<string>();
		static readonly List<Purchase> s_Owned = new List<Purchase>();

		static void Log(string message) { Debug.Log("OpenIAB: " + message); }

		/// <summary>
		/// The store name is ignored, so one table serves every store and a later mapping of the
		/// same SKU replaces the earlier one; the plugin keeps a mapping for each store.
		/// </summary>
		public static void mapSku(string sku, string storeName, string storeSku) { s_StoreSkus[sku] = storeSku; }

		/// <summary>
		/// The options are never read here; the plugin uses them to choose a store and to check
		/// purchase signatures with the store keys.
		/// </summary>
		public static void init(Options options)
		{
			Log("init (" + s_StoreSkus.Count + " SKUs mapped): billing supported");
			OpenIABEventManager.BillingSupported();
		}

		/// <summary>
		/// Only logs; the plugin releases its connection to the billing service.
		/// </summary>
		public static void unbindService() { Log("unbindService"); }

		public static void queryInventory() { queryInventory(null); }

		/// <summary>
		/// The SKU list is ignored; the inventory holds only purchases owned in this run and
		/// carries no product details.
		/// </summary>
		public static void queryInventory(string[] skus)
		{
			Log("queryInventory: " + s_Owned.Count + " owned");
			OpenIABEventManager.QueryInventorySucceeded(new Inventory(new List<Purchase>(s_Owned)));
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (FindOwned(sku) != null)
			{
				Log("purchaseProduct " + sku + ": already owned");
				OpenIABEventManager.PurchaseFailed(ITEM_ALREADY_OWNED, "Item Already Owned");
			}
			else if (IsPaid(sku))
			{
				Log("purchaseProduct " + sku + ": paid");
				Purchase purchase = new Purchase(sku, developerPayload);
				s_Owned.Add(purchase);
				OpenIABEventManager.PurchaseSucceeded(purchase);
			}
			else
			{
				Log("purchaseProduct " + sku + ": cancelled by the user");
				OpenIABEventManager.PurchaseFailed(USER_CANCELED, "User canceled");
			}
		}

		/// <summary>
		/// An owned purchase is matched by SKU alone, so any Purchase object with that SKU consumes
		/// it; the store identifies a purchase by its token.
		/// </summary>
		public static void consumeProduct(Purchase purchase)
		{
			Purchase owned = FindOwned(purchase.Sku);
			if (owned != null)
			{
				Log("consumeProduct " + purchase.Sku);
				s_Owned.Remove(owned);
				OpenIABEventManager.ConsumeSucceeded(purchase);
			}
			else
			{
				Log("consumeProduct " + purchase.Sku + ": not owned");
				OpenIABEventManager.ConsumeFailed("Item not owned: " + purchase.Sku);
			}
		}

		// Test only: purchases of this SKU (the game's SKU or its store SKU) go through from now on.
		public static void MarkPaidForTest(string sku) { s_PaidForTest.Add(sku); }

		// Test only: forgets paid marks, owned items and SKU mappings.
		public static void ResetForTest()
		{
			s_PaidForTest.Clear();
			s_Owned.Clear();
			s_StoreSkus.Clear();
		}

		static bool IsPaid(string sku)
		{
			string storeSku;
			return s_PaidForTest.Contains(sku) || (s_StoreSkus.TryGetValue(sku, out storeSku) && s_PaidForTest.Contains(storeSku));
		}

		static Purchase FindOwned(string sku) { return s_Owned.Find(p => p.Sku == sku); }
	}
}

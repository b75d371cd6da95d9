// Stand-in for the Soomla store SDK: the catalogue, virtual-currency purchases, persistent balances; the market answers unpaid.
using System;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
	}

	public class VirtualItem
	{
		public string ID;
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency (string itemId) { ID = itemId; }
	}

	public class PurchaseWithMarket
	{
		public string productId;
		public PurchaseWithMarket (string productId) { this.productId = productId; }
	}

	public class PurchaseWithVirtualItem
	{
		public string targetItemId;
		public int amount;
		public PurchaseWithVirtualItem (string targetItemId, int amount) { this.targetItemId = targetItemId; this.amount = amount; }
	}

	public class PurchasableVirtualItem : VirtualItem
	{
		public object PurchaseType;
	}

	public class VirtualGood : PurchasableVirtualItem
	{
	}

	/// <summary>A good bought once and kept: its balance is never above 1.</summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG (string itemId, object purchaseType) { ID = itemId; PurchaseType = purchaseType; }
	}

	public class InsufficientFundsException : Exception
	{
		public InsufficientFundsException (string itemId) : base ("Not enough to buy " + itemId) { }
	}

	public static class StoreEvents
	{
		public static event Action OnSoomlaStoreInitialized, OnRestoreTransactionsStarted;
		public static event Action<PurchasableVirtualItem> OnItemPurchaseStarted, OnMarketPurchaseCancelled;
		public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static event Action<int> OnUnexpectedStoreError;
		public static event Action<bool> OnRestoreTransactionsFinished;
		public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;

		internal static void SoomlaStoreInitialized () => OnSoomlaStoreInitialized?.Invoke ();
		internal static void ItemPurchaseStarted (PurchasableVirtualItem item) => OnItemPurchaseStarted?.Invoke (item);
		internal static void ItemPurchased (PurchasableVirtualItem item) => OnItemPurchased?.Invoke (item, "");
		internal static void MarketPurchaseCancelled (PurchasableVirtualItem item) => OnMarketPurchaseCancelled?.Invoke (item);
		internal static void RestoreTransactionsStarted () => OnRestoreTransactionsStarted?.Invoke ();
		internal static void RestoreTransactionsFinished (bool success) => OnRestoreTransactionsFinished?.Invoke (success);
		internal static void CurrencyBalanceChanged (VirtualCurrency c, int balance, int added) => OnCurrencyBalanceChanged?.Invoke (c, balance, added);
	}

	public static class SoomlaStore
	{
		internal static IStoreAssets assets;
		/// <summary>Set only by a test: the market then answers a purchase as paid.</summary>
		public static bool MarketAnswersPaid;

		public static bool Initialized => assets != null;

		public static void Initialize (IStoreAssets storeAssets)
		{
			assets = storeAssets;
			StoreEvents.SoomlaStoreInitialized ();
		}

		/// <summary>
		/// Asks nothing of the market and always reports success, unlike Soomla, which restores
		/// from the platform store.
		/// </summary>
		public static void RestoreTransactions ()
		{
			StoreEvents.RestoreTransactionsStarted ();
			Console.WriteLine ("store restore: nothing bought");
			StoreEvents.RestoreTransactionsFinished (true);
		}
	}

	public static class StoreInventory
	{
		static string Key (string itemId) => "soomla.balance." + itemId;

		static VirtualItem Find (string itemId) => (VirtualItem)Assets ().GetCurrencies ().FirstOrDefault (c => c.ID == itemId)
			?? Assets ().GetGoods ().FirstOrDefault (g => g.ID == itemId) ?? throw new ArgumentException ("Unknown item " + itemId);

		static IStoreAssets Assets () => SoomlaStore.assets ?? throw new InvalidOperationException ("The store is not initialized");

		/// <summary>
		/// An unknown id gives 0 here without any catalogue check, whereas Soomla throws
		/// VirtualItemNotFoundException.
		/// </summary>
		public static int GetItemBalance (string itemId) => PlayerPrefs.GetInt (Key (itemId));

		public static void GiveItem (string itemId, int amount)
		{
			VirtualItem item = Find (itemId);
			int balance = GetItemBalance (itemId) + amount;
			if (item is LifetimeVG)
				balance = Math.Min (balance, 1);
			PlayerPrefs.SetInt (Key (itemId), balance);
			if (item is VirtualCurrency c)
				StoreEvents.CurrencyBalanceChanged (c, balance, amount);
		}

		public static void BuyItem (string itemId)
		{
			PurchasableVirtualItem item = (PurchasableVirtualItem)Find (itemId);
			if (item.PurchaseType is PurchaseWithVirtualItem price) {
				if (GetItemBalance (price.targetItemId) < price.amount)
					throw new InsufficientFundsException (itemId);
				StoreEvents.ItemPurchaseStarted (item);
				GiveItem (price.targetItemId, -price.amount);
				GiveItem (itemId, 1);
				Console.WriteLine ("store bought " + itemId);
				StoreEvents.ItemPurchased (item);
			} else {
				StoreEvents.ItemPurchaseStarted (item);
				// Completes or cancels at once based on a test flag, whereas Soomla opens the
				// platform billing flow and answers later.
				if (SoomlaStore.MarketAnswersPaid) {
					GiveItem (itemId, 1);
					Console.WriteLine ("store bought " + itemId);
					StoreEvents.ItemPurchased (item);
				} else {
					Console.WriteLine ("store cancelled " + itemId);
					StoreEvents.MarketPurchaseCancelled (item);
				}
			}
		}
	}
}

// Stand-in for the Soomla store library (namespace Soomla.Store) and the app store's billing behind it.
// Only the members the game calls: a catalogue (IStoreAssets) is handed to the store, items are bought
// by their id through their purchase type, and a paid currency pack raises its currency's balance.
// The billing stand-in answers unpaid; only a test's own call makes it pay.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
		NonConsumableItem[] GetNonConsumableItems();
	}

	public class VirtualItem
	{
		public string Name, Description, ItemId;

		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}

		public string ID { get { return ItemId; } }
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) {}
	}

	public class VirtualCategory {}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}

		/// <summary>Hands the bought item to the player.</summary>
		internal virtual void Give() {}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {}
	}

	public class NonConsumableItem : PurchasableVirtualItem
	{
		public NonConsumableItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}

		internal override void Give() { StoreInventory.GiveCurrency(CurrencyItemId, CurrencyAmount); }
	}

	public class MarketItem
	{
		public enum Consumable { NONCONSUMABLE, CONSUMABLE }

		public string ProductId;
		public Consumable consumable;
		public double Price;

		public MarketItem(string productId, Consumable consumable, double price)
		{
			ProductId = productId;
			this.consumable = consumable;
			Price = price;
		}
	}

	public abstract class PurchaseType
	{
		internal abstract void Buy(PurchasableVirtualItem item);
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price) : this(new MarketItem(productId, MarketItem.Consumable.CONSUMABLE, price)) {}
		public PurchaseWithMarket(MarketItem marketItem) { MarketItem = marketItem; }

		internal override void Buy(PurchasableVirtualItem item)
		{
			if (Billing.Purchase(MarketItem)) item.Give();
		}
	}

	/// <summary>Stand-in for the app store's billing: no payment is ever taken here.</summary>
	public static class Billing
	{
		/// <summary>Only a test sets this, to play a purchase that the app store completed.</summary>
		public static bool paysForTests;
		public static readonly List<string> asked = new List<string>();

		internal static bool Purchase(MarketItem item)
		{
			asked.Add(item.ProductId);
			return paysForTests;
		}
	}

	public static class SoomlaStore
	{
		internal static IStoreAssets assets;

		public static bool Initialized { get { return assets != null; } }
		public static void Initialize(IStoreAssets storeAssets) { assets = storeAssets; }
	}

	public static class StoreEvents
	{
		/// <summary>A currency's balance changed: the currency, its new balance and the amount added.</summary>
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate {};
	}

	public static class StoreInventory
	{
		static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

		public static void BuyItem(string itemId)
		{
			if (SoomlaStore.assets == null) throw new InvalidOperationException("The store was not initialized");
			List<PurchasableVirtualItem> items = new List<PurchasableVirtualItem>(SoomlaStore.assets.GetCurrencyPacks());
			items.AddRange(SoomlaStore.assets.GetGoods());
			items.AddRange(SoomlaStore.assets.GetNonConsumableItems());
			PurchasableVirtualItem item = items.Find(i => i.ItemId == itemId);
			if (item == null) throw new ArgumentException("No item with id " + itemId);
			item.PurchaseType.Buy(item);
		}

		internal static void GiveCurrency(string currencyItemId, int amount)
		{
			VirtualCurrency currency = Array.Find(SoomlaStore.assets.GetCurrencies(), c => c.ItemId == currencyItemId);
			if (currency == null) throw new ArgumentException("No currency with id " + currencyItemId);
			int balance;
			balances.TryGetValue(currencyItemId, out balance);
			balances[currencyItemId] = balance + amount;
			StoreEvents.OnCurrencyBalanceChanged(currency, balance + amount, amount);
		}
	}
}

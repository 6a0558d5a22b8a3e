// Stand-in for the Soomla store (billing): catalog, in-memory balances and events; buying is never paid here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla
{
    public static class SoomlaUtils
    {
        public static void LogDebug(string tag, string message) { Debug.Log("SOOMLA " + tag + ": " + message); }
        public static void LogError(string tag, string message) { Debug.LogError("SOOMLA " + tag + ": " + message); }
    }
}

namespace Soomla.Store
{
    public static class StoreEvents
    {
        public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static event Action OnSoomlaStoreInitialized;
        public static event Action<PurchasableVirtualItem, string> OnItemPurchased;

        internal static void GoodBalanceChanged(VirtualGood good, int balance, int added) { OnGoodBalanceChanged?.Invoke(good, balance, added); }
        internal static void StoreInitialized() { OnSoomlaStoreInitialized?.Invoke(); }
        internal static void ItemPurchased(PurchasableVirtualItem item, string payload) { OnItemPurchased?.Invoke(item, payload); }

        internal static void ResetStandIn()
        {
            OnGoodBalanceChanged = null; OnSoomlaStoreInitialized = null; OnItemPurchased = null;
        }
    }

    public static class StoreInfo
    {
        public static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();
        static List<VirtualGood> goods = new List<VirtualGood>();

        internal static void Load(IStoreAssets assets)
        {
            Currencies = new List<VirtualCurrency>(assets.GetCurrencies());
            goods = new List<VirtualGood>(assets.GetGoods());
            SoomlaUtils.LogDebug("StoreInfo", "catalog: " + goods.Count + " goods, " + Currencies.Count + " currencies, "
                + assets.GetCategories().Length + " categories");
        }

        internal static VirtualItem Find(string itemId)
        {
            foreach (VirtualGood good in goods) if (good.ID == itemId) return good;
            foreach (VirtualCurrency currency in Currencies) if (currency.ID == itemId) return currency;
            SoomlaUtils.LogError("StoreInfo", "no item with id " + itemId);
            return null;
        }

        /// <summary>The good sold on the market under that product id, or null.</summary>
        public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId)
        {
            foreach (VirtualGood good in goods)
                if (good.PurchaseType is PurchaseWithMarket market && market.MarketItem.ProductId == productId) return good;
            SoomlaUtils.LogError("StoreInfo", "no item with product id " + productId);
            return null;
        }

        internal static void ResetStandIn()
        {
            Currencies = new List<VirtualCurrency>();
            goods = new List<VirtualGood>();
        }
    }

    public static class StoreInventory
    {
        static Dictionary<string, int> balances = new Dictionary<string, int>();

        /// <summary>
        /// An unknown id logs an error and yields 0 here, whereas Soomla's StoreInventory throws
        /// VirtualItemNotFoundException.
        /// </summary>
        public static int GetItemBalance(string itemId)
        {
            int balance;
            return StoreInfo.Find(itemId) != null && balances.TryGetValue(itemId, out balance) ? balance : 0;
        }

        public static void GiveItem(string itemId, int amount) { Change(itemId, amount); }

        public static void TakeItem(string itemId, int amount) { Change(itemId, -amount); }

        static void Change(string itemId, int amount)
        {
            VirtualItem item = StoreInfo.Find(itemId);
            if (item == null) return;
            int old = GetItemBalance(itemId);
            int balance = Math.Max(0, old + amount);
            if (item is LifetimeVG) balance = Math.Min(1, balance);
            balances[itemId] = balance;
            // Only goods raise an event here; for a currency Soomla raises
            // OnCurrencyBalanceChanged, which this class does not have.
            if (item is VirtualGood good) StoreEvents.GoodBalanceChanged(good, balance, balance - old);
        }

        /// <summary>Unpaid: there is no market here, so nothing is granted and OnItemPurchased is not raised.</summary>
        public static void BuyItem(string itemId)
        {
            SoomlaUtils.LogDebug("StoreInventory", "purchase of " + itemId + " requested; no market here, nothing granted");
        }

        internal static void ResetStandIn() { balances.Clear(); }
    }

    public static class SoomlaStore
    {
        /// <summary>Reads the catalog (goods, currencies, categories), then raises OnSoomlaStoreInitialized.</summary>
        public static void Initialize(IStoreAssets assets)
        {
            StoreInfo.Load(assets);
            SoomlaUtils.LogDebug("SoomlaStore", "initialized");
            StoreEvents.StoreInitialized();
        }

        public static void RestoreTransactions()
        {
            SoomlaUtils.LogDebug("SoomlaStore", "restore transactions: no market here, nothing restored");
        }

        /// <summary>
        /// For tests only: the market's approval of a purchase, which this stand-in never gives by itself.
        /// Gives the item, as Soomla does on a paid purchase, then raises OnItemPurchased.
        /// </summary>
        public static void CompletePurchase(string itemId)
        {
            if (!(StoreInfo.Find(itemId) is PurchasableVirtualItem item)) return;
            StoreInventory.GiveItem(itemId, 1);
            StoreEvents.ItemPurchased(item, "");
        }
    }
}

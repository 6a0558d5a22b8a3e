// Stand-in for the Soomla store (billing): the catalog's item, category and purchase-type classes.
using System.Collections.Generic;
using System.Globalization;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCategory[] GetCategories();
    }

    public abstract class VirtualItem
    {
        public string Name, Description, ID;
        public string ItemId { get { return ID; } }

        protected VirtualItem(string name, string description, string itemId)
        {
            Name = name; Description = description; ID = itemId;
        }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;

        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
            // The market shows the good's own description.
            if (purchaseType is PurchaseWithMarket market) market.MarketItem.MarketDescription = description;
        }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    /// <summary>Owned once: its balance is 0 or 1.</summary>
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    /// <summary>Only named by the catalog, which sells none.</summary>
    public class VirtualCurrencyPack { }

    public class VirtualCategory
    {
        public string Name;
        /// <summary>The very list handed to the constructor, so changes to it are the category's.</summary>
        public List<string> GoodItemIds;

        public VirtualCategory(string name, List<string> goodItemIds)
        {
            Name = name; GoodItemIds = goodItemIds;
        }
    }

    public abstract class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType
    {
        public MarketItem MarketItem;

        public PurchaseWithMarket(string productId, double price)
        {
            // The price string is built here in dollars from price; Soomla fills
            // MarketPriceAndCurrency with the market's localized price once market items are
            // refreshed.
            MarketItem = new MarketItem { ProductId = productId, Price = price,
                MarketPriceAndCurrency = "$" + price.ToString("0.00", CultureInfo.InvariantCulture) };
        }
    }

    public class MarketItem
    {
        public string ProductId, MarketPriceAndCurrency, MarketDescription;
        public double Price;
    }
}

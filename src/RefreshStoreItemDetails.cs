/*
 * At startup, fills a store item's title, optional description and price from Soomla store data
 * for the configured product id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class RefreshStoreItemDetails : MonoBehaviour
{
    public string id = "item_id";
    void Start()
    {
        var thisItem = Soomla.Store.StoreInfo.GetPurchasableItemWithProductId(id);
        // The cast throws if the item is not bought through the market.
        var thisMarket = ((Soomla.Store.PurchaseWithMarket)thisItem.PurchaseType).MarketItem;

        transform.Find("StoreItemTitle").GetComponent<Text>().text = thisItem.Name;

        if (transform.Find("DescriptionBubble"))
            transform.Find("DescriptionBubble").transform.Find("DescriptionText").GetComponent<Text>().text = thisMarket.MarketDescription;

        // BuyItemText may sit anywhere below this object, while transform.Find only checks direct
        // children.
        FindInChildren(this.gameObject, "BuyItemText").GetComponent<Text>().text = thisMarket.MarketPriceAndCurrency;
    }

    public static GameObject FindInChildren(GameObject go, string name)
    {
        // Searches this object and its active descendants; First throws when no name matches.
        return go.GetComponentsInChildren<Transform>()
            .Where (x => x.gameObject.name == name)
            .Select(x => x.gameObject)
            .First();
    }
}

/*
 * Defines the Soomla store catalogue that TallavexInit passes to SoomlaStore.Initialize: two
 * virtual currencies, twenty-three lifetime goods sold through the platform market, no currency
 * packs and two categories. Every item is a static field, and the four IStoreAssets methods hand
 * them to the store as fresh arrays on each call.
 */
using System.Collections.Generic;
using Soomla;
using Soomla.Store;
namespace Soomla.Store.Example
{
  public class FCStoreAssets : IStoreAssets
  {

    /// <summary>
    /// Soomla takes this as the version number of the item definitions in this class.
    /// </summary>
    public int GetVersion()
    {
      return 8;
    }
    /// <summary>
    /// Both currencies are plain balances; nothing in this catalogue prices a good in them, since
    /// every good is bought through PurchaseWithMarket.
    /// </summary>
    public VirtualCurrency[] GetCurrencies()
    {
      return new VirtualCurrency[] { COIN_CURRENCY, LIFETIME_SLICED_CURRENCY };
    }
    /// <summary>
    /// A good is only known to the store if it is listed here. Other code looks goods up by ID
    /// string, such as no_ads in MenuUI and emoji_pack_default in TallavexInit, so those strings
    /// must match the item IDs below.
    /// </summary>
    public VirtualGood[] GetGoods()
    {
      return new VirtualGood[] {
				NO_ADS, UNLOCK_ALL, EMOJI_PACK_DEFAULT, EMOJI_PACK_1, EMOJI_PACK_2, EMOJI_PACK_3, EMOJI_PACK_4, EMOJI_PACK_5, EMOJI_PACK_6, EMOJI_PACK_7, EMOJI_PACK_8, EMOJI_PACK_9, EMOJI_PACK_10, EMOJI_PACK_11, EMOJI_PACK_12, EMOJI_PACK_13, EMOJI_PACK_14, EMOJI_PACK_15, EMOJI_PACK_16, EMOJI_PACK_17, EMOJI_PACK_18, EMOJI_PACK_19, EMOJI_PACK_20
			};
    }
    /// <summary>
    /// Empty, so no currency can be bought for real money.
    /// </summary>
    public VirtualCurrencyPack[] GetCurrencyPacks()
    {
      return new VirtualCurrencyPack[] { };
    }
    /// <summary>
    /// Categories group goods by ID; TallavexInit also walks the ID list of EMOJI_PACK_CATEGORY to
    /// choose which Resources folders to load emoji prefabs from.
    /// </summary>
    public VirtualCategory[] GetCategories()
    {
      return new VirtualCategory[] { GENERAL_CATEGORY, EMOJI_PACK_CATEGORY };
    }

    /** Static Final Members **/

    public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
        "Coin currency",                       // name
        "Collect coins to buy items",			 // description
        "coin_currency"							           // item id
    );


    /** Lifetime VGs **/
    public static VirtualCurrency LIFETIME_SLICED_CURRENCY = new VirtualCurrency(
        "Lifetime emoji sliced",							// name
        "Number of emoji sliced (lifetime)",		// description
        "emoji_sliced_lifetime"								// item id
    );

    /// <summary>
    /// LifetimeVG goods are bought once and kept. The first argument of PurchaseWithMarket is the
    /// market product ID, here the same as the item ID, and 0.99 is the price. MenuUI shows banner
    /// and video ads only while this balance is below 1.
    /// </summary>
    public static VirtualGood NO_ADS = new LifetimeVG(
      "Remove Ads",                                      // name
      "Get rid of ads and give yourself more time to kick some emoji butt.",						// description
      "no_ads",                                          // item id
      new PurchaseWithMarket("no_ads", 0.99)             // the way this virtual good is purchased
    );

    /// <summary>
    /// Its purchase handler grants no_ads and emoji packs 1 through 10; TallavexInit grants them
    /// again at store start when the unlock_all balance is exactly 1.
    /// </summary>
    public static VirtualGood UNLOCK_ALL = new LifetimeVG(
      "Get It All!",                                     // name
      "Removes ads, unlocks all extra Emoji packs, as well as all future features, packs and modes!",						// description
      "unlock_all",												               // item id
      new PurchaseWithMarket("unlock_all", 7.99)         // the way this virtual good is purchased
    );

    /// <summary>
    /// Priced at 0 and given free at store start when its balance is 0; TallavexInit loads this
    /// pack's prefabs whatever its balance, so the base emoji set is always loaded.
    /// </summary>
    public static VirtualGood EMOJI_PACK_DEFAULT = new LifetimeVG(
      "Emoji Pack (Default)",											      // name
      "This will unlock the default Emoji Pack.",											      // description
      "emoji_pack_default",
      new PurchaseWithMarket("emoji_pack_default", 0)
    );

    /// <summary>
    /// Each pack ID names a Resources folder, emoji_pack_category/ plus the ID. Once the pack's
    /// balance is 1 its prefabs are loaded: those with special in the name become powerups, the
    /// rest become normal emoji, and sliced ones are skipped.
    /// </summary>
    public static VirtualGood EMOJI_PACK_1 = new LifetimeVG(
      "Ice Pack",											      // name
      "Slice the snowflake to trigger an arctic blast which causes emoji to fall more slowly.",											      // description
      "emoji_pack_1",
      new PurchaseWithMarket("emoji_pack_1", 2.99)
    );

    /// <summary>
    /// Packs 1 to 20 all cost 2.99, and each uses one string as both item ID and market product ID.
    /// </summary>
    public static VirtualGood EMOJI_PACK_2 = new LifetimeVG(
      "Animal Pack",											      // name
      "Slice the lion to trigger a double score bonus for a limited time.",											      // description
      "emoji_pack_2",
      new PurchaseWithMarket("emoji_pack_2", 2.99)
    );

    public static VirtualGood EMOJI_PACK_3 = new LifetimeVG(
      "Fruit Pack",											      // name
      "Slice the peach as many times as you can for an awesome score bonus!",											      // description
      "emoji_pack_3",
      new PurchaseWithMarket("emoji_pack_3", 2.99)
    );

    public static VirtualGood EMOJI_PACK_4 = new LifetimeVG(
      "Underwater Pack",											      // name
      "Slice the seashell to trigger a flood of water. Emojis float around, allowing for better combos!",											      // description
      "emoji_pack_4",
      new PurchaseWithMarket("emoji_pack_4", 2.99)
    );

    /// <summary>
    /// From pack 5 on, names and descriptions follow a numbered pattern; the item ID pattern
    /// emoji_pack_N is the same for every pack.
    /// </summary>
    public static VirtualGood EMOJI_PACK_5 = new LifetimeVG(
      "Emoji Pack 5",											      // name
      "This will unlock Emoji Pack 5.",											      // description
      "emoji_pack_5",
      new PurchaseWithMarket("emoji_pack_5", 2.99)
    );

    public static VirtualGood EMOJI_PACK_6 = new LifetimeVG(
      "Emoji Pack 6",											      // name
      "This will unlock Emoji Pack 6.",											      // description
      "emoji_pack_6",
      new PurchaseWithMarket("emoji_pack_6", 2.99)
    );

    public static VirtualGood EMOJI_PACK_7 = new LifetimeVG(
      "Emoji Pack 7",											      // name
      "This will unlock Emoji Pack 7.",											      // description
      "emoji_pack_7",
      new PurchaseWithMarket("emoji_pack_7", 2.99)
    );

    public static VirtualGood EMOJI_PACK_8 = new LifetimeVG(
      "Emoji Pack 8",											      // name
      "This will unlock Emoji Pack 8.",											      // description
      "emoji_pack_8",
      new PurchaseWithMarket("emoji_pack_8", 2.99)
    );

    public static VirtualGood EMOJI_PACK_9 = new LifetimeVG(
      "Emoji Pack 9",											      // name
      "This will unlock Emoji Pack 9.",											      // description
      "emoji_pack_9",
      new PurchaseWithMarket("emoji_pack_9", 2.99)
    );

    public static VirtualGood EMOJI_PACK_10 = new LifetimeVG(
      "Emoji Pack 10",											      // name
      "This will unlock Emoji Pack 10.",											      // description
      "emoji_pack_10",
      new PurchaseWithMarket("emoji_pack_10", 2.99)
    );

    public static VirtualGood EMOJI_PACK_11 = new LifetimeVG(
      "Emoji Pack 11",											      // name
      "This will unlock Emoji Pack 11.",											      // description
      "emoji_pack_11",
      new PurchaseWithMarket("emoji_pack_11", 2.99)
    );

    public static VirtualGood EMOJI_PACK_12 = new LifetimeVG(
      "Emoji Pack 12",											      // name
      "This will unlock Emoji Pack 12.",											      // description
      "emoji_pack_12",
      new PurchaseWithMarket("emoji_pack_12", 2.99)
    );

    public static VirtualGood EMOJI_PACK_13 = new LifetimeVG(
      "Emoji Pack 13",											      // name
      "This will unlock Emoji Pack 13.",											      // description
      "emoji_pack_13",
      new PurchaseWithMarket("emoji_pack_13", 2.99)
    );

    public static VirtualGood EMOJI_PACK_14 = new LifetimeVG(
      "Emoji Pack 14",											      // name
      "This will unlock Emoji Pack 14.",											      // description
      "emoji_pack_14",
      new PurchaseWithMarket("emoji_pack_14", 2.99)
    );

    public static VirtualGood EMOJI_PACK_15 = new LifetimeVG(
      "Emoji Pack 15",											      // name
      "This will unlock Emoji Pack 15.",											      // description
      "emoji_pack_15",
      new PurchaseWithMarket("emoji_pack_15", 2.99)
    );

    public static VirtualGood EMOJI_PACK_16 = new LifetimeVG(
      "Emoji Pack 16",											      // name
      "This will unlock Emoji Pack 16.",											      // description
      "emoji_pack_16",
      new PurchaseWithMarket("emoji_pack_16", 2.99)
    );

    public static VirtualGood EMOJI_PACK_17 = new LifetimeVG(
      "Emoji Pack 17",											      // name
      "This will unlock Emoji Pack 17.",											      // description
      "emoji_pack_17",
      new PurchaseWithMarket("emoji_pack_17", 2.99)
    );

    public static VirtualGood EMOJI_PACK_18 = new LifetimeVG(
      "Emoji Pack 18",											      // name
      "This will unlock Emoji Pack 18.",											      // description
      "emoji_pack_18",
      new PurchaseWithMarket("emoji_pack_18", 2.99)
    );

    public static VirtualGood EMOJI_PACK_19 = new LifetimeVG(
      "Emoji Pack 19",											      // name
      "This will unlock Emoji Pack 19.",											      // description
      "emoji_pack_19",
      new PurchaseWithMarket("emoji_pack_19", 2.99)
    );

    /// <summary>
    /// The last pack; a new one needs adding to GetGoods and EMOJI_PACK_CATEGORY, with its prefabs
    /// under a Resources folder named after its ID.
    /// </summary>
    public static VirtualGood EMOJI_PACK_20 = new LifetimeVG(
      "Emoji Pack 20",											      // name
      "This will unlock Emoji Pack 20.",											      // description
      "emoji_pack_20",
      new PurchaseWithMarket("emoji_pack_20", 2.99)
    );

    /** Categories **/
    public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
      "General", new List<string>(new string[]{
				NO_ADS.ID, UNLOCK_ALL.ID
			})
    );

    /// <summary>
    /// Built from the goods' ID properties, so it must stay after the goods it names. Static fields
    /// initialise in text order, so placed earlier these goods would still be null;
    /// GENERAL_CATEGORY above follows the same rule.
    /// </summary>
    public static VirtualCategory EMOJI_PACK_CATEGORY = new VirtualCategory(
      "Emoji Packs", new List<string>(new string[]{
				EMOJI_PACK_DEFAULT.ID, EMOJI_PACK_1.ID, EMOJI_PACK_2.ID, EMOJI_PACK_3.ID, EMOJI_PACK_4.ID, EMOJI_PACK_5.ID, EMOJI_PACK_6.ID, EMOJI_PACK_7.ID, EMOJI_PACK_8.ID, EMOJI_PACK_9.ID, EMOJI_PACK_10.ID, EMOJI_PACK_11.ID, EMOJI_PACK_12.ID, EMOJI_PACK_13.ID, EMOJI_PACK_14.ID, EMOJI_PACK_15.ID, EMOJI_PACK_16.ID, EMOJI_PACK_17.ID, EMOJI_PACK_18.ID, EMOJI_PACK_19.ID, EMOJI_PACK_20.ID
			})
    );
  }
}

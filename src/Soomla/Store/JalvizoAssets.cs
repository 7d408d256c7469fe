namespace Soomla.Store
{

public class JalvizoAssets : IStoreAssets {

    /// <summary>
    /// Each pack below repeats its product id twice as a literal, once as item id and once as
    /// market id. Keep all three equal when changing one.
    /// </summary>
    public const string PRODUCT_ID_COIN_500 = "com.melbevik.jumpingjaxk.coin.500";
    public const string PRODUCT_ID_COIN_1000 = "com.melbevik.jumpingjaxk.coin.1000";
    public const string PRODUCT_ID_COIN_1600 = "com.melbevik.jumpingjaxk.coin.1600";
    public const string PRODUCT_ID_COIN_3500 = "com.melbevik.jumpingjaxk.coin.3500";
    public const string PRODUCT_ID_COIN_10000 = "com.melbevik.jumpingjaxk.coin.10000";
    public const string PRODUCT_ID_COIN_50000 = "com.melbevik.jumpingjaxk.coin.50000";

    /** Virtual Currencies **/
    public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
        "COIN CURRENCY",						// name
        "",                                     // description
        "currency_tap_n_hop"				// item id
        );

    /** Virtual Currency Packs **/
    public static VirtualCurrencyPack COIN_PACK_500 = new VirtualCurrencyPack(
        "500 Coins",                           // name
        "Test buy 500 coins",                    // description
        "com.melbevik.jumpingjaxk.coin.500",	     // item id
        500,                                     // number of currencies in the pack
        "currency_tap_n_hop",                   // the currency associated with this pack
        new PurchaseWithMarket("com.melbevik.jumpingjaxk.coin.500", 0.99)); // purchase type

    public static VirtualCurrencyPack COIN_PACK_1000 = new VirtualCurrencyPack(
        "1000 Coins",                             // name
        "Test buy 1000 coins",                      // description
        "com.melbevik.jumpingjaxk.coin.1000",	        // item id
        1000,                                        // number of currencies in the pack
        "currency_tap_n_hop",				        // the currency associated with this pack
        new PurchaseWithMarket("com.melbevik.jumpingjaxk.coin.1000", 1.99)); // purchase type

    public static VirtualCurrencyPack COIN_PACK_1600 = new VirtualCurrencyPack(
        "1600 Coins",                             // name
        "Test buy 1600 coins",                      // description
        "com.melbevik.jumpingjaxk.coin.1600",	        // item id
        1600,                                        // number of currencies in the pack
        "currency_tap_n_hop",				        // the currency associated with this pack
        new PurchaseWithMarket("com.melbevik.jumpingjaxk.coin.1600", 2.99)); // purchase type

    public static VirtualCurrencyPack COIN_PACK_3500 = new VirtualCurrencyPack(
        "3500 Coins",                             // name
        "Test buy 3500 coins",                      // description
        "com.melbevik.jumpingjaxk.coin.3500",	        // item id
        3500,                                        // number of currencies in the pack
        "currency_tap_n_hop",				        // the currency associated with this pack
        new PurchaseWithMarket("com.melbevik.jumpingjaxk.coin.3500", 5.99)); // purchase type

    public static VirtualCurrencyPack COIN_PACK_10000 = new VirtualCurrencyPack(
        "10000 Coins",                             // name
        "Test buy 10000 coins",                      // description
        "com.melbevik.jumpingjaxk.coin.10000",	        // item id
        10000,                                        // number of currencies in the pack
        "currency_tap_n_hop",				        // the currency associated with this pack
        new PurchaseWithMarket("com.melbevik.jumpingjaxk.coin.10000", 14.99)); // purchase type

    /// <summary>
    /// Larger packs give more coins per unit of price: 500 for 0.99 is about 505 per unit, and
    /// 50000 for 49.99 is about 1000 per unit.
    /// </summary>
    public static VirtualCurrencyPack COIN_PACK_50000 = new VirtualCurrencyPack(
        "50000 Coins",                             // name
        "Test buy 50000 coins",                      // description
        "com.melbevik.jumpingjaxk.coin.50000",	        // item id
        50000,                                        // number of currencies in the pack
        "currency_tap_n_hop",				        // the currency associated with this pack
        new PurchaseWithMarket("com.melbevik.jumpingjaxk.coin.50000", 49.99)); // purchase type

    /// <summary>
    /// This must equal the item id of COIN_CURRENCY and the currency id in every coin pack, all of
    /// which repeat the literal instead of using this constant.
    /// </summary>
    public const string TAP_N_HOP_CURRENCY_ITEM_ID = "currency_tap_n_hop";

    /** Virtual Goods **/
    // ideally empty

    /** Virtual Categories **/
    // ideally empty

    /** Non-Consumable Items **/
    public static NonConsumableItem NO_ADDS_NONCONS = new NonConsumableItem(
        "No Ads",                                                                          // name
        "Test purchase of MANAGED item.",                                                  // description
        "no_ads",                                                                          // item id
        new PurchaseWithMarket(new MarketItem(NO_ADDS_NONCONS_PRODUCT_ID,
            MarketItem.Consumable.NONCONSUMABLE, 0.99)));      // purchase type
        
    /// <summary>
    /// This must stay a const. Const values are fixed at compile time, so NO_ADDS_NONCONS can read
    /// it even though it is declared above. As a static readonly field it would still be null when
    /// NO_ADDS_NONCONS is built.
    /// </summary>
    public const string NO_ADDS_NONCONS_PRODUCT_ID = "no_ads";

    public int GetVersion() {
        return 0;
    }

    public VirtualCurrency[] GetCurrencies() {
        // Every coin pack names its currency by the id "currency_tap_n_hop", so COIN_CURRENCY has
        // to be in this list for those packs to resolve.
        return new VirtualCurrency[]{COIN_CURRENCY};
    }

    public VirtualGood[] GetGoods() {
        return new VirtualGood[]{};
    }

    public VirtualCurrencyPack[] GetCurrencyPacks() {
        // A new array is built on each call, and the packs appear in ascending order of coin
        // count.
        return new VirtualCurrencyPack[]{
            COIN_PACK_500, COIN_PACK_1000, COIN_PACK_1600, COIN_PACK_3500, COIN_PACK_10000, COIN_PACK_50000};
    }

    public VirtualCategory[] GetCategories() {
        return new VirtualCategory[]{};
    }

    public NonConsumableItem[] GetNonConsumableItems() {
        return new NonConsumableItem[]{};
    }
}

}

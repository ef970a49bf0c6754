/*
 * Declares the store's single gold currency and three packs of it as shared static instances, and
 * hands them out through the IStoreAssets methods. Every pack names its currency through
 * GOLD_CURRENCY_ITEM_ID, so that one constant ties them together.
 */
using Soomla.Store;

/// <summary>
/// What the store sells for money: gold, the first currency, in packs of 1000, 5000 and 20000.
/// </summary>
public class GoldAssets : IStoreAssets
{
    public const string GOLD_CURRENCY_ITEM_ID = "gold";

    public static readonly VirtualCurrency GOLD_CURRENCY = new VirtualCurrency(GOLD_CURRENCY_ITEM_ID);

    public static readonly VirtualCurrencyPack ONETHOUSAND_PACK =
        new VirtualCurrencyPack("gold_1000", 1000, GOLD_CURRENCY_ITEM_ID);

    public static readonly VirtualCurrencyPack FIVETHOUSAND_PACK =
        new VirtualCurrencyPack("gold_5000", 5000, GOLD_CURRENCY_ITEM_ID);

    public static readonly VirtualCurrencyPack TWENTYTHOUSAND_PACK =
        new VirtualCurrencyPack("gold_20000", 20000, GOLD_CURRENCY_ITEM_ID);

    public VirtualCurrency[] GetCurrencies()
    {
        return new[] {GOLD_CURRENCY};
    }

    public VirtualCurrencyPack[] GetCurrencyPacks()
    {
        // Each call builds a new array, but it holds the same three static pack objects every
        // time.
        return new[] {ONETHOUSAND_PACK, FIVETHOUSAND_PACK, TWENTYTHOUSAND_PACK};
    }
}

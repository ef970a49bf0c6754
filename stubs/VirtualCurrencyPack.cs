// Stand-in for the Soomla store's VirtualCurrencyPack: an amount of a currency sold for money.
namespace Soomla.Store
{
    public class VirtualCurrencyPack
    {
        public readonly string ItemId;
        public readonly int CurrencyAmount;
        public readonly string CurrencyItemId;

        public VirtualCurrencyPack(string itemId, int currencyAmount, string currencyItemId)
        {
            ItemId = itemId;
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }
    }
}

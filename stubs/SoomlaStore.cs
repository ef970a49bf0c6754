// Stand-in for the Soomla store: there is no billing service here, so no purchase is ever paid.
namespace Soomla.Store
{
    public static class SoomlaStore
    {
        public static void Initialize(IStoreAssets storeAssets)
        {
            StoreInfo.Currencies = new System.Collections.Generic.List<VirtualCurrency>(storeAssets.GetCurrencies());
            StoreInfo.CurrencyPacks = storeAssets.GetCurrencyPacks();
        }

        public static void StartIabServiceInBg()
        {
        }

        public static void StopIabServiceInBg()
        {
        }
    }
}

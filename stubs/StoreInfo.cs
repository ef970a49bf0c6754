// Stand-in for the Soomla store's StoreInfo: the assets that SoomlaStore.Initialize was given.
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class StoreInfo
    {
        public static List<VirtualCurrency> Currencies;
        public static VirtualCurrencyPack[] CurrencyPacks = new VirtualCurrencyPack[0];
    }
}

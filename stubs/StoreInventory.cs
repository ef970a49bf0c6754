// Stand-in for the Soomla store's StoreInventory: the balance of each item. A purchase is never
// paid here; only a test's own call to GiveItem grants an item.
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
    public static class StoreInventory
    {
        private static readonly Dictionary<string, int> Balances = new Dictionary<string, int>();

        public static int GetItemBalance(string itemId)
        {
            return Balances.TryGetValue(itemId, out var balance) ? balance : 0;
        }

        public static void BuyItem(string itemId)
        {
            System.Console.WriteLine("Purchase of " + itemId + " not paid: nothing granted");
        }

        /// <summary>
        /// Grants what a paid purchase would: a currency pack adds its amount of its currency.
        /// </summary>
        public static void GiveItem(string itemId, int amount)
        {
            var pack = StoreInfo.CurrencyPacks.FirstOrDefault(p => p.ItemId == itemId);
            if (pack != null)
            {
                itemId = pack.CurrencyItemId;
                amount *= pack.CurrencyAmount;
            }

            SetBalance(itemId, GetItemBalance(itemId) + amount);
        }

        internal static void SetBalance(string itemId, int balance)
        {
            Balances[itemId] = balance;
        }
    }
}

// Stand-in for the Soomla store's VirtualCurrency.
namespace Soomla.Store
{
    public class VirtualCurrency
    {
        public readonly string ItemId;

        public VirtualCurrency(string itemId)
        {
            ItemId = itemId;
        }

        /// <summary>
        /// There are no store events here to notify.
        /// </summary>
        public void ResetBalance(int balance, bool notify)
        {
            StoreInventory.SetBalance(ItemId, balance);
        }
    }
}

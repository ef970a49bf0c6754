using UnityEngine;
using Soomla.Store;

public class StoreSystem : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Store reads StoreInfo.Currencies and StoreInventory, which depend on this
        // initialization.
        SoomlaStore.Initialize(new GoldAssets());
    }

    // Update is called once per frame
    void Update()
    {

    }
}

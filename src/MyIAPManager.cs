/*
 * Sells the store's products through Unity IAP. Start registers every ID as a consumable and
 * initializes the store with this object as listener, and OnInitialized keeps the controller that
 * BuyProductID needs. BuyProductID stores the cash before starting the purchase, and
 * ProcessPurchase passes that stored amount to Data.GrantPack, so the amount credited comes from
 * the last BuyProductID call and not from the purchased product's ID.
 */
using UnityEngine;
using UnityEngine.Purchasing;

[System.Serializable]
public class PurchaseIDController
{
    public string purchaseID;
}

/// <summary>
/// In-app purchases: registers the store's five products and buys one; a paid purchase adds its cash,
/// or with cash 0 unlocks every level and soldier.
/// </summary>
public class MyIAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Shared across instances; the order is the order in which the products are registered.
    /// </summary>
    public static PurchaseIDController[] purchaseIDController =
    {
        new PurchaseIDController { purchaseID = "cash_pack_1000" },
        new PurchaseIDController { purchaseID = "cash_pack_2500" },
        new PurchaseIDController { purchaseID = "cash_pack_4000" },
        new PurchaseIDController { purchaseID = "unlock_all_game" },
        new PurchaseIDController { purchaseID = "unlock_all_offer" },
    };
    IStoreController storeController;
    /// <summary>
    /// Set by BuyProductID and read by ProcessPurchase; 0 makes GrantPack unlock everything instead
    /// of adding cash.
    /// </summary>
    int purchaseCash;

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (PurchaseIDController product in purchaseIDController)
        {
            // Every product is registered as Consumable, the unlock ones included.
            builder.AddProduct(product.purchaseID, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string productId, int cash)
    {
        // Before OnInitialized the controller is null, so a purchase asked for too early is logged
        // and dropped.
        Product product = storeController == null ? null : storeController.products.WithID(productId);
        if (product == null)
        {
            Debug.Log("BuyProductID: store not ready or product not found: " + productId);
            return;
        }
        // Set before InitiatePurchase because the purchase can complete and reach ProcessPurchase
        // before that call returns.
        purchaseCash = cash;
        storeController.InitiatePurchase(product);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("Purchased: " + e.purchasedProduct.definition.id);
        Data.GrantPack(purchaseCash);
        // Complete tells the store the purchase is finished and needs no further handling.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
    }
}

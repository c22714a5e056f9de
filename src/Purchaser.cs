using UnityEngine;
using UnityEngine.Purchasing;
using System;
using UnityEngine.UI;

/// <summary>
/// Persistent singleton that acts as the Unity IAP store listener. The controller and extension
/// provider are static, so they outlive any duplicate instance that is destroyed.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener{

    public static Purchaser instance;
    private static IStoreController m_StoreController;        
    private static IExtensionProvider m_StoreExtensionProvider;

    //the items you want to sell
    public static string PRODUCT_1000_STARS = "com.selvetor.airforceescape.1000stars";
    public static string PRODUCT_REMOVE_ADS = "com.selvetor.airforceescape.removeads";

    void Awake(){
        // The first instance survives scene loads; any later copy destroys itself, so only one
        // listener exists.
        if (instance == null){
            DontDestroyOnLoad(gameObject);
            instance = this;
        } else if (instance != this){
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // The controller is static, so a scene reload after a successful initialization skips
        // starting another one.
        if (m_StoreController == null) InitializePurchasing();
    }

    public void InitializePurchasing() 
    {
        // Both references are set only in OnInitialized, so a call before that callback arrives
        // starts a second initialization.
        if (IsInitialized()) return;

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // These IDs must match the store configuration. The consumable can be bought repeatedly;
        // the non-consumable only once per account.
        builder.AddProduct(PRODUCT_1000_STARS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_REMOVE_ADS, ProductType.NonConsumable);

        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void Buy1000Stars()
    {
        // Buy the consumable product using its general identifier. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(PRODUCT_1000_STARS);
    }

    public void BuyRemoveAds()     
    {
        // Buy the non-consumable product using its general identifier. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
        if (!DataManager.instance.playerData.zeroPub){
            BuyProductID(PRODUCT_REMOVE_ADS);            
        }
    }

    public void BuySubscription()
    {
    }



    /// <summary>
    /// Failures are only logged; the caller gets no callback for a missing, unavailable or
    /// uninitialized product.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {                
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }



    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }


        // If we are running on an Apple device ... 

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }




    //  
    // --- IStoreListener
    //


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Nothing retries here, so IsInitialized stays false and every purchase or restore afterwards
    /// only logs and returns.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }




    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison: the ID must match exactly, including case.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_1000_STARS, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("1000 stars -- ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // Unlock content from purchases here.
            DataManager.instance.playerData.stars+=1000;
            DataManager.instance.Save();
            FindObjectOfType<HomePageManager>().UpdateTotalStars();
            FindObjectOfType<ShowBuy1000Stars>().CloseStore();
        }
        else if( String.Equals(args.purchasedProduct.definition.id, PRODUCT_REMOVE_ADS, StringComparison.Ordinal ))
            {
            Debug.Log(string.Format("Remove Ads -- ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The flag is saved at once, so BuyRemoveAds refuses a second purchase even after a
            // restart.
            DataManager.instance.playerData.zeroPub = true;
            DataManager.instance.Save();
            FindObjectOfType < CheckIfNoAds >() . HideButton();
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID, which can differ from the general ID used in
        // ProcessPurchase.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }


}

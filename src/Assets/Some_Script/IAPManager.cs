/*
 * A singleton MonoBehaviour that implements Unity IAP's IStoreListener. It registers three
 * consumable products in Start and stores the controller on successful initialization. It then
 * copies each product's store currency and localized price into the shared _ProductData table.
 * BuyProductID starts a purchase, and the result comes back through ProcessPurchase or
 * OnPurchaseFailed. Those methods invoke static delegates that the shop UI subscribes to.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    private const string GAMEID = "com.example.herofunfun.archery";
    /// <summary>
    /// These IDs are registered with the store and matched in ProcessPurchase, so each must equal
    /// the store's product id.
    /// </summary>
    private const string PRODUCT_ID_0 = "30000coins";
    private const string PRODUCT_ID_1 = "300000coins";
    private const string PRODUCT_ID_2 = "600000coins";

    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static IAPManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        InitializePurchasing();
    }

    #region Init
    private IStoreController controller;
    private IExtensionProvider extensions;

    /// <summary>
    /// Returns early once initialized; otherwise the outcome arrives asynchronously in
    /// OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(GetProductID(eProductID.eProductID_0), ProductType.Consumable);
        builder.AddProduct(GetProductID(eProductID.eProductID_1), ProductType.Consumable);
        builder.AddProduct(GetProductID(eProductID.eProductID_2), ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both references are set only in OnInitialized, so this stays false after a failed
        // initialization.
        return controller != null && extensions != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("IAP: Initialized successfully");
        this.controller = controller;
        this.extensions = extensions;

        // Relies on eProductID order matching _ProductData order. Indexing a struct array edits
        // elements in place, so the readonly table still gets the store's currency and localized
        // price strings.
        for (int i = 0; i < (int)eProductID.eProductID_Max; ++i)
        {
            var tempProduct = controller.products.WithID(GetProductID((eProductID)i));
            _ProductData[i].currency = tempProduct.metadata.isoCurrencyCode;
            _ProductData[i].localprice = tempProduct.metadata.localizedPriceString;
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    #region IAPShop program

    /// <summary>
    /// All four fields use the parameterless OnProductPurchased_0 type. They are invoked directly,
    /// so each needs at least one subscriber before a result arrives.
    /// </summary>
    public delegate void OnProductPurchased_0();
    public static OnProductPurchased_0 OnProductPurchased_0_Delegate;

    public delegate void OnProductPurchased_1();
    public static OnProductPurchased_0 OnProductPurchased_1_Delegate;

    public delegate void OnProductPurchased_2();
    public static OnProductPurchased_0 OnProductPurchased_2_Delegate;

    public delegate void OnProductPurchased_Failed();
    public static OnProductPurchased_0 OnProductPurchased_Failed_Delegate;

    /// <summary>
    /// Does nothing but log when not initialized or when the product is missing or unavailable.
    /// Otherwise the outcome arrives later through ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    public void BuyProductID(eProductID productId)
    {
        if (IsInitialized())
        {
            Product product = controller.products.WithID(GetProductID(productId));
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                controller.InitiatePurchase(product);
                return;
            }
            else
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
        }
        else
            Debug.Log("BuyProductID FAIL. Not initialized.");
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("Purchase : " + e.purchasedProduct.definition.id);
        // Unknown product ids fall through without a callback but are still reported Complete.
        switch (e.purchasedProduct.definition.id)
        {
            case PRODUCT_ID_0:
                OnProductPurchased_0_Delegate();
                break;
            case PRODUCT_ID_1:
                OnProductPurchased_1_Delegate();
                break;
            case PRODUCT_ID_2:
                OnProductPurchased_2_Delegate();
                break;
        }
        // Complete tells Unity IAP the consumable has been handled, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product p, PurchaseFailureReason r)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", p.definition.storeSpecificId, r));
        OnProductPurchased_Failed_Delegate();
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore runs only on the IPhonePlayer, OSXPlayer and tvOS runtimes, and the callback
        // only logs the outcome.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.tvOS)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = extensions.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions(OnTransactionsRestored);
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    private void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored " + success);
    }

    #endregion
    #endregion

    #region PRODUCT

    /// <summary>
    /// Default THB values are shown until OnInitialized overwrites currency and localprice; id,
    /// coins, price and desc are never changed.
    /// </summary>
    public static readonly ProductData[] _ProductData = new ProductData[]
    {
        new ProductData(PRODUCT_ID_0, "THB", "30", 30000, 30.0f, "30000 Golds"),
        new ProductData(PRODUCT_ID_1, "THB", "240", 300000, 240.0f, "300000 Golds"),
        new ProductData(PRODUCT_ID_2, "THB", "460", 600000, 460.0f, "600000 Golds"),
    };

    public struct ProductData
    {
        public string id;
        public string currency;
        public string localprice;
        public int coins;
        public float price;
        public string desc;

        public ProductData(string _id, string _currency, string _localrprice, int _coins, float _price, string _desc)
        {
            id = _id;
            currency = _currency;
            localprice = _localrprice;
            coins = _coins;
            price = _price;
            desc = _desc;
        }
    }
    #endregion

    /// <summary>
    /// eProductID_Max equals the product count (3) and bounds the initialization loop.
    /// </summary>
    public enum eProductID
    {
        eProductID_0,
        eProductID_1,
        eProductID_2,

        eProductID_Max
    }

    string GetProductID(eProductID productID)
    {
        // Any value without a case, including eProductID_Max, yields an empty string.
        var strID = string.Empty;
        switch (productID)
        {
            case eProductID.eProductID_0: strID = PRODUCT_ID_0; break;
            case eProductID.eProductID_1: strID = PRODUCT_ID_1; break;
            case eProductID.eProductID_2: strID = PRODUCT_ID_2; break;
        }
        return strID;
    }
}

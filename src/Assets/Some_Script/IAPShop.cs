/*
 * Shop screen that ties three buttons to the store's products and shows their prices. Each
 * purchase is confirmed through a popup and then handed to IAPManager. On success, IAPShop credits
 * the product's coins to the player's gold and saves. Button listeners and IAPManager's static
 * delegates are attached in Awake, and the delegates are detached in OnDestroy.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Events;

public class IAPShop : MonoBehaviour
{

    [SerializeField]
    private PlayerInfoV001 playerInfoV001;
    [SerializeField]
    private SoundKeep soundKeep;

    /// <summary>
    /// Button i must match _ProductData[i] and eProductID i; there must be at least three buttons,
    /// each with a Text on its first child.
    /// </summary>
    [SerializeField]
    private Button[] product;

    /// <summary>
    /// Kept between the click and the purchase callback; the success handler credits the last
    /// selected product, not the id reported by the store.
    /// </summary>
    private IAPManager.eProductID _selectedProduct;

    void Awake()
    {
        Initialize();
    }

    void OnEnable()
    {
        Debug.Log("Setup Shop");
        // Runs on every enable, so labels show store prices once IAPManager has initialized and
        // the THB defaults before that.
        for (int i = 0; i < product.Length; ++i)
        {
            Text label = product[i].transform.GetChild(0).GetComponent<Text>();
            label.text = string.Format("{0}", IAPManager._ProductData[i].localprice);
        }
    }

    void OnProductClick(IAPManager.eProductID product)
    {
        soundKeep.PlayClip(0);
        _selectedProduct = product;

        // Opens a confirm/cancel popup; only OnProductConfirm goes on to buy.
        PopupManager.Instance.Create(ePopupType.ePopupTypeConfirmed
                                                  , string.Format("Are you sure want to buy <color=#593E3EFF>{0}</color> ?", IAPManager._ProductData[(int)product].desc)
                                                  , OnProductConfirm
                                                  , OnProductCancel);
    }

    void OnProductConfirm()
    {
        soundKeep.PlayClip(0);
        IAPManager.Instance.BuyProductID(_selectedProduct);
    }

    void OnProductCancel()
    {
        soundKeep.PlayClip(0);
    }

    void OnProductPurchased()
    {
        // The OK button reuses OnProductCancel just to play the click sound.
        PopupManager.Instance.Create(ePopupType.ePopupTypeOK, "Product Purchase Success", null, null, OnProductCancel);
        // Gold is added before the save so the stored data includes the new coins.
        playerInfoV001.gold += IAPManager._ProductData[(int)_selectedProduct].coins;
        OfflinePlayerInfoDataV001.instance.Save(new NetworkResult());
    }

    void OnProductPurchaseFailed()
    {
        PopupManager.Instance.Create(ePopupType.ePopupTypeOK, "Product Purchase Failed", null, null, null);
    }

    void Initialize()
    {
        // Each lambda captures a constant product value.
        product[0].onClick.AddListener(() => { OnProductClick(IAPManager.eProductID.eProductID_0); });
        product[1].onClick.AddListener(() => { OnProductClick(IAPManager.eProductID.eProductID_1); });
        product[2].onClick.AddListener(() => { OnProductClick(IAPManager.eProductID.eProductID_2); });

        // One handler serves all three products because the coin amount is read through
        // _selectedProduct.
        IAPManager.OnProductPurchased_0_Delegate += OnProductPurchased;
        IAPManager.OnProductPurchased_1_Delegate += OnProductPurchased;
        IAPManager.OnProductPurchased_2_Delegate += OnProductPurchased;
        IAPManager.OnProductPurchased_Failed_Delegate += OnProductPurchaseFailed;
    }

    void OnDestroy()
    {
        IAPManager.OnProductPurchased_0_Delegate -= OnProductPurchased;
        IAPManager.OnProductPurchased_1_Delegate -= OnProductPurchased;
        IAPManager.OnProductPurchased_2_Delegate -= OnProductPurchased;
        IAPManager.OnProductPurchased_Failed_Delegate -= OnProductPurchaseFailed;
    }

}

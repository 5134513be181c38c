/*
 * Sells chip packs through Unity IAP. Start registers every product id as a consumable and starts
 * initialization. OnInitialized keeps the controller and creates one list item per available
 * product with its chip amount and sprite. A buy click starts a purchase with the stored
 * controller; ProcessPurchase sends the product id and receipt to the server and completes the
 * transaction at once. Initialization and purchase failures are logged and shown in a message box.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// 商店: 从应用商店取各筹码包的价格列出来, 购买付款后把收据交给服务器验证加筹码
/// </summary>
public class UIStorePage : MonoBehaviour, IStoreListener
{
    // 商品号与筹码数
    private static readonly string[] PRODUCT_IDS = { "chips_100k", "chips_550k", "chips_1200k" };
    /// <summary>
    /// Index-aligned with PRODUCT_IDS: entry i is the chip amount shown for product i, and i also
    /// picks the sprite "UI/Store/chips" + i.
    /// </summary>
    private static readonly long[] PRODUCT_CHIPS = { 100000, 550000, 1200000 };

    [SerializeField] private Button mCloseButton;
    [SerializeField] private GameObject mItemContent;
    [SerializeField] private UIStorePageItem mItemPrefab;

    /// <summary>
    /// Null until OnInitialized runs; OnBuyClick uses it to start purchases.
    /// </summary>
    private IStoreController mStoreController;

    private void OnEnable()
    {
        mCloseButton.onClick.AddListener(OnCloseClick);
    }

    private void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(OnCloseClick);
    }

    private void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < PRODUCT_IDS.Length; i++)
        {
            builder.AddProduct(PRODUCT_IDS[i], ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        mStoreController = controller;
        for (int i = 0; i < PRODUCT_IDS.Length; i++)
        {
            Product product = controller.products.WithID(PRODUCT_IDS[i]);
            // Missing or unavailable products are skipped, and the rest keep their own index for
            // amount and sprite.
            if (product == null || !product.availableToPurchase)
            {
                continue;
            }
            UIStorePageItem item = GameObject.Instantiate(mItemPrefab, mItemContent.transform);
            item.name = PRODUCT_IDS[i];
            item.gameObject.SetActive(true);
            // E.g. index 1 shows 550000 formatted by MoneyUtil and loads sprite chips1.
            item.BindProduceInfo(MoneyUtil.FormatMoney(PRODUCT_CHIPS[i]), product, OnBuyClick, Resources.Load<Sprite>("UI/Store/chips" + i));
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogError("store init failed: " + error);
        GameManager.ShowMessage(LocManager.GetInstance().GetString(LocKey.KEY_STORE_UNAVAILABLE), GameManager.MessageType.enType_Box);
    }

    private void OnBuyClick(string productId)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        mStoreController.InitiatePurchase(productId);
    }

    /// <summary>
    /// 付款成功: 收据交给服务器, 服务器验证后加筹码
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        LobbyManager.GetInstance().SendStorePurchase(e.purchasedProduct.definition.id, e.purchasedProduct.receipt);
        // Returning Complete right after sending the receipt ends the transaction in Unity IAP,
        // whatever the server later decides.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.LogError("purchase failed: " + reason);
        GameManager.ShowMessage(LocManager.GetInstance().GetString(LocKey.KEY_STORE_PURCHASE_FAILED), GameManager.MessageType.enType_Box);
    }

    private void OnCloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
        MLPanelMgr.Close(MLPanelMgr.Store);
    }
}

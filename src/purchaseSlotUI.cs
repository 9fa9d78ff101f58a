/*
 * Fills one shop slot from ShopItemData and routes the purchase through Unity IAP or through
 * ShopUIController for in-game currency. Awake wires buyBtn to OnPrePurchase, which on iPhone
 * blocks the whole UI canvas group during a store purchase; OnPurchaseComplete and
 * OnPurchaseFailed both unblock it. Set chooses the payment path, then the icon and description by
 * shop tab, and for card collections builds three thumbnail rows by tier. After SetLock,
 * OnPurchase shows the lock message instead of selecting the item.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class purchaseSlotUI : MonoBehaviour {
    [Header("Main Slot")]
    public Button buyBtn;
    public IAPButton iapButton;

    public Text itemTitle;

    public Image itemIcon;
    public ScriptableObjectSpriteList itemIconList;
    public ScriptableObjectSpriteList specialOfferIconList;

    public Text price;
    public Image priceIcon;

    [Header("Sub Slot")]
    public Text description;

    public ScriptableObjectSpriteList resourceIconList;
    public GameObject bestMark;

    [Header("AnimalBookWidget")]
    public GameObject animalSlotPrefab;

    public GameObject cardParents;
    public Transform cardParent_0;
    public Transform cardParent_1;
    public Transform cardParent_2;

    [Header("Lock UI")]
    public GameObject LockGO;

    bool isLock;
    string lockMessage;

    ShopItemData shopItemData;

    CanvasGroup rootCanvasGroup;

    void Awake() {
        buyBtn.onClick.RemoveAllListeners();
        buyBtn.onClick.AddListener(OnPrePurchase);
        // Needs a scene object named "UI" with a CanvasGroup; the purchase handlers toggle its
        // interactable flag.
        rootCanvasGroup = GameObject.Find("UI").GetComponent<CanvasGroup>();
    }

    public void Set(ShopItemData data, ShopTabType shopTabType) {
        if (cardParents != null) {
            cardParents.SetActive(false);
        }

        if (data.IAP) {
            // The product id is an edition-specific prefix followed by the item key.
            if (GameManager.instance.gameEdition == GameEdition.StartEdition) {
                iapButton.productId = "com.lorrelin.animalgarden_se." + (string)data.key;
            }
            else {
                iapButton.productId = "com.lorrelin.animalgarden." + (string)data.key;
            }

            priceIcon.enabled = false;

            iapButton.onPurchaseComplete.AddListener(OnPurchaseComplete);
            iapButton.onPurchaseFailed.AddListener(OnPurchaseFailed);

            iapButton.enabled = true;

            itemTitle.text = TextHelper.GetText(data.key);
        }
        else {
            priceIcon.enabled = true;
            itemTitle.text = TextHelper.GetText(data.key);
            priceIcon.sprite = resourceIconList.get(data.resourceType.ToString());
            price.text = data.price;

            // Added on top of the OnPrePurchase listener from Awake, so a click runs both;
            // OnPrePurchase does nothing for non-IAP items.
            buyBtn.onClick.AddListener(OnPurchase);
        }

        if (shopTabType == ShopTabType.diapertoDay) {
            itemIcon.sprite = specialOfferIconList.get(data.key);
            description.text = TextHelper.GetText("description_" + data.key);
            if (GameManager.instance.gameEdition == GameEdition.StartEdition && data.key == "startpackage") {
                description.text = TextHelper.GetText("description_startpackage_SE");
            }
        }
        else if (shopTabType == ShopTabType.cardCollection) {
            // The part before '#' picks the icon, while the full key picks the description; for
            // example, "pack#2" uses the icon "pack".
            var splitStr = ((string)data.key).Split('#');
            itemIcon.sprite = specialOfferIconList.get(splitStr[0]);
            description.text = TextHelper.GetText("description_" + data.key);
            cardParents.SetActive(true);

            // Old thumbnails are cleared so a reused slot does not keep the previous item's cards.
            TransformHelper.RemoveAllChild(cardParent_0);
            TransformHelper.RemoveAllChild(cardParent_1);
            TransformHelper.RemoveAllChild(cardParent_2);

            // The three rows cover minTier, the next tier and maxTier; for example, minTier 2 and
            // maxTier 4 give tiers 2, 3 and 4.
            RenderAnimalTumnailSlot(cardParent_0, data.minTier);
            RenderAnimalTumnailSlot(cardParent_1, data.minTier + 1);
            RenderAnimalTumnailSlot(cardParent_2, data.maxTier);
        }
        else if (shopTabType == ShopTabType.resourceBuy) {
            itemIcon.sprite = itemIconList.get(data.key);
        }

        bestMark.SetActive(data.bestMark);

        shopItemData = data;
    }

    //LockCondition 적용시키기
    public void SetLock(string lockMessage) {
        LockGO.SetActive(true);
        isLock = true;

        this.lockMessage = lockMessage;

        GrayImageUI[] grayImages = GetComponentsInChildren<GrayImageUI>();

        foreach (var gray in grayImages) {
            gray.setGray();
        }
    }


    /// <summary>
    /// parent 는 cardParents 하위 3개중 하나
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="tier"></param>
    void RenderAnimalTumnailSlot(Transform parent, int tier) {
        // One slot is created per animal in the base stat table whose tier matches; if none match,
        // the row stays empty.
        var animalDatas = GameDataManager.Instance.gameData.animalBaseStatTable.Where(animal => animal.Value.tier == tier);

        int i = 0;
        foreach (var animal in animalDatas) {
            var obj = Instantiate(animalSlotPrefab, parent);
            // Scale, rotation and position are reset so the instance sits at the parent's origin
            // at natural size.
            obj.GetComponent<RectTransform>().localScale = Vector3.one;
            obj.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
            obj.GetComponent<RectTransform>().localPosition = Vector3.zero;
            obj.GetComponent<AnimalBookThumnailSlot>().SetSlot(animal.Key, true);
            i++;
        }
    }

    void OpenLockCondition() {
        Debug.Log("lockCondition");
    }

    public void OnPrePurchase() {
        // Blocks input only on iPhone and only for store items, until a purchase callback arrives.
        if (shopItemData.IAP && Application.platform == RuntimePlatform.IPhonePlayer) {
            rootCanvasGroup.interactable = false;
        }
    }

    public void OnPurchase() {
        if (isLock) {
            // Shows the stored lock message at the slot's position.
            LockConditionUIController.instance.OpenLockMode(lockMessage, transform.position);
        }
        else {
            ShopUIController.instance.OnSelectShopItem(shopItemData);
        }
    }

    public void OnPurchaseComplete(Product product) {
        //부모에 클릭을 건다
        ShopUIController.instance.OnSelectShopItem(shopItemData);
        // After a completed store purchase, the item is selected the same way as a currency
        // purchase, then the shop confirms it and the system message closes.
        ShopManager.instance.OnPurchaseConfirm();
        CentralSystemMessageUIcontroller.instance.close();
        rootCanvasGroup.interactable = true;
        Debug.LogFormat("OnPurchaseComplete: {0}", product.definition.id);

    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason p) {
        rootCanvasGroup.interactable = true;
        Debug.LogFormat("OnPurchaseFailed: {0} / Reason: {1}", product.definition.id, p);
    }
}

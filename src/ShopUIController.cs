using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop window. It lists the current tab's items in purchaseSlotUI rows and keeps the item
/// being bought for ShopManager.OnPurchaseConfirm. Gem items are bought after a yes/no confirm;
/// in-app items are settled only by the store's purchase-complete event.
/// </summary>
public class ShopUIController : MonoBehaviour
{
    public static ShopUIController instance;

    public GameObject shopUI;
    public Transform slotParent;
    public GameObject purchaseSlotPrefab;
    public ShopTabType currentTab;

    [HideInInspector]
    public ShopItemData selectedShopItem;
    [HideInInspector]
    public RewardedAdType currentSelectedAds;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }
    }

    public void Open()
    {
        if (TutorialManager.instance.IsLocked("shopMenu"))
            return;
        shopUI.SetActive(true);
        RenderPannel();
    }

    public void Close()
    {
        shopUI.SetActive(false);
    }

    public void SelectTab(ShopTabType tab)
    {
        currentTab = tab;
        RenderPannel();
    }

    /// <summary>
    /// Rebuilds the rows of the current tab. One-time packages already bought are left out.
    /// </summary>
    public void RenderPannel()
    {
        TransformHelper.RemoveAllChild(slotParent);
        foreach (ShopItemData item in GetTabItems(currentTab))
        {
            if (IsBoughtPackage(item))
            {
                continue;
            }
            GameObject slot = Instantiate(purchaseSlotPrefab, slotParent);
            slot.GetComponent<purchaseSlotUI>().Set(item, currentTab);
        }
    }

    List<ShopItemData> GetTabItems(ShopTabType tab)
    {
        var gameData = GameDataManager.Instance.gameData;
        List<ShopItemData> items = new List<ShopItemData>();
        if (tab == ShopTabType.diapertoDay)
        {
            items.AddRange(gameData.specialOfferItemData.Values);
        }
        else if (tab == ShopTabType.cardCollection)
        {
            items.AddRange(gameData.cardCollectionData.Values);
            items.AddRange(gameData.teacherCardCollectionData.Values);
        }
        else if (tab == ShopTabType.resourceBuy)
        {
            items.AddRange(gameData.resourceItemData.Values);
        }
        return items;
    }

    bool IsBoughtPackage(ShopItemData item)
    {
        return (item.key == "startpackage" && ShopManager.instance.bought_startpackage)
            || (item.key == "event_panda" && ShopManager.instance.bought_event_panda)
            || (item.key == "teacherpackage" && ShopManager.instance.bought_teacherpackage);
    }

    /// <summary>
    /// Keeps the item for OnPurchaseConfirm. An in-app item stops here: its purchase runs through
    /// the slot's IAPButton, whose complete event confirms it. A gem item asks first.
    /// </summary>
    public void OnSelectShopItem(ShopItemData item)
    {
        selectedShopItem = item;
        if (item.IAP)
        {
            return;
        }

        msgPopupUIController.instance.openYesNoResourcePopup(
            TextHelper.GetText("BuyShopItem", TextHelper.GetText(item.key)),
            ResourceType.gem, item.price, BuySelectedItem);
    }

    /// <summary>
    /// OnPurchaseConfirm spends the gems without checking, so the balance is checked here.
    /// </summary>
    void BuySelectedItem()
    {
        if (selectedShopItem == null || selectedShopItem.IAP)
        {
            return;
        }
        if (ResourceManager.instance.IsEnoughResource(ResourceType.gem, selectedShopItem.price))
        {
            ShopManager.instance.OnPurchaseConfirm();
        }
        else
        {
            msgPopupUIController.instance.open(TextHelper.GetText("NotEnough_gem"));
        }
    }
}

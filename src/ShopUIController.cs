using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The shop window. It lists the current tab's items in purchaseSlotUI rows, locked until a
/// graduate of the row's openTier exists, and keeps the item being bought for
/// ShopManager.OnPurchaseConfirm. Gem and gold items are bought after a yes/no confirm; in-app
/// items are settled only by the store's purchase-complete event. The ad buttons play a rewarded
/// ad for a free card or a snack box while their ads ticket lasts.
/// </summary>
public class ShopUIController : MonoBehaviour
{
    public static ShopUIController instance;

    public GameObject shopUI;
    public Transform slotParent;
    public GameObject purchaseSlotPrefab;
    public ShopTabType currentTab;
    public TicketUI freeCardTicketUI;
    public TicketUI foodTicketUI;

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
        freeCardTicketUI.Set_AdsTicket(RewardedAdType.freeCard.ToString(), () => ShowRewardedAd(RewardedAdType.freeCard));
        foodTicketUI.Set_AdsTicket(RewardedAdType.food.ToString(), () => ShowRewardedAd(RewardedAdType.food));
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

    public void RenderPannel()
    {
        TransformHelper.RemoveAllChild(slotParent);
        foreach (ShopItemData item in GetTabItems(currentTab))
        {
            purchaseSlotUI slot = Instantiate(purchaseSlotPrefab, slotParent).GetComponent<purchaseSlotUI>();
            slot.Set(item, currentTab);
            if (item.openTier > 0 && !CheckCondition.Check(CheckType.graduate01Tier, item.openTier.ToString(), "1"))
            {
                slot.SetLock(CheckCondition.GetConditionText(CheckType.graduate01Tier, item.openTier.ToString(), "1"));
            }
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

    public void ShowRewardedAd(RewardedAdType adType)
    {
        currentSelectedAds = adType;
        ShowOptions options = new ShowOptions();
        options.resultCallback = OnRewardedAdResult;
        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// Only an ad watched to the end gives its reward, which spends the ticket.
    /// </summary>
    void OnRewardedAdResult(ShowResult result)
    {
        if (result != ShowResult.Finished)
        {
            return;
        }
        if (currentSelectedAds == RewardedAdType.freeCard)
        {
            ShopManager.instance.GiveFreeCard();
        }
        else if (currentSelectedAds == RewardedAdType.freeCostume)
        {
            ShopManager.instance.GiveFreeCostume();
        }
        else if (currentSelectedAds == RewardedAdType.food && TicketManager.instance.adsTicketData[RewardedAdType.food.ToString()].UseTicket())
        {
            RewardBoxRenderUIController.instance.StartRenderReward(ShopManager.instance.MakeAds_SnackRewardBox());
        }
        freeCardTicketUI.UpdateUI();
        foodTicketUI.UpdateUI();
    }

    /// <summary>
    /// Keeps the item for OnPurchaseConfirm. An in-app item stops here: its purchase runs through
    /// the slot's IAPButton, whose complete event confirms it. Other items ask first, with their
    /// price.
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
            item.resourceType, item.price, BuySelectedItem);
    }

    /// <summary>
    /// OnPurchaseConfirm spends the price without checking, so the balance is checked here.
    /// </summary>
    void BuySelectedItem()
    {
        if (selectedShopItem.IAP)
        {
            return;
        }
        if (ResourceManager.instance.IsEnoughResource(selectedShopItem.resourceType, selectedShopItem.price))
        {
            ShopManager.instance.OnPurchaseConfirm();
        }
        else
        {
            msgPopupUIController.instance.open(TextHelper.GetText("NotEnough_" + selectedShopItem.resourceType));
        }
    }
}

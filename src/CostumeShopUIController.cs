using UnityEngine;

/// <summary>
/// The costume shop window. It lists the costume boxes of costumeShopItemData in purchaseSlotUI
/// rows; buying goes through ShopUIController and ShopManager like the other shop items. Its ad
/// button gives a free costume part.
/// </summary>
public class CostumeShopUIController : MonoBehaviour
{
    public static CostumeShopUIController instance;

    public GameObject costumeShopUI;
    public Transform slotParent;
    public GameObject purchaseSlotPrefab;
    public TicketUI freeCostumeTicketUI;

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
        costumeShopUI.SetActive(true);
        freeCostumeTicketUI.Set_AdsTicket(RewardedAdType.freeCostume.ToString(), () => ShopUIController.instance.ShowRewardedAd(RewardedAdType.freeCostume));

        TransformHelper.RemoveAllChild(slotParent);
        foreach (var item in GameDataManager.Instance.gameData.costumeShopItemData)
        {
            GameObject slot = Instantiate(purchaseSlotPrefab, slotParent);
            slot.GetComponent<purchaseSlotUI>().Set(item.Value, ShopTabType.resourceBuy);
        }
    }

    public void Close()
    {
        costumeShopUI.SetActive(false);
    }

    /// <summary>
    /// The shop is closed while a box opens; this brings it back, refreshed.
    /// </summary>
    public void AfterBuyItem()
    {
        Open();
    }
}

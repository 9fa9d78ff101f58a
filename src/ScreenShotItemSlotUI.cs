/*
 * Shop slot for one screenshot item: it offers the item for gold or, once owned, lets it be
 * picked. SetData must run first, because every other method reads the stored data. CheckLock
 * decides the lock and price display from the item key's entry in the manager's inventory. Buying
 * sets that entry and runs CheckLock again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenShotItemSlotUI : MonoBehaviour {
    public Button buyBtn;
    public Image itemIcon;
    public GameObject lockGO;
    public ScriptableObjectSpriteList itemIconList;
    public Text price;
    public Image priceIcon;
    public ScriptableObjectSpriteList resourceIconList;

    bool isLock;

    private ScreenShotItemData data;

    public void SetData(ScreenShotItemData data) {
        this.data = data;
        // Renames the GameObject to the item key.
        name = data.key;

        itemIcon.sprite = itemIconList.get(data.key);

        buyBtn.onClick.AddListener(OnButtonDown);

        CheckLock();
    }

    public void CheckLock() {
        if (ResourceManager.instance.ScreenShotItemInven[data.key]) {
            lockGO.SetActive(false);
            price.enabled = false;
            priceIcon.enabled = false;
        }
        else {
            lockGO.SetActive(true);
            price.text = data.price.ToString();
            priceIcon.sprite = resourceIconList.get("gold");
            isLock = true;
            // The price is white when current gold covers it and red otherwise; for example, a
            // price of 300 with 250 gold shows red.
            if (ResourceManager.instance.gold >= data.price)
                price.color = new Color(1, 1, 1);
            else
                price.color = new Color(1, 0, 0);
        }
    }

    public void SetLock(bool value) {
        isLock = value;
        lockGO.SetActive(value);
    }


    void OpenLockCondition() {
        Debug.Log("lockCondition");
    }

    public void OnButtonDown() {
        // Locked items ask for confirmation first, and only the Yes choice reaches
        // BuyScreenShotItem.
        if (isLock) {
            //구매하기
            msgPopupUIController.instance.openYesNoResourcePopup(TextHelper.GetText("BuyScreenShotItem"), data.resource, (int)data.price, BuyScreenShotItem);
        }
        else {
            //아이템선택
            ScreenShotUIController.instance.ItemSelected(data);
        }
    }

    public void BuyScreenShotItem() {
        // Gold is checked again here rather than relying on the earlier price color.
        if (ResourceManager.instance.IsEnoughResource(ResourceType.gold, data.price)) {
            ResourceManager.instance.spendGold(data.price);
            ResourceManager.instance.ScreenShotItemInven[data.key] = true;
            isLock = false;
            CheckLock();
        }
        else {
            msgPopupUIController.instance.open(TextHelper.GetText("NotEnough_gold"));
        }
    }
}

/*
 * Open rebuilds the window from scratch each time it is called: it clears the old slots, then
 * walks ResourceManager's inventories in a fixed order and adds one slot for each entry with a
 * positive count. Foods, meals and snacks get their data from the matching GameData table by key,
 * while the other kinds pass the key itself. NewSlot creates each slot, and the caller picks which
 * Set method fills it. Close only hides the window.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The inventory window: one InventoryItemSlotUI per kind of thing ResourceManager holds (foods,
/// meals, snacks, ETC items, stored decorations, animal cards, special invite cards and costume
/// parts), for each held at least once.
/// </summary>
public class InventoryUIController : MonoBehaviour
{
    public static InventoryUIController instance;

    public GameObject inventoryWindow;
    public GameObject itemSlotPrefab;
    public Transform itemSlotParent;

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
        // While the tutorial locks the menu, this returns before the window is shown, so nothing
        // is rebuilt.
        if (TutorialManager.instance.IsLocked("InventoryMenu"))
            return;
        inventoryWindow.SetActive(true);

        ResourceManager resource = ResourceManager.instance;
        GameData gameData = GameDataManager.Instance.gameData;
        // Clearing first stops a second Open from adding the same items twice.
        TransformHelper.RemoveAllChild(itemSlotParent);
        // An entry with zero or a negative count gets no slot.
        foreach (KeyValuePair<ScString, ScInt> item in resource.FoodInventory)
            if (item.Value > 0)
                NewSlot().SetFoodData(gameData.foodTable[item.Key], item.Value);
        foreach (KeyValuePair<ScString, ScInt> item in resource.MealInventory)
            if (item.Value > 0)
                NewSlot().SetMealData(gameData.mealTable[item.Key], item.Value);
        foreach (KeyValuePair<ScString, ScInt> item in resource.SnackInventory)
            if (item.Value > 0)
                NewSlot().SetSnackData(gameData.snackTable[item.Key], item.Value);
        foreach (KeyValuePair<ScString, ScInt> item in resource.ETCInventory)
            if (item.Value > 0)
                NewSlot().SetETC_ItemData(item.Key, item.Value);
        // Stored decorations are counted by their levelStack entries, one per kept copy, so three
        // stored copies show 3.
        foreach (KeyValuePair<ScString, Inventory_EnvObjectData_Stackable> item in resource.ETC_EnvObject_Inventory)
            if (item.Value.levelStack.Count > 0)
                NewSlot().SetETC_EnvObjectData(item.Key, item.Value.levelStack.Count);
        // Animal cards and special invite cards are keyed by AnimalType rather than by a string
        // key.
        foreach (KeyValuePair<AnimalType, ScInt> item in resource.animalCardInven)
            if (item.Value > 0)
                NewSlot().SetAnimalCardData(item.Key, item.Value);
        foreach (KeyValuePair<AnimalType, ScInt> item in resource.animalSpecialInviteCardInven)
            if (item.Value > 0)
                NewSlot().SetSpecialInviteData(item.Key, item.Value);
        foreach (KeyValuePair<ScString, ScInt> item in resource.CostumePart_Inventory)
            if (item.Value > 0)
                NewSlot().SetCostumePartsData(item.Key, item.Value);
    }

    /// <summary>
    /// The slots stay under itemSlotParent until the next Open clears them.
    /// </summary>
    public void Close()
    {
        inventoryWindow.SetActive(false);
    }

    InventoryItemSlotUI NewSlot()
    {
        GameObject slot = (GameObject)Instantiate(itemSlotPrefab);
        slot.transform.SetParent(itemSlotParent);
        // SetParent keeps the world transform by default, so the scale is reset to one to stop the
        // canvas scale from shrinking or growing the slot.
        slot.transform.localScale = Vector3.one;
        return slot.GetComponent<InventoryItemSlotUI>();
    }
}

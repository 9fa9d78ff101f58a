/*
 * Render is the single refresh point: it redraws the level text, the level-up button and both item
 * lists from KitchenManager and the GameData tables. Open calls it once the tutorial lock allows
 * the menu, and ItemSelected and OnClick_LevelUp call it again after each change they make. Each
 * row's lock state comes from comparing the item's kitchenLevel with the current kitchen level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The kitchen window: one KitchenItemSlotUI per meal and snack, locked above the kitchen level.
/// A tapped unlocked row buys one of that item.
/// </summary>
public class KitchenUIController : MonoBehaviour
{
    public static KitchenUIController instance;

    public GameObject kitchenWindow;
    public GameObject itemSlotPrefab;
    public Transform mealSlotParent;
    public Transform snackSlotParent;
    public Text kitchenLevelText;
    public Button levelUpBtn;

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
        // While the tutorial locks the menu, this returns before the window is shown.
        if (TutorialManager.instance.IsLocked("kitchenMenu"))
            return;
        kitchenWindow.SetActive(true);
        Render();
    }

    public void Render()
    {
        int kitchenLevel = KitchenManager.instance.kitchenLevel;
        kitchenLevelText.text = kitchenLevel.ToString();
        // The button is enabled only once the account level reaches (kitchenLevel + 1) × 5, so
        // kitchen level 1 needs account level 10.
        levelUpBtn.interactable = KitchenManager.instance.IsLevelUpEnable_userLevel();

        // Rows are destroyed and rebuilt on every Render, so a redraw never duplicates them.
        TransformHelper.RemoveAllChild(mealSlotParent);
        foreach (KeyValuePair<string, MealData> meal in GameDataManager.Instance.gameData.mealTable)
        {
            KitchenItemSlotUI slot = NewSlot(mealSlotParent);
            slot.SetMealData(meal.Value, true);
            // Only an item above the current level is locked: at kitchen level 1, a level 1 meal
            // is open and a level 2 meal is locked.
            slot.SetLock(meal.Value.kitchenLevel > kitchenLevel);
        }

        TransformHelper.RemoveAllChild(snackSlotParent);
        foreach (KeyValuePair<string, SnackData> snack in GameDataManager.Instance.gameData.snackTable)
        {
            KitchenItemSlotUI slot = NewSlot(snackSlotParent);
            slot.SetSnackData(snack.Value, true);
            slot.SetLock(snack.Value.kitchenLevel > kitchenLevel);
        }
    }

    KitchenItemSlotUI NewSlot(Transform parent)
    {
        GameObject slot = (GameObject)Instantiate(itemSlotPrefab);
        slot.transform.SetParent(parent);
        slot.transform.localScale = Vector3.one;
        // After SetParent keeps the world transform, scale and local position are reset so the row
        // sits at the parent's origin.
        slot.transform.localPosition = Vector3.zero;
        return slot.GetComponent<KitchenItemSlotUI>();
    }

    /// <summary>
    /// Buys one meal for its gold price, or one snack for gold or for the food it names.
    /// </summary>
    public void ItemSelected(string itemKey)
    {
        GameData gameData = GameDataManager.Instance.gameData;
        // The meal table is checked first, so a key that is in neither table buys nothing and only
        // redraws.
        if (gameData.mealTable.ContainsKey(itemKey))
        {
            MealData meal = gameData.mealTable[itemKey];
            // When spendGold fails, the popup shows, no meal is added and the window is not
            // redrawn.
            if (!ResourceManager.instance.spendGold(meal.price))
            {
                msgPopupUIController.instance.open(TextHelper.GetText("NotEnough_gold"));
                return;
            }
            ResourceManager.instance.AddMeal(itemKey, 1);
        }
        else if (gameData.snackTable.ContainsKey(itemKey))
        {
            SnackData snack = gameData.snackTable[itemKey];
            bool paid;
            // A snack priced in "gold" costs gold; any other resource names a food key, and the
            // price is that many of that food.
            if (snack.resource == "gold")
            {
                paid = ResourceManager.instance.spendGold(snack.price);
            }
            else
            {
                // Checked first, because a failed MinusFood empties the stock.
                paid = ResourceManager.instance.FoodInventory[snack.resource] >= snack.price && ResourceManager.instance.MinusFood(snack.resource, snack.price);
            }

            // With a price of 3 of a food the player holds 2 of, the stock check fails, MinusFood
            // is never called and the 2 stay.
            if (!paid)
            {
                // The message key comes from the resource, for example "NotEnough_gold" or
                // "NotEnough_" plus the food key.
                msgPopupUIController.instance.open(TextHelper.GetText("NotEnough_" + (string)snack.resource));
                return;
            }
            ResourceManager.instance.AddSnack(itemKey, 1);
        }
        Render();
    }

    public void OnClick_LevelUp()
    {
        // LevelUp checks the account level itself, so a click that is not allowed changes nothing
        // and only redraws.
        KitchenManager.instance.LevelUp();
        Render();
    }
}

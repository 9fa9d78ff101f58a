using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// The item-select drop UI. A tab of the sub menu opens it with one ItemSlotUI per owned item of
/// that type; the slot turned on is the selected item, which the animal it is dropped on takes.
/// Closing it tells every open SelectedCircleUI to close.
/// </summary>
public class ItemSelectDropUIController : MonoBehaviour
{
    public static ItemSelectDropUIController instance;

    public GameObject itemSelectDropUI;
    public GameObject itemSlotPrefab;
    public Transform itemSlotParent;

    /// <summary>
    /// Null while nothing is selected.
    /// </summary>
    [HideInInspector]
    public string selectedItemKey;
    [HideInInspector]
    public ItemType selectedItemType;
    /// <summary>
    /// True while the letter tab is open: the animal touched gets a letter.
    /// </summary>
    [HideInInspector]
    public bool letterMode;

    List<ItemSlotUI> itemSlots = new List<ItemSlotUI>();

    public static event Action itemSelectDropUIClosed;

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

    /// <summary>
    /// The snack list also holds the activities candy.
    /// </summary>
    public void Open(ItemType itemType)
    {
        Close();
        itemSelectDropUI.SetActive(true);
        ResourceManager resource = ResourceManager.instance;
        if (itemType == ItemType.meal)
        {
            foreach (KeyValuePair<ScString, ScInt> meal in resource.MealInventory)
                AddSlot(meal.Key, meal.Value, ItemType.meal);
        }
        else if (itemType == ItemType.snack)
        {
            foreach (KeyValuePair<ScString, ScInt> snack in resource.SnackInventory)
                AddSlot(snack.Key, snack.Value, ItemType.snack);
            string candy = ResourceManager.etc_item_type.activitiesCandy.ToString();
            AddSlot(candy, resource.ETCInventory[candy], ItemType.candy);
        }
        else if (itemType == ItemType.gift)
        {
            foreach (KeyValuePair<AnimalType, ScInt> card in resource.animalCardInven)
                AddSlot(card.Key.ToString(), card.Value, ItemType.gift);
        }
    }

    public void OpenLetter()
    {
        Close();
        itemSelectDropUI.SetActive(true);
        letterMode = true;
    }

    void AddSlot(string itemKey, int amount, ItemType itemType)
    {
        if (amount <= 0)
            return;

        GameObject slot = (GameObject)Instantiate(itemSlotPrefab);
        slot.transform.SetParent(itemSlotParent);
        slot.transform.localScale = Vector3.one;
        ItemSlotUI itemSlot = slot.GetComponent<ItemSlotUI>();
        itemSlot.SetSlot(itemKey, itemType);
        itemSlots.Add(itemSlot);
        slot.GetComponent<Toggle>().group = itemSlotParent.GetComponent<ToggleGroup>();
        slot.GetComponent<Toggle>().onValueChanged.AddListener(isOn =>
        {
            if (isOn)
                Select(itemKey, itemType);
        });
    }

    /// <summary>
    /// During the tutorial a chosen meal or snack is waited for (itemGiveStep 2). The animals of
    /// the current garden show their selection circle.
    /// </summary>
    void Select(string itemKey, ItemType itemType)
    {
        selectedItemKey = itemKey;
        selectedItemType = itemType;
        if (!TutorialManager.instance.finished_wholeTutorial && (itemType == ItemType.meal || itemType == ItemType.snack))
        {
            TutorialManager.instance.itemGiveStep = 2;
        }
        foreach (AnimalFXrender animalFXrender in CageManager.instance.GetCurrentCageAnimalFXrenders())
        {
            animalFXrender.animalCommonObjectHolder.selectedCircleUI.Open();
        }
    }

    /// <summary>
    /// Shows the stock left after an item was given.
    /// </summary>
    public void UpdateSlots()
    {
        foreach (ItemSlotUI itemSlot in itemSlots)
            itemSlot.UpdateUI();
    }

    public void Close()
    {
        itemSelectDropUI.SetActive(false);
        selectedItemKey = null;
        letterMode = false;
        itemSlots.Clear();
        TransformHelper.RemoveAllChild(itemSlotParent);
        if (itemSelectDropUIClosed != null)
            itemSelectDropUIClosed();
    }
}

/*
 * Fills one inventory slot from an item key and type, reading counts from ResourceManager and item
 * details from GameDataManager's tables. SetSlot is the single entry point: it records the key and
 * type, sets the shared name, icon and drag image, then branches on the item type to choose which
 * inventory supplies the count and which of the price, info and count panels are visible. UpdateUI
 * repeats SetSlot with the recorded key and type, so SetSlot must have run at least once before
 * it. The count SetSlot finds is kept and returned by GetRemainNum.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSlotUI : MonoBehaviour
{
    public ScriptableObjectSpriteList itemSpriteList;
    public ScriptableObjectSpriteList animalStatBonusList;
    /// <summary>
    /// Recorded by SetSlot so UpdateUI can redraw the same item after inventory counts change.
    /// </summary>
    private string currentItemKey;
    private ItemType currentItemType;

    public GameObject priceUI;
    public GameObject itemInfoUI;
    public GameObject remainUI;

    public Text itemName;
    public Image itemImage;
    public Image dragableItemImage;
    public Text priceText;
    public Text remainText;

    public Text itemInfoText;
    public Image itemInfoIcon;

    /// <summary>
    /// Count found by the latest SetSlot call in whichever inventory matches the item type.
    /// </summary>
    int remainNum;

    void Start()
    {
    }

    public void UpdateUI()
    {
        // Before any SetSlot call the key and type are still their defaults, so this redraws an
        // empty or default item.
        SetSlot(currentItemKey, currentItemType);
    }

    public int GetRemainNum()
    {
        return remainNum;
    }

    /// <summary>
    /// Each branch sets the count text and, for items that can run out, grays the icon and disables
    /// the drag image at zero, so only items with a count above zero can be dragged.
    /// </summary>
    public void SetSlot(string itemKey, ItemType itemType)
    {
        currentItemKey = itemKey;
        currentItemType = itemType;

        itemName.text = TextHelper.GetText(itemKey);
        itemImage.sprite = itemSpriteList.get(currentItemKey);
        // The drag image copies the slot icon, so what the player drags matches what the slot
        // shows.
        dragableItemImage.sprite = itemImage.sprite;
        if (itemType == ItemType.food)
        {
            FoodData foodData = GameDataManager.Instance.gameData.foodTable[currentItemKey];
            if (foodData == null)
            {
                Debug.LogErrorFormat("foodData가 널입니다.  currentItemKey: {0}", currentItemKey);
            }
            priceText.text = foodData.price.ToString();
            // A food's info line is its weight bonus in kilograms, for example a bonus of 2 shows
            // "2Kg".
            itemInfoText.text = foodData.weightBonus.ToString() + "Kg";

            remainNum = ResourceManager.instance.FoodInventory[foodData.key];
            remainText.text = "x" + remainNum.ToString();
            // Buyable food shows its price and hides the count, while food that cannot be bought
            // shows only the count and is grayed at zero.
            if (foodData.buyable)
            {
                remainUI.SetActive(false);
                priceUI.SetActive(true);
            }
            else
            {
                priceUI.SetActive(false);
                remainUI.SetActive(true);
                if (remainNum > 0)
                {
                    priceUI.SetActive(false);
                    itemImage.GetComponent<GrayImageUI>().setNormal();
                    dragableItemImage.enabled = true;
                }
                else
                {
                    itemImage.GetComponent<GrayImageUI>().setGray();
                    dragableItemImage.enabled = false;
                }
            }
        }
        else if (itemType == ItemType.meal)
        {
            priceUI.SetActive(false);
            itemInfoUI.SetActive(true);
            // Meal counts are read by the raw item key, the same key used for the meal table
            // lookup below.
            remainNum = ResourceManager.instance.MealInventory[itemKey];
            remainText.text = "x" + remainNum.ToString();
            MealData mealData = GameDataManager.Instance.gameData.mealTable[currentItemKey];
            // The info icon is chosen by the bonus type's enum name, so every bonus type needs a
            // sprite under that name in animalStatBonusList.
            itemInfoIcon.sprite = animalStatBonusList.get(mealData.animalStatBonusType.ToString());
            if(mealData.animalStatBonusType == AnimalStatBonusType.animalExp)
            {
                // Experience bonuses are plain numbers and weight bonuses get a "Kg" suffix. Other
                // bonus types do not change the text here.
                itemInfoText.text = mealData.bonus_amount.ToString();
            }
            else if(mealData.animalStatBonusType == AnimalStatBonusType.weight)
            {
                itemInfoText.text = mealData.bonus_amount.ToString() +"Kg";
            }
            if (remainNum > 0)
            {
                priceUI.SetActive(false);
                itemImage.GetComponent<GrayImageUI>().setNormal();
                dragableItemImage.enabled = true;
            }
            else
            {
                itemImage.GetComponent<GrayImageUI>().setGray();
                dragableItemImage.enabled = false;
            }
        }
        else if (itemType == ItemType.snack)
        {
            priceUI.SetActive(false);
            itemInfoUI.SetActive(true);
            remainNum = ResourceManager.instance.SnackInventory[itemKey];
            remainText.text = "x" + remainNum.ToString();
            SnackData snackData = GameDataManager.Instance.gameData.snackTable[currentItemKey];
            itemInfoIcon.sprite = animalStatBonusList.get(snackData.animalStatBonusType.ToString());
            // Snacks use the same layout as meals, but the plain-number case is the "all" bonus
            // type rather than experience.
            if (snackData.animalStatBonusType == AnimalStatBonusType.all)
            {
                itemInfoText.text = snackData.bonus_amount.ToString();
            }
            else if (snackData.animalStatBonusType == AnimalStatBonusType.weight)
            {
                itemInfoText.text = snackData.bonus_amount.ToString() + "Kg";
            }
            if (remainNum > 0)
            {
                priceUI.SetActive(false);
                itemImage.GetComponent<GrayImageUI>().setNormal();
                dragableItemImage.enabled = true;
            }
            else
            {
                itemImage.GetComponent<GrayImageUI>().setGray();
                dragableItemImage.enabled = false;
            }
        }
        else if (itemType == ItemType.candy)
        {
            priceUI.SetActive(false);
            // Candy has no info panel, and its count comes from the ETC inventory.
            itemInfoUI.SetActive(false);
            remainNum = ResourceManager.instance.ETCInventory[itemKey];
            remainText.text = "x" + remainNum.ToString();
            if (remainNum > 0)
            {
                priceUI.SetActive(false);
                itemImage.GetComponent<GrayImageUI>().setNormal();
                dragableItemImage.enabled = true;
            }
            else
            {
                itemImage.GetComponent<GrayImageUI>().setGray();
                dragableItemImage.enabled = false;
            }
        }
        else if (itemType == ItemType.gift)
        {
            priceUI.SetActive(false);
            itemInfoUI.SetActive(false);
            // Gift slots show no name, only the card image and count.
            itemName.text = string.Empty;
            // For gifts the item key must be an AnimalType member name, since Enum.Parse throws an
            // ArgumentException for any other string, and the count is that animal's card count.
            remainNum = ResourceManager.instance.animalCardInven[(AnimalType)System.Enum.Parse(typeof(AnimalType),itemKey)];
            remainText.text = "x" + remainNum.ToString();
            if (remainNum > 0)
            {
                priceUI.SetActive(false);
                itemImage.GetComponent<GrayImageUI>().setNormal();
                dragableItemImage.enabled = true;
            }
            else
            {
                itemImage.GetComponent<GrayImageUI>().setGray();
                dragableItemImage.enabled = false;
            }
        }
    }
}

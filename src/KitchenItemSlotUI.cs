/*
 * Shows one kitchen shop entry for a meal or a snack: the name with the owned count, the icon, the
 * bonus amount and icon, and a price tinted white or red by whether the player can pay. Both
 * setters write the item key into the GameObject's name, and OnButtonDown later sends that name to
 * KitchenUIController, so the object name carries the selection. SetLock decides whether a press
 * selects the item or shows the kitchen-level condition that unlocks it, using the level stored by
 * the last setter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class KitchenItemSlotUI : MonoBehaviour
{
    public Button buyBtn;

    public Text itemName;
    public Image itemIcon;

    public GameObject lockGO;
    public ScriptableObjectSpriteList itemIconList;

    public Text infoValue;
    public Image infoIcon;
    public ScriptableObjectSpriteList animalBonusIconList;

    public Text price;
    public Image priceIcon;
    public ScriptableObjectSpriteList resourceIconList;

    private bool isLock;
    /// <summary>
    /// Kitchen level from the item data, used only to build the lock-condition text.
    /// </summary>
    private int kitchenLevel;

    public void SetMealData(MealData data, bool buyBtnEnable)
    {
        lockGO.SetActive(false);
        // OnButtonDown reads this name back as the selected item key, so nothing else may rename
        // the object.
        gameObject.name = data.key;

        int remainCount = ResourceManager.instance.MealInventory[data.key];
        // A nonzero count is appended in parentheses, for example "(3)", and a zero count shows
        // the bare name.
        if(remainCount != 0)
        {
            itemName.text = TextHelper.GetText(data.key) + " (" + remainCount + ")";
        }
        else
        {
            itemName.text = TextHelper.GetText(data.key);
        }
        itemIcon.sprite = itemIconList.get(data.key);

        infoValue.text = "+" + data.bonus_amount.ToString();
        infoIcon.sprite = animalBonusIconList.get(data.animalStatBonusType.ToString());

        price.text = data.price.ToString();
        priceIcon.sprite = resourceIconList.get("gold");

        // The price is white when current gold covers it and red otherwise. For example, 90 gold
        // against a price of 100 shows red.
        if (ResourceManager.instance.gold >= data.price)
        {
            price.color = new Color(1f, 1f, 1f);
        }
        else
        {
            price.color = new Color(1f, 0.0f, 0.0f);
        }

        kitchenLevel = data.kitchenLevel;
        // The listener is added only when buyBtnEnable is true, so slots set up with false do
        // nothing when pressed.
        if (buyBtnEnable)
        {
            buyBtn.onClick.AddListener(OnButtonDown);
        }
    }

    public void SetSnackData(SnackData data, bool buyBtnEnable)
    {
        lockGO.SetActive(false);
        gameObject.name = data.key;

        itemName.text = TextHelper.GetText(data.key);
        int remainCount = ResourceManager.instance.SnackInventory[data.key];
        if (remainCount != 0)
        {
            itemName.text = TextHelper.GetText(data.key) + " (" + remainCount + ")";
        }
        else
        {
            itemName.text = TextHelper.GetText(data.key);
        }
        itemIcon.sprite = itemIconList.get(data.key);

        infoValue.text = "+" + data.bonus_amount.ToString();
        infoIcon.sprite = animalBonusIconList.get(data.animalStatBonusType.ToString());
        // A snack is paid for either in gold or in a food item whose key is stored in
        // data.resource.
        if (data.resource == "gold")
        {
            priceIcon.sprite = resourceIconList.get("gold");
            if (ResourceManager.instance.gold >= data.price)
            {
                price.color = new Color(1, 1, 1);
            }
            else
            {
                price.color = new Color(1, 0.0f, 0.0f);
            }
            price.text = data.price.ToString();
        }
        else
        {
            // When paying in food, the owned amount comes from the food inventory, and the text
            // reads owned/needed. For example, 3 owned against 5 needed shows "3/5" in red.
            int remain = ResourceManager.instance.FoodInventory[data.resource];
            priceIcon.sprite = itemIconList.get(data.resource);
            if (remain >= data.price)
            {
                price.color = new Color(1, 1, 1);
            }
            else
            {
                price.color = new Color(1, 0.0f, 0.0f);
            }
            price.text = remain.ToString() + "/" + data.price.ToString();
        }
        kitchenLevel = data.kitchenLevel;
        if (buyBtnEnable)
        {
            buyBtn.onClick.AddListener(OnButtonDown);
        }
    }

    public void SetLock(bool value)
    {
        // OnButtonDown reads this flag, and lockGO shows the lock overlay to match.
        isLock = value;
        lockGO.SetActive(value);
    }

    void OpenLockCondition()
    {
        Debug.Log("lockCondition");
    }

    public void OnButtonDown()
    {
        if (isLock)
        {
            // A locked slot opens the unlock condition for its kitchen level at the slot's own
            // position instead of selecting the item.
            LockConditionUIController.instance.OpenLockMode(CheckCondition.GetConditionText(CheckType.kitchenLevel, kitchenLevel.ToString()), transform.position);
        }
        else
        {
            KitchenUIController.instance.ItemSelected(gameObject.name);
        }
    }
}

/*
 * Draws one inventory entry. Awake hides the main, card and sub-info sections and both icons, and
 * each Set method then switches on only the parts its item kind uses. Meals and snacks show an
 * icon with a stat bonus, food and other items a plain icon, cards and special invites an animal
 * portrait, and costume parts an instantiated part preview. Because the Set methods only switch
 * sections on, a slot keeps showing any section an earlier call enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using EnumData;

public class InventoryItemSlotUI : MonoBehaviour {
    
    [Header("mainInfo")]
    public GameObject mainInfoGO;
	public Text itemName;
	/// <summary>
	/// Meals and snacks use this icon beside the sub info; other items use itemIcon_withoutSubInfo.
	/// </summary>
	public Image itemIcon_withSubInfo;
	public Image itemIcon_withoutSubInfo;
	public ScriptableObjectSpriteList itemIconList;
	public ScriptableObjectSpriteList envObjectSpriteList;

    [Header("subInfo")]
	public GameObject subInfoGO;
	public Text subInfoValue;
	public Image subInfoIcon;
	public ScriptableObjectSpriteList animalStatbonusIconList;

    [Header("cardInfo")]
    public GameObject CardInfoGO;    
    public Image animalPortrait;
    public ScriptableObjectSpriteList portraitIconList;

    [Header("specialInviteInfo")]
    public GameObject SpecialInviteGO;
    public Image animalPortrait_SpecialInvite;


    [Header("costumePartsInfo")]
    public Transform partTrasfomParent;
    public ScriptableObjectGameObjectList costumePartsGOList;

    [Header("amount")]
    public GameObject amountGO;
	public Text amountText;

	void Awake()
	{
		mainInfoGO.SetActive(false);
        CardInfoGO.SetActive(false);
        subInfoGO.SetActive(false);
		itemIcon_withSubInfo.enabled = false;
		itemIcon_withoutSubInfo.enabled = false;
	}

	public void SetMealData(MealData data, int amount)
	{
		mainInfoGO.SetActive(true);
		subInfoGO.SetActive(true);
		itemIcon_withSubInfo.enabled = true;

		// name is this GameObject's name; it becomes the item key.
		name = data.key;
		itemName.text = TextHelper.GetText(data.key);
		itemIcon_withSubInfo.sprite = itemIconList.get(data.key);
		// The bonus is shown with a plus sign (5 becomes "+5") next to the icon of its bonus stat
		// type.
		subInfoValue.text = "+" + data.bonus_amount;
		subInfoIcon.sprite = animalStatbonusIconList.get(data.animalStatBonusType.ToString());

		// A count of exactly 1 hides the amount; any other value, including 0, shows "X" and the
		// number, e.g. "X 3".
		if (amount == 1)
		{
			amountGO.SetActive(false);
		}
		else
		{
			amountGO.SetActive(true);
			amountText.text = "X " + amount;
		}
	}

	/// <summary>
	/// Same layout as SetMealData, reading the same fields from SnackData.
	/// </summary>
	public void SetSnackData(SnackData data, int amount)
	{
		mainInfoGO.SetActive(true);
		subInfoGO.SetActive(true);
		itemIcon_withSubInfo.enabled = true;

		name = data.key;
		itemName.text = TextHelper.GetText(data.key);
		itemIcon_withSubInfo.sprite = itemIconList.get(data.key);
		subInfoValue.text = "+" + data.bonus_amount;
		subInfoIcon.sprite = animalStatbonusIconList.get(data.animalStatBonusType.ToString());

		if (amount == 1)
		{
			amountGO.SetActive(false);
		}
		else
		{
			amountGO.SetActive(true);
			amountText.text = "X " + amount;
		}
	}

	public void SetFoodData(FoodData data, int amount)
	{
		mainInfoGO.SetActive(true);
		itemIcon_withoutSubInfo.enabled = true;

		name = data.key;
		itemName.text = TextHelper.GetText(data.key);
		itemIcon_withoutSubInfo.sprite = itemIconList.get(data.key);

		if (amount == 1)
		{
			amountGO.SetActive(false);
		}
		else
		{
			amountGO.SetActive(true);
			amountText.text = "X " + amount;
		}
	}

	public void SetETC_ItemData(string data, int amount)
	{
		mainInfoGO.SetActive(true);
		itemIcon_withoutSubInfo.enabled = true;

		name = data;
		itemName.text = TextHelper.GetText(data);
		itemIcon_withoutSubInfo.sprite = itemIconList.get(data);

		if (amount == 1)
		{
			amountGO.SetActive(false);
		}
		else
		{
			amountGO.SetActive(true);
			amountText.text = "X " + amount;
		}
	}

	public void SetETC_EnvObjectData(string data, int amount)
	{
		mainInfoGO.SetActive(true);
		itemIcon_withoutSubInfo.enabled = true;

		name = data;
		itemName.text = TextHelper.GetText(data);
		// Environment objects take their icon from envObjectSpriteList rather than the item icon
		// list.
		itemIcon_withoutSubInfo.sprite = envObjectSpriteList.get(data);

		if (amount == 1)
		{
			amountGO.SetActive(false);
		}
		else
		{
			amountGO.SetActive(true);
			amountText.text = "X " + amount;
		}
	}

    /// <summary>
    /// Only CardInfoGO is switched on; the main info section stays as Awake left it, so no name
    /// text or item icon is shown.
    /// </summary>
    public void SetAnimalCardData(AnimalType data, int amount)
    {
        CardInfoGO.SetActive(true);
        
        name = data.ToString();
        animalPortrait.sprite= portraitIconList.get(data.ToString());
                
        if (amount == 1)
        {
            amountGO.SetActive(false);
        }
        else
        {
            amountGO.SetActive(true);
            amountText.text = "X " + amount;
        }
    }

    /// <summary>
    /// Shows the portrait in the special-invite section, using the same portrait list as cards.
    /// </summary>
    public void SetSpecialInviteData(AnimalType data, int amount)
    {
        SpecialInviteGO.SetActive(true);

        name = data.ToString();
        animalPortrait_SpecialInvite.sprite = portraitIconList.get(data.ToString());

        if (amount == 1)
        {
            amountGO.SetActive(false);
        }
        else
        {
            amountGO.SetActive(true);
            amountText.text = "X " + amount;
        }
    }


    /// <summary>
    /// Expects a part key, then '#', then a color index; the text before the first '#' picks the
    /// prefab, and the whole string sets the name and color.
    /// </summary>
    public void SetCostumePartsData(string partsKeyAndColorIndex, int amount)
    {
        mainInfoGO.SetActive(true);
        // Both icons are off because the instantiated part prefab serves as the picture.
        itemIcon_withSubInfo.enabled = false;
        itemIcon_withoutSubInfo.enabled = false;

        string[] splits = partsKeyAndColorIndex.Split('#');

        itemName.text = CostumeHelper.GetCostumePartName(partsKeyAndColorIndex);

        GameObject costumePartsGO = costumePartsGOList.get(splits[0]);
        // Each call adds another instance under partTrasfomParent, with scale, rotation and
        // position reset so it sits in place.
        GameObject instance = Object.Instantiate(costumePartsGO);
        instance.transform.SetParent(partTrasfomParent);
        instance.GetComponent<RectTransform>().localScale = Vector3.one;
        instance.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
        instance.GetComponent<RectTransform>().localPosition = Vector3.zero;

        CostumePartUI costumePartUI = instance.GetComponent<CostumePartUI>();
        costumePartUI.SetColor_partsKeyAndColorIndex(partsKeyAndColorIndex);

        // Only this method handles a slot without amountGO.
        if (amountGO != null)
        {
            if (amount == 1)
            {
                amountGO.SetActive(false);
            }
            else
            {
                amountGO.SetActive(true);
                amountText.text = "X " + amount;
            }
        }
    }

	public void OnButtonDown()
	{
	}
}

/*
 * Fills one costume-set card by setting the set's sprite and localized name, then rebuilding the
 * row of part slots beneath it from one of three sources. SetCostume takes parts and counts from a
 * CostumeSetUIData and picks each part's color from the part table by a stored index.
 * SetAllCostumePart lists every part the set table includes, with a per-part click callback.
 * SetEquippedCostumeSetSlot compares the set's parts with the parts an animal wears. The stored
 * set name is what the action button passes on click, so the button reports whichever set was
 * filled in most recently.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CostumeSetSlotUI : MonoBehaviour
{
    public Image costumeSetImage;
    public Transform costumePartsTransformParent;
    public GameObject costumePartSlotUIPrefab;
    public ScriptableObjectSpriteList costumeSetImageSpriteList;
    public Text setName;
    public GameObject actionBtnGO;
    public Button actionBtn;
    public GameObject giftedTagGO;

    string costumeSetName;

    /// <summary>
    /// Both objects are optional here and start hidden; SetActionBtn or a gifted set turns them on
    /// later.
    /// </summary>
    void Awake()
    {

        if (actionBtnGO != null)
        {
            actionBtnGO.SetActive(false);
        }

        if(giftedTagGO != null)
        {
            giftedTagGO.SetActive(false);
        }
    }

    public void SetActionBtn(UnityAction<string> onClick)
    {
        actionBtnGO.SetActive(true);
        // Clearing earlier listeners first means repeated calls leave a single handler, and the
        // lambda reads costumeSetName when clicked rather than when registered.
        actionBtn.onClick.RemoveAllListeners();
        actionBtn.onClick.AddListener(() => { onClick(costumeSetName); });
    }

    public void SetCostume(string costumeSetName, CostumeSetUIData costumeUIdata)
    {
        this.costumeSetName = costumeSetName;
        costumeSetImage.sprite = costumeSetImageSpriteList.get(costumeSetName);
        setName.text = TextHelper.GetText(costumeSetName);

        // Old part slots are removed first so refilling the card does not stack a second row.
        TransformHelper.RemoveAllChild(costumePartsTransformParent);
        foreach (var item in costumeUIdata.partsData)
        {
            GameObject temp = Instantiate(costumePartSlotUIPrefab);
            temp.transform.SetParent(costumePartsTransformParent);
            // SetParent keeps the world transform by default, so local scale, rotation and
            // position are reset to sit cleanly under the new parent.
            temp.GetComponent<RectTransform>().localScale = Vector3.one;
            temp.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
            temp.GetComponent<RectTransform>().localPosition = Vector3.zero;
            CostumePartSlotUI temp_slot = temp.GetComponent<CostumePartSlotUI>();
            // The color is found in two steps: lastItemsColorCodeIndex gives an index into that
            // part's colorCode array in the part table, so index 2 picks the third code; a part
            // missing from either dictionary throws KeyNotFoundException.
            temp_slot.SetPartSlotUI(item.Key, item.Value, GameDataManager.Instance.gameData.costumePartTable[item.Key].colorCode[costumeUIdata.lastItemsColorCodeIndex[item.Key]]);

        }

        // The tag shows only when the gifted count is above zero; a missing key is logged and
        // leaves the tag in whatever state it already had.
        if (AchievementManager.instance.giftedCostumesetDic.ContainsKey(costumeSetName))
        {
            if((int)AchievementManager.instance.giftedCostumesetDic[costumeSetName] > 0 )
            {
                giftedTagGO.SetActive(true);
            }
        }
        else
        {
            Debug.LogError("giftedCostumesetDic 이 키를 가지고 있지 않습니다." + costumeSetName);
        }

    }

    public void SetAllCostumePart(string costumeSetName, UnityAction<string> onClickParts)
    {
        this.costumeSetName = costumeSetName;
        costumeSetImage.sprite = costumeSetImageSpriteList.get(costumeSetName);
        setName.text = TextHelper.GetText(costumeSetName);

        TransformHelper.RemoveAllChild(costumePartsTransformParent);
        foreach (var item in GameDataManager.Instance.gameData.costumeSetTable[costumeSetName].includedParts)
        {
            GameObject temp = Instantiate(costumePartSlotUIPrefab);
            temp.transform.SetParent(costumePartsTransformParent);
            temp.GetComponent<RectTransform>().localScale = Vector3.one;
            temp.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
            temp.GetComponent<RectTransform>().localPosition = Vector3.zero;
            CostumePartSlotUI temp_slot = temp.GetComponent<CostumePartSlotUI>();
            // Every included part is shown with count 1 and the first color code, regardless of
            // what the player owns.
            temp_slot.SetPartSlotUI(item, 1, GameDataManager.Instance.gameData.costumePartTable[item].colorCode[0]);
            // A click on the part slot passes that part's name to onClickParts.
            temp_slot.SetActionBtn(item, onClickParts);
        }
    }

    public void SetEquippedCostumeSetSlot(AnimalStat animalStat)
    {
        this.costumeSetName = animalStat.data.costumeSetName;
        costumeSetImage.sprite = costumeSetImageSpriteList.get(costumeSetName);
        setName.text = TextHelper.GetText(costumeSetName);


        TransformHelper.RemoveAllChild(costumePartsTransformParent);
        foreach (var costumeSetIncludeItem in GameDataManager.Instance.gameData.costumeSetTable[costumeSetName].includedParts)
        {
            // Scans the animal's worn parts for a name match; index then holds the match position
            // and is used only when find is true.
            int index = 0;
            bool find = false;
            foreach (var costumeParts in animalStat.data.costumeParts)
            {
                if (costumeSetIncludeItem == costumeParts.partName)
                {
                    find = true;
                    break;
                }
                index++;
            }
            GameObject temp = Instantiate(costumePartSlotUIPrefab);
            temp.transform.SetParent(costumePartsTransformParent);
            temp.GetComponent<RectTransform>().localScale = Vector3.one;
            temp.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
            temp.GetComponent<RectTransform>().localPosition = Vector3.zero;
            CostumePartSlotUI temp_slot = temp.GetComponent<CostumePartSlotUI>();
            if(find)
            {
                // A worn part uses its own saved color and shows the animal's main-skill stat
                // bonus, and each worn slot receives the same bonus values.
                temp_slot.SetPartSlotUI(costumeSetIncludeItem, 1, animalStat.data.costumeParts[index].colorCode);
                temp_slot.SetStatBonus (animalStat.GetMainSkillType().ToString(), animalStat.GetCostumePartStatBonus());
            }
            else
            {
                // A part that is not worn shows count 0 in opaque white.
                temp_slot.SetPartSlotUI(costumeSetIncludeItem, 0, "#FFFFFFFF");
                
            }

        }
    }

    public void OnButtonDown()
    {
       
    }
}

/// <summary>
/// Input for SetCostume: partsData maps a part name to an owned count, and lastItemsColorCodeIndex
/// maps the same names to colorCode indexes, so both need matching keys.
/// </summary>
public class CostumeSetUIData
{
    public int totalCount;
    public Dictionary<string, int> partsData = new Dictionary<string, int>();
    public Dictionary<string, int> lastItemsColorCodeIndex = new Dictionary<string, int>();
}

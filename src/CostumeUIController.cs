using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The wardrobe of one animal: the set it wears, its costume sets with the parts owned of each,
/// and every owned part of its kind. A part put on is taken from the inventory and replaces the
/// part of that name the animal wore, which goes back; so another colour of a worn part recolours
/// it. A new part adds the part bonus to the main skill, and a set worn whole adds the set bonus.
/// </summary>
public class CostumeUIController : MonoBehaviour
{
    public static CostumeUIController instance;

    public GameObject costumeUI;
    public CostumeSetSlotUI equippedSetSlot;
    public GameObject costumeSetSlotPrefab;
    public Transform costumeSetSlotParent;
    public GameObject costumePartSlotPrefab;
    public Transform costumePartSlotParent;

    AnimalStat animalStat;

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

    public void Open(AnimalStat stat)
    {
        animalStat = stat;
        costumeUI.SetActive(true);
        Render();
    }

    public void Close()
    {
        costumeUI.SetActive(false);
    }

    void Render()
    {
        GameData gameData = GameDataManager.Instance.gameData;
        AnimalType animalType = animalStat.data.animalType;

        bool wearsSet = animalStat.data.costumeSetName != "none";
        equippedSetSlot.gameObject.SetActive(wearsSet);
        if (wearsSet)
        {
            equippedSetSlot.SetEquippedCostumeSetSlot(animalStat);
        }

        TransformHelper.RemoveAllChild(costumeSetSlotParent);
        foreach (KeyValuePair<string, CostumeSetUIData> costumeSet in CostumeHelper.Get_OnCollectingCostumeSetDic(animalType))
        {
            CostumeSetSlotUI slot = NewSlot(costumeSetSlotPrefab, costumeSetSlotParent).GetComponent<CostumeSetSlotUI>();
            slot.SetCostume(costumeSet.Key, costumeSet.Value);
            if (!costumeSet.Value.partsData.ContainsValue(0))
            {
                slot.SetActionBtn(PutOnSet);
            }
        }

        TransformHelper.RemoveAllChild(costumePartSlotParent);
        foreach (KeyValuePair<ScString, ScInt> part in ResourceManager.instance.CostumePart_Inventory)
        {
            CostumePartSaveData partData = CostumeHelper.GetCostumePartSaveData(part.Key);
            if (part.Value > 0 && gameData.costumePartTable[partData.partName].animalType == animalType)
            {
                CostumePartSlotUI slot = NewSlot(costumePartSlotPrefab, costumePartSlotParent).GetComponent<CostumePartSlotUI>();
                slot.SetPartSlotUI(partData.partName, part.Value, partData.colorCode);
                slot.SetActionBtn(part.Key, PutOnPart);
            }
        }
    }

    GameObject NewSlot(GameObject prefab, Transform parent)
    {
        GameObject slot = (GameObject)Instantiate(prefab);
        slot.transform.SetParent(parent);
        slot.transform.localScale = Vector3.one;
        return slot;
    }

    /// <summary>
    /// Puts on each part of the set in the colour last owned.
    /// </summary>
    void PutOnSet(string costumeSetName)
    {
        CostumeSetUIData costumeSet = CostumeHelper.Get_OnCollectingCostumeSetDic(animalStat.data.animalType)[costumeSetName];
        foreach (KeyValuePair<string, int> colorIndex in costumeSet.lastItemsColorCodeIndex)
        {
            PutOn(CostumeHelper.PartsNameToCostumeInventoryKey(colorIndex.Key, colorIndex.Value));
        }
        Render();
    }

    void PutOnPart(string costumePartInventoryKey)
    {
        PutOn(costumePartInventoryKey);
        Render();
    }

    void PutOn(string costumePartInventoryKey)
    {
        if (!ResourceManager.instance.Minus_CostumePart(costumePartInventoryKey, 1))
            return;

        CostumePartSaveData part = CostumeHelper.GetCostumePartSaveData(costumePartInventoryKey);
        List<CostumePartSaveData> wornParts = animalStat.data.costumeParts;
        int worn = wornParts.FindIndex(wornPart => wornPart.partName == part.partName);
        if (worn >= 0)
        {
            string[] colorCodes = GameDataManager.Instance.gameData.costumePartTable[part.partName].colorCode;
            ResourceManager.instance.Add_CostumePart(CostumeHelper.PartsNameToCostumeInventoryKey(part.partName, Array.IndexOf(colorCodes, (string)wornParts[worn].colorCode)), 1);
            wornParts[worn] = part;
        }
        else
        {
            wornParts.Add(part);
            animalStat.GiveMainSkillBonus(animalStat.GetCostumePartStatBonus());
        }
        animalStat.GetComponent<CostumeSet>().SetCostumePart(part.partName, part.colorCode);
        CheckWholeSet();
    }

    /// <summary>
    /// A set of the animal whose every part it now wears becomes its set, and counts as gifted.
    /// </summary>
    void CheckWholeSet()
    {
        foreach (KeyValuePair<string, CostumeSetData> costumeSet in CostumeSet.GetAllCostume(animalStat.data.animalType))
        {
            bool whole = Array.TrueForAll(costumeSet.Value.includedParts, partName => animalStat.data.costumeParts.Exists(wornPart => wornPart.partName == partName));
            if (whole && animalStat.data.costumeSetName != costumeSet.Key)
            {
                animalStat.data.costumeSetName = costumeSet.Key;
                animalStat.GiveMainSkillBonus(animalStat.GetCostumeSetStatBonus());
                AchievementManager.instance.giftedCostumesetDic[costumeSet.Key] += 1;
            }
        }
    }
}

/*
 * Fills the explore field selection window and the lock popup. OpenExploreField clears a fixed set
 * of container children under ExploreSlotParent and places one slot per entry of the field data
 * table, in table order. Slots whose condition check fails are shown locked, and any leftover
 * containers get coming-soon slots. OpenLockPopupUI gathers graduated animals of a given tier at
 * or above a given level and shows the first two of them in two fixed slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MyScripts/ExploreSystem/ExploreSelectUIController")]
public class ExploreSelectUIController : MonoBehaviour
{
    [Header("ExploreSelectUI")]
    public static ExploreSelectUIController instance;

    public GameObject SelectWindowUI;

    public GameObject ExploreSlotPrefab;
    public Transform ExploreSlotParent;


    [Header("LockPopupUI")]
    public GameObject LockPopupUI;
    public Text graduationTier;
    public Transform GraduatedAnimalList;
    public GameObject GraduatedAnimalPrefab;
    public Text descriptionText;

    void Awake()
    {
        // Singleton reference; a duplicate removes only its own component.
        if(instance==null)
        {
            instance = this;
        }
        else if(instance!=this)
        {
            Destroy(this);
        }
    }
    public void OpenExploreField()
    {
        // Does nothing while the tutorial keeps "exploreSlot" locked.
        if (TutorialManager.instance.IsLocked("exploreSlot"))
            return;
        SelectWindowUI.SetActive(true);

        // Empties each container child but keeps the containers themselves, so their layout
        // positions stay.
        for (int i = 0; i < ExploreSlotParent.childCount; i++)
        {
            TransformHelper.RemoveAllChild(ExploreSlotParent.GetChild(i));
        }

        int slotCount = 0;
        // Fields fill containers in enumeration order. There must be at least as many containers
        // as fields, or GetChild is called out of range.
        foreach (KeyValuePair<string, FieldData> field in GameDataManager.Instance.gameData.fieldDataTable)
        {
            GameObject ExploreSlot = Instantiate(ExploreSlotPrefab);
            ExploreSlot.transform.SetParent(ExploreSlotParent.GetChild(slotCount));
            ExploreSlot.GetComponent<RectTransform>().localPosition = Vector3.zero;
            ExploreSlot.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            ExploreSlot.GetComponent<ExploreSlot>().Set(field.Value);

            // A field whose check type and values fail CheckCondition is shown locked.
            if (!CheckCondition.Check(field.Value.checkType, field.Value.checkValue1, field.Value.checkValue2))
            {
                ExploreSlot.GetComponent<ExploreSlot>().SetLock();
            }
            slotCount++;
        }

        // Leftover containers get coming-soon slots numbered from 1; for example, 3 fields and 5
        // containers give numbers 4 and 5.
        for (int i = GameDataManager.Instance.gameData.fieldDataTable.Count; i < ExploreSlotParent.childCount; i++)
        {
            GameObject ExploreSlot = Instantiate(ExploreSlotPrefab);
            ExploreSlot.transform.SetParent(ExploreSlotParent.GetChild(i));
            ExploreSlot.GetComponent<RectTransform>().localPosition = Vector3.zero;
            ExploreSlot.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            ExploreSlot.GetComponent<ExploreSlot>().SetComingSoon(i+1);
        }
    }

    public void OpenLockPopupUI(int tier, int graduationLevel, string description)
    {
        List<AnimalSaveData> graduatedAnimalsSaveData = new List<AnimalSaveData>();
        // Scans every graduation record for saved animals whose base tier equals the given tier
        // and whose level is at least graduationLevel. For example, with tier 2 and level 10, a
        // tier-2 animal at level 12 is kept and one at level 9 is not.
        foreach (GraduationData i in GraduationDataManager.instance.graduationDataList)
        {
            foreach (AnimalSaveData saveData in i.graduationAnimalDataList)
            {
                if (GameDataManager.Instance.gameData.animalBaseStatTable[saveData.animalType].tier == tier)
                {
                    if (saveData.animalLevel >= graduationLevel)
                    {
                        graduatedAnimalsSaveData.Add(saveData);
                    }
                }
            }
        }

        LockPopupUI.SetActive(true);
        TransformHelper.RemoveAllChild(GraduatedAnimalList);

        // Always exactly two slots: the first two matches fill them in order, and any slot without
        // a match shows empty.
        for (int i=0;i<2;i++)
        {
            GameObject slotGO = Instantiate(GraduatedAnimalPrefab);
            slotGO.transform.SetParent(GraduatedAnimalList);
            slotGO.GetComponent<RectTransform>().localPosition = Vector3.zero;
            slotGO.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            if (i < graduatedAnimalsSaveData.Count)
            {
                slotGO.GetComponent<ExploreLockAnimalSlot>().SetSlot(graduatedAnimalsSaveData[i]);
            }
            else
            {
                slotGO.GetComponent<ExploreLockAnimalSlot>().SetEmpty();
            }
        }

        graduationTier.text = tier.ToString();
        descriptionText.text = description;
    }

    public void close()
    {
        SelectWindowUI.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

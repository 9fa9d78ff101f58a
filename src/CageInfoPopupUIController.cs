/*
 * Manages the garden info popup for the garden CageManager currently shows. Open checks a tutorial
 * lock and then calls Render, which destroys and rebuilds every slot list from the current cage on
 * each call. Each slot index is sorted into one of four states, tested in this order: filled,
 * empty, buyable or locked. The buy and keep handlers ask CageManager to change the cage and
 * redraw only when that call succeeds. OpenEnvObjectInfo stores the tapped decoration in
 * selectedEnvObject, so it must run before OnClick_LevelUp, which reads that field.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The garden info popup, with the current garden's animal, harvest and landscape slots, the
/// garden picker and the garden purchase. A slot shows its object, is empty, can be bought (the
/// next one, once the account level of its lock table is reached) or is locked. A decoration
/// tapped in edit mode opens its info, where it levels up.
/// </summary>
public class CageInfoPopupUIController : MonoBehaviour
{
    public static CageInfoPopupUIController instance;

    public GameObject cageInfoPopup;
    public GameObject buyEnvObjSlotAlam;
    public GameObject envObjectSlotPrefab;
    public Transform harvestSlotParent;
    public Transform landScapeSlotParent;
    public GameObject animalSlotPrefab;
    public Transform animalSlotParent;
    public GameObject gardenSelectSlotPrefab;
    public Transform gardenSelectSlotParent;

    [Header("EnvObject Info")]
    public GameObject envObjectInfoPopup;
    public EnvObjectInfoUI currentLevelInfo;
    public EnvObjectInfoUI nextLevelInfo;
    public Image levelUpPriceIcon;
    public Text levelUpPrice;
    public ScriptableObjectSpriteList resourceIconList;

    /// <summary>
    /// Set only by OpenEnvObjectInfo; it stays null until a decoration's info has been opened.
    /// </summary>
    EnvObject selectedEnvObject;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // Destroys only this component, so a duplicate GameObject stays in the scene without a
            // controller.
            Destroy(this);
        }
    }

    public void Open()
    {
        // While the tutorial lock is on, the popup stays hidden and Render does not run.
        if (TutorialManager.instance.IsLocked("GardenManageMenu"))
            return;
        cageInfoPopup.SetActive(true);
        Render();
    }

    public void Close()
    {
        cageInfoPopup.SetActive(false);
    }

    void Render()
    {
        CageManager cageManager = CageManager.instance;
        Cage cage = cageManager.GetCurrentCage();
        // This index picks the column of the per-garden maximum arrays and lock tables, so all
        // three slot lists follow the current garden.
        int cageIndex = cageManager.currentCageIndex;

        // Harvest slots cost gems and landscape slots cost gold. The price is read once per
        // Render, and only the single buyable slot shows it.
        RenderEnvObjectSlots(harvestSlotParent, EnvObjType.harvest, cage.availableHarvestSlotNum, CageManager.EnvObjectHarvestNumMax[cageIndex],
            CageManager.envHarvestSlotLock, ResourceType.gem, cageManager.GetNextHarvestSlotPrice(), OnClick_BuyHarvestSlot);
        RenderEnvObjectSlots(landScapeSlotParent, EnvObjType.landscape, cage.availableLandScapeSlotNum, CageManager.EnvObjectLandScapeNumMax[cageIndex],
            CageManager.envLandScapeSlotLock, ResourceType.gold, cageManager.GetNextLandscapeSlotPrice(), OnClick_BuyLandScapeSlot);

        // Clearing the old children first matters: without it, every Render would add a further
        // set of slots.
        TransformHelper.RemoveAllChild(animalSlotParent);
        AnimalStat[] animals = cage.GetNormalAnimalStats();
        for (int i = 0; i < CageManager.AnimalNumMax[cageIndex]; i++)
        {
            AnimalThumnailSlotUI slot = NewSlot(animalSlotPrefab, animalSlotParent).GetComponent<AnimalThumnailSlotUI>();
            // Example: with 2 animals, availableAnimalSlotNum 3 and a maximum of 5, slots 0 and 1
            // are filled and slot 2 is empty. Slot 3 is buyable only if the account level meets
            // animalSlotLock[3, cageIndex], and slot 4 is locked.
            if (i < animals.Length)
                slot.SetSlot(animals[i]);
            else if (i < cage.availableAnimalSlotNum)
                slot.SetEmptySlot();
            else if (i == cage.availableAnimalSlotNum && IsSlotOpen(CageManager.animalSlotLock, i))
                slot.SetBuySlot(ResourceType.gem, cageManager.GetNextAnimalSlotPrice(), OnClick_BuyAnimalSlot, i);
            else
                slot.SetLockSlot(slotNum => OpenSlotLock(CageManager.animalSlotLock, slotNum), i);
        }

        TransformHelper.RemoveAllChild(gardenSelectSlotParent);
        // One picker slot is made per garden, and each passes its own index to OnClick_Garden.
        for (int i = 0; i < cageManager.CageArray.Length; i++)
        {
            NewSlot(gardenSelectSlotPrefab, gardenSelectSlotParent).GetComponent<GardenSelectSlot>().Set(i, OnClick_Garden);
        }
    }

    void RenderEnvObjectSlots(Transform parent, EnvObjType objType, int available, int max, ScInt[,] lockTable, ResourceType priceType, int price, UnityEngine.Events.UnityAction<int> onBuy)
    {
        TransformHelper.RemoveAllChild(parent);
        // Only decorations of the requested type are kept, and their order in GetAllEnvObjects
        // decides which slot each one fills.
        EnvObject[] envObjects = System.Array.FindAll(CageManager.instance.GetCurrentCage().GetAllEnvObjects(), envObject => envObject.data.objType == objType);
        for (int i = 0; i < max; i++)
        {
            EnvObjectSlot slot = NewSlot(envObjectSlotPrefab, parent).GetComponent<EnvObjectSlot>();
            // The states follow the same order as the animal slots. A slot beyond the available
            // count becomes buyable only at index available, so slots are bought one at a time and
            // in order.
            if (i < envObjects.Length)
                slot.SetEnvObjSlot(envObjects[i], OnClick_KeepEnvObject);
            else if (i < available)
                slot.SetEmptySlot(objType, buyEnvObject);
            else if (i == available && IsSlotOpen(lockTable, i))
                slot.SetBuySlot(priceType, price, onBuy, i);
            else
                slot.SetLockSlot(slotNum => OpenSlotLock(lockTable, slotNum), i);
        }
    }

    GameObject NewSlot(GameObject prefab, Transform parent)
    {
        GameObject slot = (GameObject)Instantiate(prefab);
        // SetParent keeps the world scale by default, so the local scale can change under the UI
        // parent; the next line resets it to one.
        slot.transform.SetParent(parent);
        slot.transform.localScale = Vector3.one;
        return slot;
    }

    /// <summary>
    /// The lock tables hold the account level a slot needs, one row per slot and a column per
    /// garden.
    /// </summary>
    bool IsSlotOpen(ScInt[,] lockTable, int slotNum)
    {
        // The cell value is passed to CheckCondition as text. Example: slot 3 in garden 1 reads
        // lockTable[3, 1].
        return CheckCondition.Check(CheckType.accountLevel, lockTable[slotNum, CageManager.instance.currentCageIndex].ToString());
    }

    void OpenSlotLock(ScInt[,] lockTable, int slotNum)
    {
        // The same cell as IsSlotOpen supplies the level shown in the lock message.
        LockConditionUIController.instance.OpenLockMode(CheckCondition.GetConditionText(CheckType.accountLevel, lockTable[slotNum, CageManager.instance.currentCageIndex].ToString()));
    }

    /// <summary>
    /// A slot the player can't pay for is refused before the purchase.
    /// </summary>
    bool CanPay(ResourceType priceType, int price)
    {
        if (ResourceManager.instance.IsEnoughResource(priceType, price))
            return true;
        // The message key comes from the enum name, for example "NotEnough_gem".
        msgPopupUIController.instance.open(TextHelper.GetText("NotEnough_" + priceType));
        return false;
    }

    void OnClick_BuyHarvestSlot(int slotNum)
    {
        // The && short-circuit means BuyHarvestSlot runs only when the player can pay, and Render
        // runs only when the purchase returns true.
        if (CanPay(ResourceType.gem, CageManager.instance.GetNextHarvestSlotPrice()) && CageManager.instance.BuyHarvestSlot())
            Render();
    }

    void OnClick_BuyLandScapeSlot(int slotNum)
    {
        if (CanPay(ResourceType.gold, CageManager.instance.GetNextLandscapeSlotPrice()) && CageManager.instance.BuyLandScapeSlot())
            Render();
    }

    void OnClick_BuyAnimalSlot(int slotNum)
    {
        if (CanPay(ResourceType.gem, CageManager.instance.GetNextAnimalSlotPrice()) && CageManager.instance.BuyAnimalSlot())
            Render();
    }

    void OnClick_KeepEnvObject(EnvObject envObject)
    {
        // Render follows so that the slot lists reflect the cage after the change.
        CageManager.instance.KeepInven_EnvObject(envObject);
        Render();
    }

    void OnClick_Garden(int cageIndex)
    {
        // The popup closes before the garden switches, so the next Open renders the new garden.
        Close();
        CageManager.instance.ChangeCurrentCage(cageIndex);
    }

    public void SetBuyEnvObjSlotAlam(bool on)
    {
        buyEnvObjSlotAlam.SetActive(on);
    }

    /// <summary>
    /// An empty slot was tapped: the decoration catalogue opens to pick what goes in it.
    /// </summary>
    public void buyEnvObject()
    {
        // The popup closes so the decoration catalogue opens on its own.
        Close();
        EnvObjectBookUIController.instance.Open();
    }

    /// <summary>
    /// The object at its level and, below its maxLevel, at the next level with the price of the
    /// level-up: the object's own price.
    /// </summary>
    public void OpenEnvObjectInfo(EnvObject envObject)
    {
        selectedEnvObject = envObject;
        envObjectInfoPopup.SetActive(true);
        currentLevelInfo.Set(envObject, envObject.level);
        // At maxLevel the next-level panel is hidden, but the price fields below are still filled
        // in.
        bool levelUpEnable = envObject.level < envObject.data.maxLevel;
        nextLevelInfo.gameObject.SetActive(levelUpEnable);
        if (levelUpEnable)
        {
            nextLevelInfo.Set(envObject, envObject.level + 1);
        }
        // The icon is looked up by the price type's enum name.
        levelUpPriceIcon.sprite = resourceIconList.get(envObject.data.priceType.ToString());
        levelUpPrice.text = envObject.data.priceValue.ToString();
    }

    public void CloseEnvObjectInfo()
    {
        envObjectInfoPopup.SetActive(false);
    }

    /// <summary>
    /// A music box's level is the music-box level, one below it.
    /// </summary>
    public void OnClick_LevelUp()
    {
        EnvObjData data = selectedEnvObject.data;
        // The tutorial lock check comes after the data read above, so selectedEnvObject must
        // already be set.
        if (TutorialManager.instance.IsLocked("envObj_levelup"))
            return;
        if (selectedEnvObject.level >= data.maxLevel)
        {
            msgPopupUIController.instance.open(TextHelper.GetText("envObj_maxLevel"));
            return;
        }
        // CanPay shows its own shortage message, so this line only has to return.
        if (!CanPay(data.priceType, data.priceValue))
            return;

        // Any price type other than gem is spent as gold.
        if (data.priceType == ResourceType.gem)
            ResourceManager.instance.SpendGem(data.priceValue);
        else
            ResourceManager.instance.spendGold(data.priceValue);
        // The level is raised only after the payment has been taken.
        selectedEnvObject.level += 1;
        if (selectedEnvObject.GetComponent<MusicBox>() != null)
        {
            // Example: a box going from level 3 to 4 makes musicBoxLevel the larger of its old
            // value and 3. Mathf.Max means this value is never lowered.
            MusicBoxManager.instance.musicBoxLevel = Mathf.Max(MusicBoxManager.instance.musicBoxLevel, selectedEnvObject.level - 1);
        }
        // The info popup is reopened first to show the new level, then the slot lists are redrawn.
        OpenEnvObjectInfo(selectedEnvObject);
        Render();
    }
}

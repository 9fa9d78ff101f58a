/*
 * Keeps the player's resources in one scene singleton: gold, gems, account level and experience,
 * and per-item counts for food, meals, snacks, other items, environment objects, costume parts,
 * animal cards and screenshot items. Awake creates the empty dictionaries. Reset then fills them
 * with zeroed keys from the game data tables, and UpdateInventory adds any keys a newer table has
 * without touching existing counts. Most Add methods clamp to MAX_INVENTORY_AMOUNT, and most Minus
 * methods refuse to go below zero. Only the meal and snack methods raise InventoryAmountChanged,
 * and gold, gem and level changes call refreshUI on the resource UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Entry for one environment object type; each owned copy is one stack element holding that copy's
/// level.
/// </summary>
[Serializable]
public struct Inventory_EnvObjectData_Stackable
{
    public Stack<ScInt>    levelStack;
}

public class ResourceManager : MonoBehaviour
{
    /// <summary>
    /// The names of these members are used as ETCInventory keys through ToString, so they must
    /// match the keys that Reset adds.
    /// </summary>
    public enum etc_item_type
    {
        activitiesCandy,
        sandglass
    }

    public static ResourceManager instance = null;

    /// <summary>
    /// Upper bound for the clamped Add methods; gold, gems and first-time dictionary adds are not
    /// clamped against it.
    /// </summary>
    private static ScInt MAX_INVENTORY_AMOUNT = 99999;

    //보유한 자원 정보
    public ScLong gold = 0;
    public ScInt gem = 0;
    public ScInt accountLevel = 1;  //계정 레벨은 다른 레벨들과 다르게 0에서 시작하딘 1에서 시작한다.
    public ScInt accountLevelExp = 0;
    public string gardenName = string.Empty;

    public Dictionary<ScString, ScInt> FoodInventory;
    public Dictionary<ScString, ScInt> MealInventory;
    public Dictionary<ScString, ScInt> SnackInventory;

    //key를 타입으로 하여 ETC 아이템 관리 
    public Dictionary<ScString, ScInt> ETCInventory;
    /// <summary>
    /// Because levelStack is a reference, pushing or popping through the dictionary indexer changes
    /// the stored stack even though the struct itself is returned as a copy.
    /// </summary>
    public Dictionary<ScString, Inventory_EnvObjectData_Stackable> ETC_EnvObject_Inventory;
    public Dictionary<ScString, ScInt> CostumePart_Inventory;

    //사용한 쿠폰 코드 
    public Dictionary<ScString, ScInt> RedeemedCouponCode;

    public Dictionary<AnimalType, ScInt> animalCardInven;
    public Dictionary<AnimalType, ScInt> animalSpecialInviteCardInven;
    public Dictionary<string, bool> ScreenShotItemInven;


    //자원이 변경 됬을 때 호출 
    //변경된 자원의 key와 변화한 양을 전해준다 
    public static event Action<ScString, ScInt> InventoryAmountChanged;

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

        animalCardInven = new Dictionary<AnimalType, ScInt>();
        animalSpecialInviteCardInven = new Dictionary<AnimalType, ScInt>();
        // Keys are made by casting 0 to count-1, so they match the enum's members only when its
        // values run consecutively from zero.
        for(int i=0;i<Enum.GetNames(typeof(AnimalType)).Length;i++)
        {
            animalCardInven.Add((AnimalType)i, 0);
            animalSpecialInviteCardInven.Add((AnimalType)i, 0);
        }
        FoodInventory = new Dictionary<ScString, ScInt>();
        MealInventory = new Dictionary<ScString, ScInt>();
        SnackInventory = new Dictionary<ScString, ScInt>();
        ETCInventory = new Dictionary<ScString, ScInt>();
        ETC_EnvObject_Inventory = new Dictionary<ScString, Inventory_EnvObjectData_Stackable>();
        CostumePart_Inventory = new Dictionary<ScString, ScInt>();
        RedeemedCouponCode = new Dictionary<ScString, ScInt>();
        ScreenShotItemInven = new Dictionary<string, bool>();
    }

    // 초기 데이타 값으로 변경 
    public void Reset()
    {
        // Rebuilds the animal dictionaries, but only clears and refills the other inventories, so
        // Awake must have run first.
        gardenName = TextHelper.GetText("firstGardenName");
        gold = 0;
        accountLevel = 1;
        accountLevelExp = 0;
        gem = 0;

        animalCardInven = new Dictionary<AnimalType, ScInt>();
        animalSpecialInviteCardInven = new Dictionary<AnimalType, ScInt>();
        for (int i = 0; i < Enum.GetNames(typeof(AnimalType)).Length; i++)
        {
            animalCardInven.Add((AnimalType)i, 0);
            animalSpecialInviteCardInven.Add((AnimalType)i, 0);
        }

        FoodInventory.Clear();
        // Every food, meal and snack key from the game tables starts at 0, so later indexer reads
        // on those keys do not throw.
        foreach(KeyValuePair<string, FoodData> item in GameDataManager.Instance.gameData.foodTable)
        {
            FoodInventory.Add(item.Key, 0);
        }

        MealInventory.Clear();
        foreach (KeyValuePair<string, MealData> item in GameDataManager.Instance.gameData.mealTable)
        {
            MealInventory.Add(item.Key, 0);
        }

        SnackInventory.Clear();
        foreach (KeyValuePair<string, SnackData> item in GameDataManager.Instance.gameData.snackTable)
        {
            SnackInventory.Add(item.Key, 0);
        }

        ETCInventory.Clear();
        // These two keys are the only ETC keys; AddETC_Item, GetETC_ItemNum and MinusETC_Item
        // depend on them being present.
        ETCInventory.Add("activitiesCandy", 0);
        ETCInventory.Add("sandglass", 0);

        //초기에 재료 지급 
        MealInventory["small_vegetable"] = 5;

        ETC_EnvObject_Inventory.Clear();
        foreach (KeyValuePair<string, EnvObjData> item in GameDataManager.Instance.gameData.envObjectTable)
        {
            Inventory_EnvObjectData_Stackable stack = new Inventory_EnvObjectData_Stackable();
            stack.levelStack = new Stack<ScInt>();
            ETC_EnvObject_Inventory.Add(item.Key, stack);
        }

        CostumePart_Inventory.Clear();

        // Runs before the coupon and screenshot inventories are reset, but neither is read by the
        // amount display code shown here.
        ResourceUIController.instance.refreshUI();

        RedeemedCouponCode = new Dictionary<ScString, ScInt>();

        // 스크린샷 무료 아이템 리셋
        ScreenShotItemInven.Clear();
        foreach (KeyValuePair<string, ScreenShotItemData> item in GameDataManager.Instance.gameData.ScreenShotItemTable)
        {
            // Screenshot items start with the table's freeItem flag rather than false.
            ScreenShotItemInven.Add(item.Key, item.Value.freeItem);
        }
    }

    //새로운 게임 데이터를 불러왔을 때 인벤토리 동기화 
    public void UpdateInventory()
    {
        // Adds only missing keys, so loaded counts survive; keys removed from the tables stay in
        // the inventories, and ETC and costume inventories are not checked.
        for (int i = 0; i < Enum.GetNames(typeof(AnimalType)).Length; i++)
        {
            if(animalCardInven.ContainsKey((AnimalType)i) == false)
                animalCardInven.Add((AnimalType)i, 0);

            if (animalSpecialInviteCardInven.ContainsKey((AnimalType)i) == false)
                animalSpecialInviteCardInven.Add((AnimalType)i, 0);
        }

        foreach (KeyValuePair<string, FoodData> item in GameDataManager.Instance.gameData.foodTable)
        {
            if (FoodInventory.ContainsKey(item.Key) == false)
            {
                FoodInventory.Add(item.Key, 0);
            }
        }
        foreach (KeyValuePair<string, MealData> item in GameDataManager.Instance.gameData.mealTable)
        {
            if (MealInventory.ContainsKey(item.Key) == false)
            {
                MealInventory.Add(item.Key, 0);
            }
        }
        foreach (KeyValuePair<string, SnackData> item in GameDataManager.Instance.gameData.snackTable)
        {
            if (SnackInventory.ContainsKey(item.Key) == false)
            {
                SnackInventory.Add(item.Key, 0);
            }
        }
        foreach (KeyValuePair<string, EnvObjData> item in GameDataManager.Instance.gameData.envObjectTable)
        {
            if (ETC_EnvObject_Inventory.ContainsKey(item.Key) == false)
            {
                Inventory_EnvObjectData_Stackable stack = new Inventory_EnvObjectData_Stackable();
                stack.levelStack = new Stack<ScInt>();
                ETC_EnvObject_Inventory.Add(item.Key, stack);
            }
        }
        foreach (KeyValuePair<string, ScreenShotItemData> item in GameDataManager.Instance.gameData.ScreenShotItemTable)
        {
            if (ScreenShotItemInven.ContainsKey(item.Key) == false)
            {
                ScreenShotItemInven.Add(item.Key, item.Value.freeItem);
            }
        }
    }

    #region 재료
    // 재료 추가
    public void AddFood(string key, int num)
    {
        // Negative num can lower the count, and the clamp stops it at 0; for example 99990 + 20 is
        // stored as 99999. A key absent from FoodInventory makes the indexer throw.
        FoodInventory[key] = (ScInt)Mathf.Clamp(FoodInventory[key] + num, 0, MAX_INVENTORY_AMOUNT);
    }

    // 재료 감소 
    public bool MinusFood(string key, int num)
    {
        // On a shortfall the count is still set to 0 and false is returned; for example 3 minus 5
        // leaves 0.
        if (FoodInventory[key] - num >= 0)
        {
            FoodInventory[key] -= num;
            return true;
        }
        else
        {
            FoodInventory[key] = 0;
            return false;
        }
    }
    #endregion


    #region 음식

    // 음식 추가
    public void AddMeal(string key, int num)
    {
        // The old count is kept so the event reports the change after clamping; with 99995 and num
        // 10 the stored count is 99999 and the event gets 4.
        ScInt orgNum = MealInventory[key];
        MealInventory[key] = (ScInt)Mathf.Clamp(MealInventory[key] + num, 0, MAX_INVENTORY_AMOUNT);
        
        //변경 이벤트를 발생시킨다 
        if (InventoryAmountChanged != null)
        {
            // Raised even when clamping leaves the count unchanged, in which case the amount
            // passed is 0.
            InventoryAmountChanged(key, MealInventory[key] - orgNum);
        }
    }

    // 음식 재료는 먹이기 실행할 때 한번 감소 하므로 CheckMealMaterial, SpendMealMaterial을 하나의 함수로 바꿈 
    public bool MinusMeal(string key, int num)
    {
        // On success the event gets the positive amount spent, the opposite sign to AddMeal's
        // report; on a shortfall the count becomes 0 and no event is raised.
        if (MealInventory[key] - num >= 0)
        {
            MealInventory[key] -= num;

            if(InventoryAmountChanged != null)
            {
                //변경 이벤트를 발생시킨다 (음식의 경우에는 얼마나 증가했는지가 아니라 얼마나 소모했는지를 알려준다)
                InventoryAmountChanged(key, num);
            }

            return true;
        }
        else
        {
            MealInventory[key] = 0;
            return false;
        }
    }

    public string SelectOneMeal()
    {
        // Reads the static instance, not this object, and returns the first key with a positive
        // count in the dictionary's enumeration order, or null when every meal is at 0.
        foreach (KeyValuePair<ScString, ScInt> item in instance.MealInventory)
        {
            if (item.Value > 0)
            {
                return item.Key;
            }
        }
        Debug.Log("MinusAnyMeal returns nothing ");
        return null;
    }
    #endregion


    #region 간식
    // 간식 추가
    public void AddSnack(string key, int num)
    {
        // A new key is stored with num unclamped, and orgNum stays 0 so the event reports the
        // whole num.
        ScInt orgNum = 0;
        if (SnackInventory.ContainsKey(key) == false)
        {
            SnackInventory.Add(key, num);
        }
        else
        {
            orgNum = SnackInventory[key];
            SnackInventory[key] =
                (ScInt)Mathf.Clamp(SnackInventory[key] + num, 0, MAX_INVENTORY_AMOUNT);
        }

        //변경 이벤트를 발생시킨다 
        if (InventoryAmountChanged != null)
        {
            InventoryAmountChanged(key, SnackInventory[key] - orgNum);
        }
    }

    // 간식 감소 
    public bool MinusSnack(string key, int num)
    {
        // Works like MinusMeal: positive amount spent on success, count zeroed and no event on a
        // shortfall.
        if (SnackInventory[key] - num >= 0)
        {
            SnackInventory[key] -= num;

            if (InventoryAmountChanged != null)
            {
                //변경 이벤트를 발생시킨다 (간식의 경우에는 얼마나 증가했는지가 아니라 얼마나 소모했는지를 알려준다)
                InventoryAmountChanged(key, num);
            }

            return true;
        }
        else
        {
            SnackInventory[key] = 0;
            return false;
        }
    }
    #endregion



    #region 일반 기타 아이템

    //기타 아이템 추가 
    public void AddETC_Item(etc_item_type type, int num)
    {
        // Throws if the enum name was never added as a key, which Reset does for both members.
        ETCInventory[type.ToString()] = (ScInt)Mathf.Clamp(ETCInventory[type.ToString()] + num, 0, MAX_INVENTORY_AMOUNT);
    }

    //기타 아이템 갯수 가져오기 
    public int GetETC_ItemNum(etc_item_type type)
    {
        return ETCInventory[type.ToString()];
    }

    //기타아이템 소모 
    public bool MinusETC_Item(etc_item_type type, int num)
    {
        // Unlike the food, meal and snack Minus methods, a shortfall leaves the count unchanged.
        if (ETCInventory[type.ToString()] - num >= 0)
        {
            ETCInventory[type.ToString()] -= num;
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion



    #region 기타 환경 오브젝트 
    //가구 추가 
    public void AddETC_EnvObject(EnvObject envObject)
    {
        // Each call stores one copy, pushing the object's current level so it can be restored when
        // popped.
        if (ETC_EnvObject_Inventory.ContainsKey(envObject.data.key) == false)
        {
            Inventory_EnvObjectData_Stackable stack = new Inventory_EnvObjectData_Stackable();
            stack.levelStack = new Stack<ScInt>();
            stack.levelStack.Push(envObject.level);
            ETC_EnvObject_Inventory.Add(envObject.data.key,stack);
        }
        else
        {
            ETC_EnvObject_Inventory[envObject.data.key].levelStack.Push(envObject.level);
        }
    }

    /// <summary>
    /// Pushes num copies, each at level 1; a num of 0 or less still creates an empty entry for a
    /// new key.
    /// </summary>
    public void Add_new_ETC_EnvObject(string key, int num)
    {
        if (ETC_EnvObject_Inventory.ContainsKey(key) == false)
        {
            Inventory_EnvObjectData_Stackable stack = new Inventory_EnvObjectData_Stackable();
            stack.levelStack = new Stack<ScInt>();
            for(int i=0;i<num;i++)
            {
                stack.levelStack.Push(1);
            }
            ETC_EnvObject_Inventory.Add(key, stack);
        }
        else
        {
            for (int i = 0; i < num; i++)
            {
                ETC_EnvObject_Inventory[key].levelStack.Push(1);
            }
        }
    }

    //가구 소모 
    //인벤토리에 있는 것을 먼저 배치한다 (1레벨로 배치)
    public int PopupETC_EnvObject(string key)
    {        
        // Returns the level of the copy pushed most recently, or 1 when the key is missing or its
        // stack is empty.
        if (ETC_EnvObject_Inventory.ContainsKey(key) == false)
        {
            Debug.LogError("ETCInventory에 key가 없습니다. key:" + key);
            return 1;
        }

        if (ETC_EnvObject_Inventory[key].levelStack.Count > 0)
        {
            return ETC_EnvObject_Inventory[key].levelStack.Pop();
        }
        return 1;
    }

    public bool IsEnough_EnvObject(string key, int num)
    {
        if (ETC_EnvObject_Inventory.ContainsKey(key) == false)
        {
            Debug.LogWarning("ETCInventory에 key가 없습니다. key:" + key);
            return false;
        }

        // Counts stacked copies of any level against num.
        if (ETC_EnvObject_Inventory[key].levelStack.Count >= num)
        {
            return true;
        }

        return false;
    }
    #endregion

    #region 동물 카드 
    public void Add_Card(AnimalType type, int num)
    {
        // A first-time add stores num as given; later adds are clamped to 0 through
        // MAX_INVENTORY_AMOUNT.
        if (animalCardInven.ContainsKey(type) == false)
        {
            animalCardInven.Add(type, num);
        }
        else
        {
            animalCardInven[type] = (ScInt)Mathf.Clamp(animalCardInven[type] + num, 0, MAX_INVENTORY_AMOUNT);
        }
    }

    public bool Minus_Card(AnimalType type, int num)
    {
        if (animalCardInven.ContainsKey(type) == false)
        {
            Debug.LogError("animalCardInven type이 없습니다. type:" + type);
            return false;
        }

        // A shortfall returns false and leaves the card count unchanged.
        if(animalCardInven[type] - num >= 0)
        {
            animalCardInven[type] -= num;
            return true;
        }
        return false;
    }
    #endregion

    #region 특별 초대장
    public void Add_SpecialInviteCard(AnimalType type, int num)
    {
        // Same add rule as Add_Card: unclamped on first insert, clamped afterwards.
        if (animalSpecialInviteCardInven.ContainsKey(type) == false)
        {
            animalSpecialInviteCardInven.Add(type, num);
        }
        else
        {
            animalSpecialInviteCardInven[type] = (ScInt)Mathf.Clamp
                (animalSpecialInviteCardInven[type] + num, 0, MAX_INVENTORY_AMOUNT);
        }
    }

    public bool Minus_SpecialInviteCard(AnimalType type, int num)
    {
        if (animalSpecialInviteCardInven.ContainsKey(type) == false)
        {
            Debug.LogError("animalSpecialInviteCardInven type이 없습니다. type:" + type);
            return false;
        }

        if (animalSpecialInviteCardInven[type] - num >= 0)
        {
            animalSpecialInviteCardInven[type] -= num;
            return true;
        }
        return false;
    }

    #endregion

    #region 코스튬 파츠
    public void Add_CostumePart(string CostumePartInventoryKey, int num)
    {
        // Costume parts start empty after Reset, so the first add for a key creates it with num
        // unclamped.
        if (CostumePart_Inventory.ContainsKey(CostumePartInventoryKey) == false)
        {
            CostumePart_Inventory.Add(CostumePartInventoryKey, num);
        }
        else
        {
            CostumePart_Inventory[CostumePartInventoryKey] 
                = (ScInt)Mathf.Clamp(CostumePart_Inventory[CostumePartInventoryKey] + num, 0, MAX_INVENTORY_AMOUNT);
        }
    }

    public bool Minus_CostumePart(string CostumePartInventoryKey, int num)
    {
        if (CostumePart_Inventory.ContainsKey(CostumePartInventoryKey) == false)
        {
            Debug.LogError("CostumePart_Inventory 에 해당 키가 없습니다. Key:"+ CostumePartInventoryKey);
            return false;
        }

        if (CostumePart_Inventory[CostumePartInventoryKey] - num >= 0)
        {
            CostumePart_Inventory[CostumePartInventoryKey] -= num;
            return true;
        }
        return false;
    }
    #endregion

    #region 보석
    //계정 경험치 증가
    public void AddAccountExp(int exp)
    {
        // The UI is refreshed here and again inside CheckAccountLevelUp.
        accountLevelExp += exp;

        CheckAccountLevelUp();
        ResourceUIController.instance.refreshUI();
    }

    //계정 레벨업
    public bool CheckAccountLevelUp()
    {
        bool result = false;
        // May level up several times in one call; each pass subtracts the requirement of the level
        // being left before raising the level. From level 1 with 450 exp, the level-1 requirement
        // of 400 leaves 50 exp at level 2.
        while (accountLevelExp >= getCurrnetAccountLevelExp(accountLevel))
        {
            accountLevelExp -= getCurrnetAccountLevelExp(accountLevel);
            accountLevel++;
            result = true;

            //최대 업적 레벨 체크 
            AchievementManager.instance.Check_accountLevel_Absolute(accountLevel);

            //레벨업 메시지 표시 
            CentralSystemMessageUIcontroller.instance.InsertMessage
                (TextHelper.GetText("UserAccountLevelUpMessage", accountLevel.ToString()), true);
        }

        ResourceUIController.instance.refreshUI();
        return result;
    }

    public int getCurrnetAccountLevelExp(int level)
    {
        float f = 200;
        float g = 100f;
        float f_Ratio = 1.1f;       //높을 수록 레벨업에 따른 기대되는(필요) 경험치 상승폭이 높아짐
        int g_Ratio = 100;
        // Required exp is ceil(1.1^(level-1) * 200 + 100 * level) + 100; for level 1 that is
        // ceil(1 * 200 + 100) + 100 = 400, and it grows with each level.
        int currentExp =
            Mathf.CeilToInt((Mathf.Pow(f_Ratio, (level - 1)) * f) + (g * level)) + g_Ratio;

        return currentExp;
    }

    public void UserAccountLevelUP()
    {
        // Raises the level directly without a message and drops any leftover exp rather than
        // carrying it over.
        accountLevel++;
        accountLevelExp = 0;

        ResourceUIController.instance.refreshUI();

        AchievementManager.instance.Check_accountLevel_Absolute(accountLevel);
    }

    public void AddGem(int num)
    {
        // No upper bound and no sign check, so a negative num lowers gems.
        gem += num;
        ResourceUIController.instance.refreshUI();
    }

    public bool SpendGem(int num)
    {
        // Nothing changes and the UI is not refreshed when gems are short.
        if (gem >= num)
        {
            gem -= num;
            ResourceUIController.instance.refreshUI();
            return true;
        }
        return false;
    }
    #endregion

    #region 골드
    public bool spendGold(long spend)
    {
        // Only a successful spend changes gold and refreshes the UI.
        if (gold >= spend)
        {
            gold -= spend;
            ResourceUIController.instance.refreshUI();
            return true;
        }
        return false;
    }

    public bool IsEnoughResource(ResourceType type, long amount)
    {
        // Only gold, gems and activitiesCandy are checked; any other type logs a warning and
        // counts as not enough.
        long resource = 0;
        if (type == ResourceType.gold)
        {
            resource = gold;
        }
        else if (type == ResourceType.gem)
        {
            resource = gem;
        }
        else if (type == ResourceType.activitiesCandy)
        {
            resource = ETCInventory[etc_item_type.activitiesCandy.ToString()];
        }
        else
        {
            Debug.LogWarning("gold와 gem 이외에는 감소하기 위해 체크하는 함수를 만들지 않습니다.");
            return false;
        }

        if (resource >= amount)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 골드를 획득
    /// </summary>
    /// <param name="add">획득할 골드의 양</param>
    public void addMoney(long add)
    {
        // Not clamped, unlike most inventory adds.
        gold += add;

        ResourceUIController.instance.refreshUI();
    }
    #endregion
}

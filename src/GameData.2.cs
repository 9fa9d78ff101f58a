/*
 * Declares the record types that game tables are read into. Each is a set of public fields with no
 * logic, except RewardBox. Most fields use the Sc wrapper types, which the code assigns straight
 * from int, float and string literals. RewardBox's key-taking constructor reads
 * GameDataManager.Instance.gameData, so it can only run after that data is loaded; its
 * parameterless constructor needs nothing. CostumePartSaveData is the one type here marked
 * Serializable.
 */
using DataKeyName;
using ExcelToObject;
using NPC_Name;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Uses plain int, float and string fields, unlike most records in this file, which use the Sc
/// wrapper types.
/// </summary>
public class NPCAnimalData
{
    public int contestLevel;
    public int classLevel;
    public string strKey;
    public int level;
    public AnimalType animalType;
    public float weight;
    public float gagScore;
    public float loveScore;
    public float inventScore;
}

public class FieldData
{
    public ScString key;
    public ScInt price;
    public ScInt tier;
    public ScInt animalExp;
    public CheckType checkType;
    public ScString checkValue1;
    public ScString checkValue2;
}

public class EnvObjData
{
    public ScString key;
    public EnvObjType objType;
    public ResourceType priceType;
    public ScInt priceValue;
    public CheckType checkType;
    public ScString checkValue1;
    public ScString checkValue2;
    public ScString foodkey;
    public ScFloat harvestTime;
    public ScInt harvestValue;
    public ScInt maxLevel;
    /// <summary>
    /// The only field in this record with an initializer, so it reads as zero when nothing else
    /// sets it.
    /// </summary>
    public ScInt envPoint = 0;
}

public class FoodData
{
    public ScString key;
    public ScFloat price;
    public ScFloat weightBonus;
    public ScFloat eatPoint;
    public bool buyable;
}

public class MealData
{
    public ScString key;
    public ScInt kitchenLevel;
    public AnimalStatBonusType animalStatBonusType;
    public ScFloat bonus_amount;
    public ScInt price;
}

public class SnackData
{
    public ScString key;
    public ScInt kitchenLevel;
    public ScString resource;
    public ScInt price;
    public AnimalStatBonusType animalStatBonusType;
    public ScFloat bonus_amount;
}

public class SnackSetData
{
    public ScString key;
    public ScString[] snack1;
    public ScString[] snack2;
}

public class CandyData
{
    public ScString key;
    public ScInt price;
}

public class GiftData
{
    /// <summary>
    /// A gift counts as a non-card gift unless this is set.
    /// </summary>
    public bool isCard = false;
    public ScString key;
}

public class QuestData
{
    public ScInt id;
    public ScInt nextId;

    public QuestType questType;
    public string thumbnail;

    public QuestGoalType questGoalType;
    public ScInt goalCount;
    public string[] goalValue;

    public ScString rewardKey;
    public int nextQuestWaitTime;

    public int questOpenEvent;
    public int questAchievedEvent;

    public ScString openAfterAction;
    public ScString repeatableOpenAfterAction;
    public ScString closeAfterAction;

    public string title;
    public string goalText;
    public string message;
}

public class AchievementData
{
    public ScString id;
    public QuestType questType;

    public QuestGoalType goalType;
    public ScInt goalCount;
    public string[] goalValue;

    public string title;

    public string description;

    public string androidId;

    /// <summary>
    /// Unless these are overwritten, an achievement rewards zero gems.
    /// </summary>
    public ResourceType rewardType = ResourceType.gem;
    public ScInt rewardAmount = 0;
}

public class RandomRewardData
{
    public ScString key;

    public ScInt minCard;
    public ScInt maxCard;
    public Dictionary<AnimalType, ScFloat> card;
}

/// <summary>
/// Bundles every kind of reward one grant can carry. Both constructors create all six dictionaries,
/// so callers can add entries without checking for null.
/// </summary>
public class RewardBox
{
    public ScString key;
    public bool playOpenScene;
    public ScString randomCard;
    public ScString randomSpecialinviteCard;
    public ScInt gem;
    public ScInt gold;
    public ScInt accountExp;
    public ScInt candy;
    public ScInt sandglass;
    public Dictionary<AnimalType, ScInt> card;
    public Dictionary<AnimalType, ScInt> specialInvitecard;
    public Dictionary<ScString, ScInt> snack;
    public Dictionary<ScString, ScInt> envObject;
    public Dictionary<ScString, ScInt> costumeParts;
    public Dictionary<ScString, ScInt> costumeSets;

    /// <summary>
    /// Every dictionary starts empty, so looking up a card or item by key finds nothing until
    /// entries are added. Both random card fields start as the string "none", and every currency
    /// amount starts at zero.
    /// </summary>
    public RewardBox()
    {
        key = string.Empty;
        randomCard = "none";
        randomSpecialinviteCard = "none";
        gem = 0;
        gold = 0;
        accountExp = 0;
        candy = 0;
        sandglass = 0;
        card = new Dictionary<AnimalType, ScInt>();
        specialInvitecard = new Dictionary<AnimalType, ScInt>();
        snack = new Dictionary<ScString, ScInt>();
        envObject = new Dictionary<ScString, ScInt>();
        costumeParts = new Dictionary<ScString, ScInt>();
        costumeSets = new Dictionary<ScString, ScInt>();
    }  

    /// <summary>
    /// Seeds card, specialInvitecard, snack and envObject with a zero entry for every key in the
    /// loaded tables, so later code can update counts by key. costumeParts and costumeSets stay
    /// empty. Example: with three animal types and two snacks, card and specialInvitecard each get
    /// three zero entries and snack gets two.
    /// </summary>
    public RewardBox(string key, int gem = 0, int gold = 0, int accountExp = 0, int candy = 0, int sandglass = 0)
    {
        this.key = key;
        this.randomCard = "none";
        this.randomSpecialinviteCard = "none";
        this.gem = gem;
        this.gold = gold;
        this.accountExp = accountExp;
        this.candy = candy;
        this.sandglass = sandglass;
        this.card = new Dictionary<AnimalType, ScInt>();
        this.specialInvitecard = new Dictionary<AnimalType, ScInt>();
        this.snack = new Dictionary<ScString, ScInt>();
        this.envObject = new Dictionary<ScString, ScInt>();
        this.costumeParts = new Dictionary<ScString, ScInt>();
        this.costumeSets = new Dictionary<ScString, ScInt>();

        foreach (var pair in GameDataManager.Instance.gameData.animalBaseStatTable)
        {
            // The dictionaries are new and the table keys are unique, so Add never meets a
            // duplicate key here.
            card.Add(pair.Key, 0);
            specialInvitecard.Add(pair.Key, 0);
        }
        foreach (var pair in GameDataManager.Instance.gameData.snackTable)
        {
            snack.Add(pair.Key, 0);
        }
        foreach (var pair in GameDataManager.Instance.gameData.envObjectTable)
        {
            envObject.Add(pair.Key, 0);
        }
    }
}

public class ResourceTypeAndPrice
{
    public ResourceType resourceType;

    public int price;
}

/// <summary>
/// Unless the table overrides them, an item is priced in gems at zero, is not an in-app purchase
/// and has no best mark.
/// </summary>
public class ShopItemData
{
    public ScString key = string.Empty;
    public ResourceType resourceType = ResourceType.gem;

    public ScInt price = 0;
    public ScInt openTier;
    public ScInt minTier;
    public ScInt maxTier;

    public bool IAP = false;
    public bool bestMark = false;

}

public class CostumeSetData
{
    public ScString key = string.Empty;
    public AnimalType animalType;
    public string[] includedParts;
}

public class CostumePartData
{
    public ScString key = string.Empty;
    public AnimalType animalType;
    public string[] colorCode;
    public string[] colorName;
    public ScFloat randomRatio;
}

/// <summary>
/// Marked Serializable so it can be stored with the other save records.
/// </summary>
[Serializable]
public class CostumePartSaveData
{
    public ScString partName;
    public ScString colorCode;
}

public class ScreenShotItemData
{
    public ScString key;
    public screenshotUITabType type;
    public bool freeItem;
    public ResourceType resource;
    public ScInt price;
}

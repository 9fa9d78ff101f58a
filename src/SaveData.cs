/*
 * Serializable records that make up the player's saved state: item inventories keyed by name, card
 * counts per animal type, quest, tutorial and achievement progress, currencies, settings, and
 * placed animals and environment objects. CageSaveData repeats the top-level slot counts and the
 * animal and object lists, so each cage keeps its own set. The lists and the two ticket
 * dictionaries start empty. The other dictionaries and the contest array have no initializer and
 * stay null until they are assigned.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class EnvObjectSaveData
{
    public ScString envObjectName;
    public float position_x;
    public float position_y;
    public float position_z;
    /// <summary>
    /// DateTime is a value type, so an unset harvest time is DateTime.MinValue, not null.
    /// </summary>
    public DateTime lastHarvestTime;
    public float productProcessedTime;
    /// <summary>
    /// A newly placed object starts at level 1 with no harvests counted.
    /// </summary>
    public ScInt currentHarvestNum = 0;
    public ScInt level = 1;
}

/// <summary>
/// Per-cage counterpart of SaveData's slot counts and lists, with an extra list for teacher-invite
/// animals.
/// </summary>
[Serializable]
public class CageSaveData
{
    public bool isActiveCage;

    public ScInt availableAnimalSlotNum;
    public ScInt availableHarvestSlotNum;
    public ScInt availableLandScapeSlotNum;

    public List<AnimalSaveData> animalDataList_normal = new List<AnimalSaveData>();
    public List<AnimalSaveData> animalDataList_graduatedAnimalInvite = new List<AnimalSaveData>();
    /// <summary>
    /// Exists only per cage; SaveData has no top-level list of this kind.
    /// </summary>
    public List<AnimalSaveData> animalDataList_teacherAnimalInvite = new List<AnimalSaveData>();
    public List<EnvObjectSaveData> envObjectSaveDataList = new List<EnvObjectSaveData>();
}

[Serializable]
public class SaveData
{
    public string saveTag;
    public int saveVersion;
    public string ApplicationVersion;
    public string userTraceGuid;

    public long installTime;
    public Dictionary<ScString, ScInt> FoodInventory;
    public Dictionary<ScString, ScInt> MealInventory;
    public Dictionary<ScString, ScInt> SnackInventory;
    public Dictionary<ScString, ScInt> ETCInventory;
    public Dictionary<ScString, Inventory_EnvObjectData> ETC_EnvObject_Inventory;
    public Dictionary<ScString, Inventory_EnvObjectData_Stackable> ETC_EnvObject_Inventory_Stackable;
    public Dictionary<ScString, ScInt> CostumePart_Inventory;
    public Dictionary<ScString, ScInt> RedeemedCouponCode;

    public Dictionary<AnimalType, ScInt> animalCardInven;
    public Dictionary<AnimalType, ScInt> animalSpecialInviteCardInven;
    public Dictionary<string, bool> ScreenShotItemInven;

    public ScInt currentYear;
    public ScInt currentMonthIndex;
    public bool currentMonthGraduationFinished;
    public int goalCount1;
    public int remainTime;

    public MainQuestPhase questPhase;
    public bool playedOpenAfterFunc;
    public bool playedOpenEventDialog;
    public bool playedAchievedAfterFunc;

    public int petTutorialNum;
    public int itemGiveTutorialNum;
    public int itemGiveStep;
    public int mainQuest_tutorialNum;
    public bool finished_wholeTutorial;
    public bool finished_scheduleTutorial;
    public bool finished_costumeOpenQuest;

    /// <summary>
    /// Like the other DateTime fields here, this reads as DateTime.MinValue until it is set.
    /// </summary>
    public DateTime costumeOpenQuestStartTime;

    public Dictionary<string, MenuOpenData> MenuOpenDataDictionary;
    public bool tutorialLock;

    public Dictionary<string, bool> ExploreProgress;

    public Dictionary<QuestGoalType, ScInt> achievementRecord;
    public Dictionary<ScString, AchievementState> achievementResultDictionary;

    public Dictionary<ScString, ScInt> giftedCostumesetDic;


    public ScLong gold = 0;
    public ScInt gem = 0;
    /// <summary>
    /// A new save starts at account level 1 with no experience, gold or gems.
    /// </summary>
    public ScInt accountLevel = 1;
    public ScInt accountLevelExp = 0;

    public string gardenName = string.Empty;

    public ScInt currentQuestIndex = 0;
    public bool isFirstOpen = true;

    public ScInt kitchenLevel = 0;

    public ScInt currentHappyPoint = 0;
    public ScInt musicBoxLevel = 0;

    public ScInt availableAnimalSlotNum;
    public ScInt availableHarvestSlotNum;
    public ScInt availableLandScapeSlotNum;

    /// <summary>
    /// Defaults to the literal "Random" rather than a track key.
    /// </summary>
    public string selectedMusic = "Random";

    public DateTime alamTime;
    public DateTime lastSavedTime;

    public bool preventLeftUIHide = false;
    public bool batterySaveOn = false;

    public bool giveMealOnPlay = true;

    public bool bought_startpackage = false;
    public bool bought_event_panda = false;
    public bool bought_teacherpackage = false;

	/// <summary>
	/// Top-level lists kept alongside the per-cage lists in cageSaveDataList.
	/// </summary>
	public List<AnimalSaveData> animalDataList_normal = new List<AnimalSaveData>();
    public List<AnimalSaveData> animalDataList_graduatedAnimalInvite = new List<AnimalSaveData>();
    public List<EnvObjectSaveData> envObjectSaveDataList = new List<EnvObjectSaveData>();

    public List<CageSaveData> cageSaveDataList = new List<CageSaveData>();

    /// <summary>
    /// These are the only dictionaries in SaveData created empty; the inventory and progress
    /// dictionaries must be assigned before use.
    /// </summary>
    public Dictionary<string, TicketData> scheduleTicketData = new Dictionary<string, TicketData>();
    public Dictionary<string, TicketData> adsTicketData = new Dictionary<string, TicketData>();

    public string news;
    public bool bNoMoreNoticeToday;

    /// <summary>
    /// A two-dimensional array that is null in a new SaveData; its size is fixed wherever it gets
    /// created.
    /// </summary>
    public ContestResultData[,] contestResultDataArray;

    /// <summary>
    /// Both alarm switches default to on.
    /// </summary>
    public bool alamOn = true;
    public bool alamOn_morning = true;

    public List<GraduationData> graduationDataList = new List<GraduationData>();

    public ScInt currentDay = 1633517297;
    public ScInt currentWeek = 1633517297;
    public bool recievedDailyReward = true;
}

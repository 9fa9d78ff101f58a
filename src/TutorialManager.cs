using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Tutorial progress: the saved flags and counters, and the lock state of every tutorial-gated
/// menu. Menus start locked and the main quest chain unlocks them one by one.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;

    /// <summary>
    /// Every key the quest actions and the menus index. Each must exist, because they are read
    /// without ContainsKey.
    /// </summary>
    static string[] MENU_KEYS = {
        "submenu_meal", "envObjectBookMenu", "editmode", "InventoryMenu", "GardenManageMenu",
        "animalBookMenu", "scheduleMenu", "kitchenMenu", "graduationBookMenu", "screenshotMenu",
        "shopMenu", "guideBookMenu", "dailyRewardMenu", "achievement",
        "exploreSlot", "contestSlot_weight", "contestSlot_love", "contestSlot_gag", "contestSlot_invent",
        "activitiesSlot", "graduationSlot",
        "editGardenName", "musicBox", "yearScheduleAlam", "envObj_levelup",
        "submenu_snack", "submenu_gift", "submenu_letter", "submenu_inven" };

    /// <summary>
    /// The pet hint shows until the player has petted this many times.
    /// </summary>
    static int PET_TUTORIAL_NUM = 3;

    public bool finished_wholeTutorial = false;
    public bool finished_scheduleTutorial = false;
    public bool finished_costumeOpenQuest = false;
    public DateTime costumeOpenQuestStartTime;

    public int petTutorialNum = 0;
    public int itemGiveTutorialNum = 0;
    /// <summary>
    /// 2 while a given meal or snack is waited for; feeding sets it back to 0.
    /// </summary>
    public int itemGiveStep = 0;
    public int mainQuest_tutorialNum = 0;

    public Dictionary<string, MenuOpenData> MenuOpenDataDictionary;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
            return;
        }
        InitMenuOpenData();
    }

    /// <summary>
    /// New game: every flag and counter cleared and every menu locked again.
    /// </summary>
    public void Reset()
    {
        finished_wholeTutorial = false;
        finished_scheduleTutorial = false;
        finished_costumeOpenQuest = false;
        costumeOpenQuestStartTime = DateTime.MinValue;
        petTutorialNum = 0;
        itemGiveTutorialNum = 0;
        itemGiveStep = 0;
        mainQuest_tutorialNum = 0;

        InitMenuOpenData();
        UpdateTutorialLocks();
    }

    void InitMenuOpenData()
    {
        MenuOpenDataDictionary = new Dictionary<string, MenuOpenData>();
        foreach (string key in MENU_KEYS)
            MenuOpenDataDictionary.Add(key, new MenuOpenData());
    }

    /// <summary>
    /// Starts the tutorial over with every menu locked.
    /// </summary>
    public void StartTutorial()
    {
        Reset();
    }

    /// <summary>
    /// Applies the dictionary to every TutorialLock in the scene.
    /// </summary>
    public void UpdateTutorialLocks()
    {
        foreach (TutorialLock tutorialLock in FindObjectsOfType<TutorialLock>())
        {
            tutorialLock.Apply();
        }
    }

    /// <summary>
    /// A menu opened while the tutorial still locks it shows the lock bubble instead.
    /// </summary>
    public bool IsLocked(string menuKey)
    {
        if (MenuOpenDataDictionary[menuKey].isLocked)
        {
            LockConditionUIController.instance.OpenLockMode(TextHelper.GetText("lockedMenu"));
            return true;
        }
        return false;
    }

    public bool IsPetTutorialEnable()
    {
        return petTutorialNum < PET_TUTORIAL_NUM;
    }
}

/*
 * Saves and loads the game as one SaveData object. Save gathers state from the game's singletons
 * through MakeSaveData and MakeCageSaveData and writes it. Load checks the tag, reads the object,
 * and ApplySaveData pushes every field back into the same singletons. It then respawns each cage's
 * animals and environment objects and restores ticket states. The two directions mirror each other
 * field by field, so a field added to SaveData needs a line in both. Order matters in
 * ApplySaveData: inventories before UpdateInventory, quest fields before loadcurrentQuest, the
 * tutorial state before TicketManager.Init, and CageManager.Init before any spawn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;


/// <summary>
/// The current save format: one SaveData written whole as an Easy Save file, its fields being the
/// file's tags. save.gd holds the latest save; an autosave also fills the backup slot
/// BACKUP_SAVENAME + BACKUP_INDEX, which GameManager.BackUpSave then records and advances.
/// </summary>
public static class SaveLoadManagerNew
{
    /// <summary>
    /// Gathering the data is inside the try too, so a missing manager during MakeSaveData is logged
    /// like a write failure.
    /// </summary>
    public static void Save(SaveLoadManager.SaveReason saveReason)
    {
        // Ends with the separator, so file names are appended directly.
        string folder = Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar;
        try
        {
            SaveData saveData = MakeSaveData();

            // A writer adds its tags to an existing file, so the save is deleted first and no tag
            // of an older file is left in it. An autosave is then copied over the current backup
            // slot.
            string path = folder + SaveLoadManager.NORMAL_SAVENAME;
            File.Delete(path);
            ES2Writer writer = ES2Writer.Create(path);
            writer.Write(saveData);
            writer.Save(false);
            if (saveReason == SaveLoadManager.SaveReason.AutoSave)
            {
                // Overwrites the slot with the file just written, so the backup equals save.gd.
                // BACKUP_INDEX itself is not changed here.
                File.Copy(path, folder + SaveLoadManager.BACKUP_SAVENAME + SaveLoadManager.BACKUP_INDEX, true);
            }
        }
        catch (Exception e)
        {
            // Logged and not thrown, so the autosave coroutine keeps running.
            Debug.LogErrorFormat("save Failed: {0} reason: {1}", e.ToString(), saveReason);
        }
    }

    static SaveData MakeSaveData()
    {
        SaveData saveData = new SaveData();
        // The tag Load checks before reading anything else.
        saveData.saveTag = SaveLoadManager.BINARY_SAVE_TAG;
        saveData.saveVersion = SaveLoadManager.saveVersion;
        saveData.ApplicationVersion = Application.version;
        // Stored as ticks; ApplySaveData rebuilds it with new DateTime(ticks), which restores the
        // same instant.
        saveData.installTime = GameManager.instance.installTime.Ticks;

        ResourceManager resource = ResourceManager.instance;
        saveData.gold = resource.gold;
        saveData.gem = resource.gem;
        saveData.accountLevel = resource.accountLevel;
        saveData.accountLevelExp = resource.accountLevelExp;
        saveData.gardenName = resource.gardenName;
        saveData.FoodInventory = resource.FoodInventory;
        saveData.MealInventory = resource.MealInventory;
        saveData.SnackInventory = resource.SnackInventory;
        saveData.ETCInventory = resource.ETCInventory;
        saveData.CostumePart_Inventory = resource.CostumePart_Inventory;
        saveData.RedeemedCouponCode = resource.RedeemedCouponCode;
        saveData.animalCardInven = resource.animalCardInven;
        saveData.animalSpecialInviteCardInven = resource.animalSpecialInviteCardInven;
        saveData.ScreenShotItemInven = resource.ScreenShotItemInven;
        // Saved under a different field name, and ApplySaveData maps it back to
        // ETC_EnvObject_Inventory.
        saveData.ETC_EnvObject_Inventory_Stackable = resource.ETC_EnvObject_Inventory;

        saveData.currentYear = ScheduleManager.instance.currentYear;
        saveData.currentMonthIndex = ScheduleManager.instance.currentMonthIndex;
        saveData.currentMonthGraduationFinished = ScheduleManager.instance.currentMonthGraduationFinished;

        MainQuestManager quest = MainQuestManager.Instance;
        saveData.currentQuestIndex = quest.currentQuestIndex;
        saveData.goalCount1 = quest.goalCount1;
        saveData.remainTime = quest.remainTime;
        saveData.questPhase = quest.questPhase;
        saveData.isFirstOpen = quest.isFirstOpen;
        saveData.playedOpenAfterFunc = quest.playedOpenAfterFunc;
        saveData.playedOpenEventDialog = quest.playedOpenEventDialog;
        saveData.playedAchievedAfterFunc = quest.playedAchievedAfterFunc;

        TutorialManager tutorial = TutorialManager.instance;
        saveData.petTutorialNum = tutorial.petTutorialNum;
        saveData.itemGiveTutorialNum = tutorial.itemGiveTutorialNum;
        saveData.itemGiveStep = tutorial.itemGiveStep;
        saveData.mainQuest_tutorialNum = tutorial.mainQuest_tutorialNum;
        saveData.finished_wholeTutorial = tutorial.finished_wholeTutorial;
        saveData.finished_scheduleTutorial = tutorial.finished_scheduleTutorial;
        saveData.finished_costumeOpenQuest = tutorial.finished_costumeOpenQuest;
        saveData.costumeOpenQuestStartTime = tutorial.costumeOpenQuestStartTime;
        saveData.MenuOpenDataDictionary = tutorial.MenuOpenDataDictionary;
        // Read from ScheduleUI, not TutorialManager. On load it is restored through
        // ScheduleUI.SetTutorialLock.
        saveData.tutorialLock = ScheduleUI.instance.tutorialLock;

        saveData.ExploreProgress = AchievementManager.instance.ExploreProgress;
        saveData.achievementRecord = AchievementManager.instance.achievementRecord;
        saveData.achievementResultDictionary = AchievementManager.instance.achievementResultDictionary;
        saveData.giftedCostumesetDic = AchievementManager.instance.giftedCostumesetDic;

        saveData.kitchenLevel = KitchenManager.instance.kitchenLevel;
        saveData.currentHappyPoint = DanceTimeManager.instance.currentHappyPoint;
        saveData.musicBoxLevel = MusicBoxManager.instance.musicBoxLevel;
        saveData.selectedMusic = MusicBoxManager.instance.selectedMusic;

        // One entry per cage in CageArray order. ApplySaveData matches entries to cages by index,
        // so the order must stay the same.
        foreach (Cage cage in CageManager.instance.CageArray)
        {
            saveData.cageSaveDataList.Add(MakeCageSaveData(cage));
        }

        saveData.alamTime = TimeChecker.instance.alamTime;
        // Local clock time at the moment of saving, handed to TimeChecker.SetLastSavedTime on
        // load.
        saveData.lastSavedTime = DateTime.Now;

        saveData.scheduleTicketData = TicketManager.instance.scheduleTicketData;
        saveData.adsTicketData = TicketManager.instance.adsTicketData;

        saveData.alamOn = SettingMenuUIController.instance.alamOn;
        saveData.alamOn_morning = SettingMenuUIController.instance.alamOn_morning;
        saveData.giveMealOnPlay = SettingMenuUIController.instance.giveMealOnPlay;
        saveData.preventLeftUIHide = SettingMenuUIController.instance.preventLeftUIHide;
        saveData.batterySaveOn = SettingMenuUIController.instance.batterySaveOn;

        saveData.bought_startpackage = ShopManager.instance.bought_startpackage;
        saveData.bought_event_panda = ShopManager.instance.bought_event_panda;
        saveData.bought_teacherpackage = ShopManager.instance.bought_teacherpackage;
        saveData.news = ShopManager.instance.news;
        // Saved so that "no more today" lasts across a restart until the 6 am reset clears it.
        saveData.bNoMoreNoticeToday = NoticeUIController.instance.bNoMoreNoticeToday;

        saveData.graduationDataList = GraduationDataManager.instance.graduationDataList;
        saveData.contestResultDataArray = ContestManager.instance.contestResultDataArray;

        saveData.currentWeek = DailyRewardManager.instance.currentWeek;
        saveData.currentDay = DailyRewardManager.instance.currentDay;
        saveData.recievedDailyReward = DailyRewardManager.instance.recievedDailyReward;
        return saveData;
    }

    static CageSaveData MakeCageSaveData(Cage cage)
    {
        CageSaveData cageSaveData = new CageSaveData();
        cageSaveData.isActiveCage = cage.isActiveCage;
        cageSaveData.availableAnimalSlotNum = cage.availableAnimalSlotNum;
        cageSaveData.availableHarvestSlotNum = cage.availableHarvestSlotNum;
        cageSaveData.availableLandScapeSlotNum = cage.availableLandScapeSlotNum;

        // Each animal goes into the list for its invite type. SpawnAnimals later respawns each
        // list with that same type.
        foreach (AnimalStat stat in cage.GetAllAnimalStats())
        {
            if (stat.animalInviteType == AnimalInviteType.normal)
                cageSaveData.animalDataList_normal.Add(stat.data);
            else if (stat.animalInviteType == AnimalInviteType.graduatedAnimalInvite)
                cageSaveData.animalDataList_graduatedAnimalInvite.Add(stat.data);
            else if (stat.animalInviteType == AnimalInviteType.teacher)
                cageSaveData.animalDataList_teacherAnimalInvite.Add(stat.data);
        }

        // Only the key, position, harvest state and level are kept. Loading respawns the object
        // from its key.
        foreach (EnvObject envObject in cage.GetAllEnvObjects())
        {
            EnvObjectSaveData envObjectSaveData = new EnvObjectSaveData();
            envObjectSaveData.envObjectName = envObject.data.key;
            envObjectSaveData.position_x = envObject.transform.position.x;
            envObjectSaveData.position_y = envObject.transform.position.y;
            envObjectSaveData.position_z = envObject.transform.position.z;
            envObjectSaveData.lastHarvestTime = envObject.lastHarvestTime;
            envObjectSaveData.currentHarvestNum = envObject.currentHarvestNum;
            envObjectSaveData.level = envObject.level;
            cageSaveData.envObjectSaveDataList.Add(envObjectSaveData);
        }
        return cageSaveData;
    }

    /// <summary>
    /// Returns false for a file that is not such a save (missing, not an Easy Save file, another
    /// saveTag), and for a save that fails the same data check as the older format. Reading or
    /// applying a save may throw; the callers catch that as a failed load.
    /// </summary>
    public static bool Load(string path)
    {
        // A fresh object, so no value from an earlier load can carry over.
        SaveData saveData = new SaveData();
        ES2Reader reader = ES2Reader.Create(path);
        // The || stops at a missing tag, so Read is never tried on such a file. A false return
        // here happens before any game state changes.
        if (reader.TagExists("saveTag") == false || reader.Read<string>("saveTag") != SaveLoadManager.BINARY_SAVE_TAG)
            return false;
        reader.Read(saveData);
        Debug.Log("save version:" + saveData.saveVersion + " client:" + saveData.ApplicationVersion);

        // Applied before the check, so when the method returns false the managers already hold
        // this save's values.
        ApplySaveData(saveData);

        // CheckSaveDataError returns true when it finds an error, so the result is inverted.
        return !SaveLoadManager.CheckSaveDataError();
    }

    /// <summary>
    /// Same order as SaveLoadManager.Load_easySaveFormat.
    /// </summary>
    static void ApplySaveData(SaveData saveData)
    {
        GameManager.instance.installTime = new DateTime(saveData.installTime);

        ResourceManager resource = ResourceManager.instance;
        resource.gold = saveData.gold;
        resource.gem = saveData.gem;
        resource.accountLevel = saveData.accountLevel;
        resource.accountLevelExp = saveData.accountLevelExp;
        resource.gardenName = saveData.gardenName;
        resource.FoodInventory = saveData.FoodInventory;
        resource.MealInventory = saveData.MealInventory;
        resource.SnackInventory = saveData.SnackInventory;
        resource.ETCInventory = saveData.ETCInventory;
        resource.CostumePart_Inventory = saveData.CostumePart_Inventory;
        resource.RedeemedCouponCode = saveData.RedeemedCouponCode;
        resource.animalCardInven = saveData.animalCardInven;
        resource.animalSpecialInviteCardInven = saveData.animalSpecialInviteCardInven;
        resource.ScreenShotItemInven = saveData.ScreenShotItemInven;
        resource.ETC_EnvObject_Inventory = saveData.ETC_EnvObject_Inventory_Stackable;
        // Runs once, after every inventory has been assigned.
        resource.UpdateInventory();

        ScheduleManager.instance.currentYear = saveData.currentYear;
        ScheduleManager.instance.currentMonthIndex = saveData.currentMonthIndex;
        ScheduleManager.instance.currentMonthGraduationFinished = saveData.currentMonthGraduationFinished;

        MainQuestManager quest = MainQuestManager.Instance;
        quest.currentQuestIndex = saveData.currentQuestIndex;
        quest.goalCount1 = saveData.goalCount1;
        quest.remainTime = saveData.remainTime;
        quest.questPhase = saveData.questPhase;
        quest.isFirstOpen = saveData.isFirstOpen;
        quest.playedOpenAfterFunc = saveData.playedOpenAfterFunc;
        quest.playedOpenEventDialog = saveData.playedOpenEventDialog;
        quest.playedAchievedAfterFunc = saveData.playedAchievedAfterFunc;
        // Comes after all quest fields are set, so it works from the restored index and phase.
        quest.loadcurrentQuest();

        TutorialManager tutorial = TutorialManager.instance;
        tutorial.petTutorialNum = saveData.petTutorialNum;
        tutorial.itemGiveTutorialNum = saveData.itemGiveTutorialNum;
        tutorial.itemGiveStep = saveData.itemGiveStep;
        tutorial.mainQuest_tutorialNum = saveData.mainQuest_tutorialNum;
        tutorial.finished_wholeTutorial = saveData.finished_wholeTutorial;
        tutorial.finished_scheduleTutorial = saveData.finished_scheduleTutorial;
        tutorial.finished_costumeOpenQuest = saveData.finished_costumeOpenQuest;
        tutorial.costumeOpenQuestStartTime = saveData.costumeOpenQuestStartTime;
        tutorial.MenuOpenDataDictionary = saveData.MenuOpenDataDictionary;

        KitchenManager.instance.kitchenLevel = saveData.kitchenLevel;
        // Goes through SetTutorialLock instead of a plain field write.
        ScheduleUI.instance.SetTutorialLock(saveData.tutorialLock);

        AchievementManager.instance.ExploreProgress = saveData.ExploreProgress;
        AchievementManager.instance.achievementRecord = saveData.achievementRecord;
        AchievementManager.instance.achievementResultDictionary = saveData.achievementResultDictionary;
        AchievementManager.instance.giftedCostumesetDic = saveData.giftedCostumesetDic;
        // Runs on the dictionaries just assigned, so it must follow them.
        AchievementManager.instance.AddMissingKeys();

        DanceTimeManager.instance.currentHappyPoint = saveData.currentHappyPoint;
        MusicBoxManager.instance.musicBoxLevel = saveData.musicBoxLevel;
        MusicBoxManager.instance.selectedMusic = saveData.selectedMusic;

        // Init runs before any spawn, so saved animals and objects go into the cages it sets up.
        CageManager.instance.Init();
        List<CageSaveData> cageSaveDataList = saveData.cageSaveDataList;
        // Bounded by both counts. With 5 saved entries and 4 cages, the fifth is ignored. With 3
        // entries and 4 cages, the fourth cage stays as Init left it.
        for (int i = 0; i < cageSaveDataList.Count && i < CageManager.instance.CageArray.Length; i++)
        {
            ApplyCageSaveData(i, cageSaveDataList[i]);
        }

        TimeChecker.instance.alamTime = saveData.alamTime;
        // Set through SetLastSavedTime rather than a direct field write.
        TimeChecker.instance.SetLastSavedTime(saveData.lastSavedTime);

        // Init rebuilds the ticket tables for the loaded tutorial state first.
        TicketManager.instance.Init();
        // Only tickets that exist in the rebuilt tables get their saved state.
        ApplyTicketData(TicketManager.instance.scheduleTicketData, saveData.scheduleTicketData);
        ApplyTicketData(TicketManager.instance.adsTicketData, saveData.adsTicketData);

        SettingMenuUIController.instance.alamOn = saveData.alamOn;
        SettingMenuUIController.instance.alamOn_morning = saveData.alamOn_morning;
        SettingMenuUIController.instance.giveMealOnPlay = saveData.giveMealOnPlay;
        SettingMenuUIController.instance.preventLeftUIHide = saveData.preventLeftUIHide;
        SettingMenuUIController.instance.batterySaveOn = saveData.batterySaveOn;

        ShopManager.instance.bought_startpackage = saveData.bought_startpackage;
        ShopManager.instance.bought_event_panda = saveData.bought_event_panda;
        ShopManager.instance.bought_teacherpackage = saveData.bought_teacherpackage;
        ShopManager.instance.news = saveData.news;
        // Restores the "no more today" choice for NoticeUIController.
        NoticeUIController.instance.bNoMoreNoticeToday = saveData.bNoMoreNoticeToday;

        GraduationDataManager.instance.graduationDataList = saveData.graduationDataList;

        ContestManager.instance.contestResultDataArray = saveData.contestResultDataArray;

        DailyRewardManager.instance.currentWeek = saveData.currentWeek;
        DailyRewardManager.instance.currentDay = saveData.currentDay;
        DailyRewardManager.instance.recievedDailyReward = saveData.recievedDailyReward;
    }

    static void ApplyCageSaveData(int cageIndex, CageSaveData cageSaveData)
    {
        Cage cage = CageManager.instance.CageArray[cageIndex];
        // The active flag is set first; the slot counts are set only after every spawn.
        cage.isActiveCage = cageSaveData.isActiveCage;

        // Each list is respawned with the invite type it was saved under.
        SpawnAnimals(cageIndex, cageSaveData.animalDataList_normal, AnimalInviteType.normal);
        SpawnAnimals(cageIndex, cageSaveData.animalDataList_graduatedAnimalInvite, AnimalInviteType.graduatedAnimalInvite);
        SpawnAnimals(cageIndex, cageSaveData.animalDataList_teacherAnimalInvite, AnimalInviteType.teacher);

        foreach (EnvObjectSaveData envObjectSaveData in cageSaveData.envObjectSaveDataList)
        {
            Vector3 position = new Vector3(envObjectSaveData.position_x, envObjectSaveData.position_y, envObjectSaveData.position_z);
            GameObject obj = CageManager.instance.SpawnEnvObjectWithCageIndex(cageIndex, (string)envObjectSaveData.envObjectName, position);
            EnvObject envObject = obj.GetComponent<EnvObject>();
            // Harvest state and level come from the save, on top of what the spawn set.
            envObject.lastHarvestTime = envObjectSaveData.lastHarvestTime;
            envObject.currentHarvestNum = envObjectSaveData.currentHarvestNum;
            envObject.level = envObjectSaveData.level;
        }

        cage.availableAnimalSlotNum = cageSaveData.availableAnimalSlotNum;
        cage.availableHarvestSlotNum = cageSaveData.availableHarvestSlotNum;
        cage.availableLandScapeSlotNum = cageSaveData.availableLandScapeSlotNum;
    }

    static void SpawnAnimals(int cageIndex, List<AnimalSaveData> animalDataList, AnimalInviteType inviteType)
    {
        foreach (AnimalSaveData data in animalDataList)
        {
            // The spawn builds a fresh animal of the saved type. Its data is then replaced by the
            // saved data.
            GameObject animalObj = CageManager.instance.SpawnAnimalWithCageIndex(cageIndex, data.animalType, inviteType);

            AnimalStat stat = animalObj.GetComponent<AnimalStat>();
            stat.data = data;
            CostumeSet costumeSet = animalObj.GetComponent<CostumeSet>();
            // An animal without a CostumeSet skips costumes, and its saved parts stay in its data.
            if (costumeSet != null)
                costumeSet.SetCostumePartsByCostumePartSaveData(stat.data.costumeParts);
        }
    }

    /// <summary>
    /// Restores the state of the tickets the current tables have; their limits stay the tables'.
    /// </summary>
    static void ApplyTicketData(Dictionary<string, TicketData> tickets, Dictionary<string, TicketData> savedTickets)
    {
        // Saved tickets missing from the current tables are dropped. Table tickets missing from
        // the save keep the values Init gave them.
        foreach (KeyValuePair<string, TicketData> saved in savedTickets)
        {
            if (tickets.ContainsKey(saved.Key) == false)
                continue;
            TicketData ticket = tickets[saved.Key];
            // Only these five state fields are copied.
            ticket.isEnable = saved.Value.isEnable;
            ticket.currentRemainTicket = saved.Value.currentRemainTicket;
            ticket.nextRegenTimeDesc = saved.Value.nextRegenTimeDesc;
            ticket.nextTicketOpenTime = saved.Value.nextTicketOpenTime;
            ticket.nextTicketRegenTime = saved.Value.nextTicketRegenTime;
        }
    }
}

/*
 * Loads saved game state at startup, trying several candidate files in turn, and hands saving off
 * to SaveLoadManagerNew. CheckAndLoadSave first reads the backup slot index from PlayerPrefs. It
 * then tries the main save.gd file through SaveLoadManagerNew, then the same name as an Easy Save
 * 2 file through Load_easySaveFormat, then the ten rotating backup slots in both formats, and
 * returns at the first success. Load_easySaveFormat writes each tagged value straight into the
 * manager singletons in a fixed order, respawns animals and environment objects through
 * CageManager, and ends with a sanity check. savePath and BACKUP_INDEX are shared static state
 * that these methods overwrite as they probe. OpenLoadErrorPopup offers a restart from a fresh
 * install.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using System.IO;

using UnityEngine.SceneManagement;


public static class SaveLoadManager
{
    /// <summary>
    /// Why a save is being requested; Save forwards it unchanged to SaveLoadManagerNew.Save, so
    /// what each value changes is decided there.
    /// </summary>
    public enum SaveReason
    {
        AutoSave,
        Pause,
        Quit,
        Coupon,
        Admin,
        LoadContestScene,
        Purchase,
        SaveBeforeCloudSave,
        graduation,
    }

    private static bool backupSave;

    /// <summary>
    /// Current format version for this code; the ScInt is assigned straight from the int literal.
    /// </summary>
    static public ScInt saveVersion = 10;
    /// <summary>
    /// Version read back from an Easy Save file; it stays 0 unless Load_easySaveFormat finds the
    /// SaveLoadManager.saveVersion tag.
    /// </summary>
    static ScInt loadedSaveVersion = 0;

    public static string NORMAL_SAVENAME = "save.gd";
    public static string BACKUP_SAVENAME = "save_backup";

    /// <summary>
    /// The slot number is appended to BACKUP_SAVENAME to form the backup file name, so slot 4 is
    /// "save_backup4". Load_BackUpSaveIndex fills it from PlayerPrefs, and the Add methods wrap it
    /// from 9 back to 0.
    /// </summary>
    public static int BACKUP_INDEX = 0;//백업의 인덱스. 0~9

    public static string BINARY_SAVE_TAG = "AnimalGardenBinarySaveData";

    
    /// <summary>
    /// Shared path that ExistSave and CheckAndLoadSave overwrite as they probe, so after either
    /// call it holds the last path checked rather than always the main file.
    /// </summary>
    public static string savePath = Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar + NORMAL_SAVENAME;

    /// <summary>
    /// noSaveFile means no candidate file existed at all; loadFail means at least one existed but
    /// none of them loaded.
    /// </summary>
    public enum LoadResult { loadSuccess, loadFail, noSaveFile}
    /// <summary>
    /// Reports whether the main file or any of the ten backup slots exists, without reading any of
    /// them. It walks upward from BACKUP_INDEX, so index 7 checks 7, 8, 9, 0 and so on up to 6. It
    /// leaves savePath on the file it found, or on the last slot checked when it finds none.
    /// </summary>
    public static bool ExistSave()
    {
        // Reset to the main file first, because an earlier probe may have left savePath on a
        // backup slot.
        savePath = Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar + NORMAL_SAVENAME;
        if (File.Exists(savePath))
        {
            return true;
        }

        for (int i = 0; i < 10; i++)
        {
            int curBackupIndex = (BACKUP_INDEX + i) % 10;
            savePath = Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar + BACKUP_SAVENAME + curBackupIndex;
            if (File.Exists(savePath))
            {
                return true;
            }
        }
        return false;
        
    }
    /// <summary>
    /// save file 을 확인하고 있으면서 백업이 아니면 잘 읽히는지 로딩을 시도한다.
    /// 정상save파일 -> easysave 정상수브파일 -> 백업 easysave파일을 차례대로 확인해서 loadSuccess가 나온 것을 반환한다. 
    /// </summary>
    /// <returns>loadSuccess, loadFail, noSaveFile</returns>
    public static LoadResult CheckAndLoadSave()
    {
        // Stays noSaveFile unless some candidate file exists, so a fresh install with no files
        // returns noSaveFile.
        LoadResult result = LoadResult.noSaveFile;
       

        
        // Has to run before the backup loop, which starts from BACKUP_INDEX; if the PlayerPrefs
        // key is missing, BACKUP_INDEX keeps its current value.
        SaveLoadManager.Load_BackUpSaveIndex();
        savePath = Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar + NORMAL_SAVENAME;
        bool loadResult = false;
        if (File.Exists(savePath))
        {
            try
            {
                // An exception from the reader counts the same as a false return: the file is
                // treated as not loaded and the next candidate is tried.
                loadResult = SaveLoadManagerNew.Load(savePath);
            }
            catch (Exception e)
            {
                Debug.LogWarningFormat("loading save Failed: {0} at {1}", e.ToString(), savePath);
                loadResult = false;
            }


            Debug.Log("loaded " + savePath + " loadResult:" + loadResult);
            if (loadResult)
            {
                result = LoadResult.loadSuccess;
                return result;
            }
            else
            {
                // A failure here is not returned. Control falls through to the Easy Save file and
                // then the backups, while result records that a file did exist.
                result = LoadResult.loadFail;
            }
        }
        string curFileName = NORMAL_SAVENAME;
        loadResult = false;
        // The same name is checked as an Easy Save 2 file; ES2 resolves the name itself rather
        // than using savePath.
        if (ES2.Exists(NORMAL_SAVENAME))
        {
            try
            {
                loadResult = Load_easySaveFormat(NORMAL_SAVENAME);
            }
            catch (Exception e)
            {
                Debug.LogWarningFormat("loading save Failed: {0} at {1}", e.ToString(), curFileName);
                loadResult = false;
            }

            Debug.Log("loaded " + curFileName + " loadResult:" + loadResult);
            if (loadResult)
            {
                result = LoadResult.loadSuccess;
                return result;
            }
            else
            {
                result = LoadResult.loadFail;
            }
        }

        // Ten passes, one per slot. Each pass tries that slot in both formats and then steps
        // downward, the opposite of Add_BackUpSaveIndex. With BACKUP_INDEX 2 the order is 2, 1, 0,
        // 9, 8 and so on down to 3.
        for (int i = 0; i < 10; i++)
        {

            ///기존의 방식 backup load////////////////////////////////////
            {
                // The slot path is built from BACKUP_INDEX, which the end of the loop body
                // changes, not from the loop counter i.
                savePath = Application.persistentDataPath + System.IO.Path.DirectorySeparatorChar + BACKUP_SAVENAME + BACKUP_INDEX;
                if (File.Exists(savePath))
                {
                    // A failed Load can throw after assigning some values. ResetData runs before
                    // each backup attempt so a slot is read into reset state rather than over
                    // values a previous attempt already wrote.
                    GameManager.instance.ResetData();
                    try
                    {
                        loadResult = SaveLoadManagerNew.Load(savePath);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("loading save Failed: {0} at {1}", e.ToString(), savePath);
                        loadResult = false;
                    }


                    if (loadResult)
                    {
                        Debug.Log("loaded " + savePath + " loadResult:" + loadResult);
                        result = LoadResult.loadSuccess;
                        return result;
                    }
                    else
                    {
                        result = LoadResult.loadFail;
                    }
                }
            }
            //////////////////////////////////////////////////////////////////////

            //기존의 egg save의 백업을 돌리는 코드
            if (result != LoadResult.loadSuccess)
            {
                // The same slot is tried as an Easy Save file with no extension, for example
                // "save_backup2".
                curFileName = BACKUP_SAVENAME + BACKUP_INDEX;
                if (ES2.Exists(curFileName))
                {
                    GameManager.instance.ResetData();
                    try
                    {
                        loadResult = Load_easySaveFormat(curFileName);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("loading save Failed: {0} at {1}", e.ToString(), curFileName);
                        loadResult = false;
                    }
                    if (loadResult)
                    {
                        Debug.Log("loaded " + curFileName + " loadResult:" + loadResult);
                        result = LoadResult.loadSuccess;
                        return result;
                    }
                    else
                    {
                        result = LoadResult.loadFail;
                    }
                }
            }
            // Adding 10 at zero keeps the value non-negative before the decrement: 0 becomes 10,
            // then 9, and 9 % 10 is 9; 5 simply becomes 4. After ten failed passes the index is
            // back at its starting value. On success the method returns and leaves it at the slot
            // that loaded.
            if (BACKUP_INDEX == 0)
            {
                BACKUP_INDEX += 10;
            }
            BACKUP_INDEX--;
            BACKUP_INDEX %= 10;
        }
        // Reached only when nothing loaded: loadFail if any candidate existed, otherwise
        // noSaveFile.
        return result;
    }

    /// <summary>
    /// Advances the slot by one modulo 10 using the same arithmetic as Add_BackUpSaveIndex; it
    /// changes only the in-memory value and writes nothing to PlayerPrefs.
    /// </summary>
    public static void Add_OldBackUpSaveIndex()
    {
        BACKUP_INDEX++;//백업 인덱스를 올린다 
        BACKUP_INDEX %= 10;//최대는 9
    }

    /// <summary>
    /// Reads the same PlayerPrefs key as Load_BackUpSaveIndex and differs only in its log text.
    /// </summary>
    public static void Load_OldBackUpSaveIndex()
    {
        if (PlayerPrefs.HasKey("BACKUP_INDEX"))
        {
            BACKUP_INDEX = PlayerPrefs.GetInt("BACKUP_INDEX");
            Debug.Log("PlayerPrefs_Load_backUpIndex=" + BACKUP_INDEX);
        }
        else
        {
            Debug.LogError("DoNotHave_BACKUP_INDEX");
        }
    }
    /// <summary>
    /// Moves to the next slot and wraps: 9 becomes 10, then 0. Nothing is persisted here.
    /// </summary>
    public static void Add_BackUpSaveIndex()
    {
        BACKUP_INDEX++;//백업 인덱스를 올린다 
        BACKUP_INDEX %= 10;//최대는 9
    }

    /// <summary>
    /// Assigns only when the key exists; a missing key leaves BACKUP_INDEX unchanged and logs an
    /// error instead.
    /// </summary>
    public static void Load_BackUpSaveIndex()
    {
        if (PlayerPrefs.HasKey("BACKUP_INDEX"))
        {
            BACKUP_INDEX = PlayerPrefs.GetInt("BACKUP_INDEX");
            Debug.Log("PlayerPrefs_Load_BACKUP_INDEX=" + BACKUP_INDEX);
        }
        else
        {
            Debug.LogError("DoNotHave_BACKUP_INDEX");
        }
    }

    /// <summary>
    /// This class has no write path of its own; every save goes through SaveLoadManagerNew.
    /// </summary>
    public static void Save(SaveReason saveReason)
    {
        SaveLoadManagerNew.Save(saveReason);
    }

    /// <summary>
    /// Reads an Easy Save 2 file tag by tag into the live singletons. It returns false when the
    /// gold tag is missing, when the version read fails, or when CheckSaveDataError flags the
    /// result. Any other exception propagates to CheckAndLoadSave. The order matters:
    /// UpdateInventory runs after the inventories, loadcurrentQuest after the quest fields, and
    /// CageManager.Init and TicketManager.Init before the objects and tickets they receive.
    /// </summary>
    public static bool Load_easySaveFormat(string filename)
    {
        using ES2Reader reader = ES2Reader.Create(filename);

        // The gold tag is the marker of a usable file; without it the method returns before
        // assigning anything.
        if (false == ES2.Exists(filename + "?tag=" + "ResourceManager.gold"))
            return false;

        // Optional tags are probed with ES2.Exists before reading. Reads with no probe expect the
        // tag to be present, and if one throws, the exception leaves this method.
        if (ES2.Exists(filename + "?tag=" + "SaveLoadManager.saveVersion"))
        {
            try
            {
                loadedSaveVersion = reader.Read<ScInt>("SaveLoadManager.saveVersion");
            }
            catch (System.Exception e)
            {
                Debug.LogErrorFormat("loading save Failed at Read saveVersion: {0}", e.ToString());
                return false;
            }
        }

        bool saveErrorTest = false;
        if(saveErrorTest)
        {
            System.Exception e = new Exception();
            throw e;
        }

        // Install time is stored as a tick count and rebuilt with new DateTime(long).
        if (ES2.Exists(filename + "?tag=" + "GameManager.installTime"))
        {
            long installTimeLong = reader.Read<long>("GameManager.installTime");
            GameManager.instance.installTime = new DateTime(installTimeLong);
        }

        string curSaveClientVersion = string.Empty;
        if (ES2.Exists(filename + "?tag=Application.version"))
        {
            curSaveClientVersion = reader.Read<string>("Application.version");
        }

        //유저id도 세이브 파일에 저장
        if (ES2.Exists(filename + "?tag=" + "userTraceGuid"))
        {
            string guid = reader.Read<string>("userTraceGuid");
        }

        // Each assignment changes the live manager at once. If a later read throws, the values
        // assigned before it stay in place until something resets them.
        ResourceManager.instance.gold = reader.Read<ScLong>("ResourceManager.gold");
        ResourceManager.instance.gem = reader.Read<ScInt>("ResourceManager.gem");
        ResourceManager.instance.accountLevel = reader.Read<ScInt>("ResourceManager.accountLevel");
        ResourceManager.instance.accountLevelExp = reader.Read<ScInt>("ResourceManager.accountLevelExp");
        ResourceManager.instance.FoodInventory = reader.ReadDictionary<ScString, ScInt>("ResourceManager.FoodInventory");
        ResourceManager.instance.MealInventory = reader.ReadDictionary<ScString, ScInt>("ResourceManager.MealInventory");
        ResourceManager.instance.SnackInventory = reader.ReadDictionary<ScString, ScInt>("ResourceManager.SnackInventory");
        ResourceManager.instance.ETCInventory = reader.ReadDictionary<ScString, ScInt>("ResourceManager.ETCInventory");
        // Replaced with a fresh dictionary and filled by converting the saved non-stackable form
        // below.
        ResourceManager.instance.ETC_EnvObject_Inventory = new Dictionary<ScString, Inventory_EnvObjectData_Stackable>();
        Dictionary<ScString, Inventory_EnvObjectData> loadData = reader.ReadDictionary< ScString, Inventory_EnvObjectData> ("ResourceManager.ETC_EnvObject_Inventory");
        foreach (var iter in loadData)
        {
            Inventory_EnvObjectData_Stackable stackableData;
            stackableData.levelStack = new Stack<ScInt>();
            // Expands a count into a stack of levels: level 2 with num 3 gives three pushes of 2.
            // num 0 gives an empty stack that is still added under its key. Keys come from a
            // dictionary, so Add never meets a duplicate.
            for(int i=0; i<iter.Value.num; i++)
                stackableData.levelStack.Push(iter.Value.level);
            ResourceManager.instance.ETC_EnvObject_Inventory.Add(iter.Key, stackableData);
        }
        ResourceManager.instance.animalCardInven = reader.ReadDictionary<AnimalType, ScInt>("ResourceManager.animalCardInven");
        ResourceManager.instance.animalSpecialInviteCardInven = reader.ReadDictionary<AnimalType, ScInt>("ResourceManager.animalSpecialInviteCardInven");
        ResourceManager.instance.RedeemedCouponCode = reader.ReadDictionary<ScString, ScInt>("ResourceManager.RedeemedCouponCode");

        if (ES2.Exists(filename + "?tag=" + "ResourceManager.CostumePart_Inventory"))
        {
            ResourceManager.instance.CostumePart_Inventory = reader.ReadDictionary<ScString, ScInt>("ResourceManager.CostumePart_Inventory");
        }

        if (ES2.Exists(filename + "?tag=" + "ResourceManager.gardenName"))
        {
            ResourceManager.instance.gardenName = reader.Read<string>("ResourceManager.gardenName");
        }

        if (ES2.Exists(filename + "?tag=" + "ResourceManager.ScreenShotItemInven"))
        {
            ResourceManager.instance.ScreenShotItemInven = reader.ReadDictionary<string, bool>("ResourceManager.ScreenShotItemInven");
        }

        // Runs only after every inventory dictionary above has been assigned.
        ResourceManager.instance.UpdateInventory();

        ScheduleManager.instance.currentYear = reader.Read<ScInt>("ScheduleManager.currentYear");
        ScheduleManager.instance.currentMonthIndex = reader.Read<ScInt>("ScheduleManager.currentMonthIndex");
        ScheduleManager.instance.currentMonthGraduationFinished = reader.Read<bool>("ScheduleManager.currentMonthGraduationFinished");
        MainQuestManager.Instance.currentQuestIndex = reader.Read<ScInt>("MainQuestManager.currentQuestIndex");
        MainQuestManager.Instance.goalCount1 = reader.Read<int>("MainQuestManager.goalCount1");
        MainQuestManager.Instance.remainTime = reader.Read<int>("MainQuestManager.remainTime");
        MainQuestManager.Instance.questPhase = reader.Read<MainQuestPhase>("MainQuestManager.questPhase");
        MainQuestManager.Instance.playedOpenEventDialog = reader.Read<bool>("MainQuestManager.playedOpenEventDialog");
        MainQuestManager.Instance.playedOpenAfterFunc = reader.Read<bool>("MainQuestManager.playedOpenAfterFunc");
        MainQuestManager.Instance.playedAchievedAfterFunc = reader.Read<bool>("MainQuestManager.playedAchievedAfterFunc");
        MainQuestManager.Instance.isFirstOpen = reader.Read<bool>("MainQuestManager.isFirstOpen");

        // Called after all quest fields are set, so it works from the restored index and phase.
        MainQuestManager.Instance.loadcurrentQuest();

        if (ES2.Exists(filename + "?tag=" + "TutorialManager.petTutorialNum"))
        {
            TutorialManager.instance.petTutorialNum = reader.Read<int>("TutorialManager.petTutorialNum");
        }
        if (ES2.Exists(filename + "?tag=" + "TutorialManager.itemGiveTutorialNum"))
        {
            TutorialManager.instance.itemGiveTutorialNum = reader.Read<int>("TutorialManager.itemGiveTutorialNum");
        }
        if (ES2.Exists(filename + "?tag=" + "TutorialManager.mainQuest_tutorialNum"))
        {
            TutorialManager.instance.mainQuest_tutorialNum = reader.Read<int>("TutorialManager.mainQuest_tutorialNum");
        }
        if (ES2.Exists(filename + "?tag=" + "TutorialManager.finished_wholeTutorial"))
        {
            TutorialManager.instance.finished_wholeTutorial = reader.Read<bool>("TutorialManager.finished_wholeTutorial");
        }
        if (ES2.Exists(filename + "?tag=" + "TutorialManager.finished_scheduleTutorial"))
        {
            TutorialManager.instance.finished_scheduleTutorial = reader.Read<bool>("TutorialManager.finished_scheduleTutorial");
        }
        if (ES2.Exists(filename + "?tag=" + "TutorialManager.MenuOpenDataDictionary"))
        {
            TutorialManager.instance.MenuOpenDataDictionary = reader.ReadDictionary<string, MenuOpenData>("TutorialManager.MenuOpenDataDictionary");
        }

        if (ES2.Exists(filename + "?tag=" + "TutorialManager.tutorialFinishTime"))
        {
            // The value stored under the tutorialFinishTime tag goes into
            // costumeOpenQuestStartTime.
            TutorialManager.instance.costumeOpenQuestStartTime = reader.Read<DateTime>("TutorialManager.tutorialFinishTime");
        }
        if (ES2.Exists(filename + "?tag=" + "TutorialManager.finished_costumeOpenQuest"))
        {
            TutorialManager.instance.finished_costumeOpenQuest = reader.Read<bool>("TutorialManager.finished_costumeOpenQuest");
        }

        KitchenManager.instance.kitchenLevel = reader.Read<ScInt>("KitchenManager.kitchenLevel");
        ScheduleUI.instance.tutorialLock = reader.Read<bool>("ScheduleUI.tutorialLock");

        if (ES2.Exists(filename + "?tag=" + "AchievementManager.ExploreProgress"))
        {
            AchievementManager.instance.ExploreProgress = reader.ReadDictionary<string, bool>("AchievementManager.ExploreProgress");
        }

        if (ES2.Exists(filename + "?tag=" + "AchievementManager.achievementRecord"))
        {
            AchievementManager.instance.achievementRecord = reader.ReadDictionary<QuestGoalType, ScInt>("AchievementManager.achievementRecord");
        }
        if (ES2.Exists(filename + "?tag=" + "AchievementManager.achievementResultDictionary"))
        {
            AchievementManager.instance.achievementResultDictionary = reader.ReadDictionary<ScString, AchievementState>("AchievementManager.achievementResultDictionary");
        }
        if (ES2.Exists(filename + "?tag=" + "AchievementManager.giftedCostumesetDic"))
        {
            AchievementManager.instance.giftedCostumesetDic = reader.ReadDictionary<ScString, ScInt>("AchievementManager.giftedCostumesetDic");
        }

        DanceTimeManager.instance.currentHappyPoint = reader.Read<ScInt>("DanceTimeManager.currentHappyPoint");

        MusicBoxManager.instance.musicBoxLevel = reader.Read<ScInt>("MusicBoxManager.musicBoxLevel");
        MusicBoxManager.instance.selectedMusic = reader.Read<string>("MusicBoxManager.selectedMusic");

        // Init runs before anything is spawned; every animal and environment object below goes
        // into cage 0.
        CageManager.instance.Init();

        // The normal animal count is required. Invited animals are optional and are loaded after
        // the normal ones.
        int animalNum = reader.Read<int>("Cage.animalNum");

        LoadAnimals(reader, animalNum, filename, AnimalInviteType.normal);

        if (ES2.Exists(filename + "?tag=" + "Cage.invitedAnimalNum"))
        {
            int animalNumIvt = reader.Read<int>("Cage.invitedAnimalNum");
            LoadAnimals(reader, animalNumIvt, filename, AnimalInviteType.graduatedAnimalInvite);
        }

        int envObjectNum = reader.Read<int>("Cage.envObjectNum");
        for (int i = 0; i < envObjectNum; i++)
        {
            ScString envObjectName = reader.Read<ScString>("envObject." + i + ".envObjectName");
            Vector3 position = reader.Read<Vector3>("envObject." + i + ".position");

            // Spawned at the saved position; the harvest fields are then set on its EnvObject
            // component.
            var obj = CageManager.instance.SpawnEnvObjectWithCageIndex(0, (string)envObjectName, position);

            // The harvest time is stored as a string and parsed with Convert.ToDateTime, which
            // follows the current culture's date format.
            obj.GetComponent<EnvObject>().lastHarvestTime = Convert.ToDateTime(reader.Read<string>("envObject." + i +".lastHarvestTime"));
            obj.GetComponent<EnvObject>().currentHarvestNum = reader.Read<ScInt>("envObject." + i + ".currentHarvestNum");
            obj.GetComponent<EnvObject>().level = reader.Read<ScInt>("envObject." + i + ".level"); ;
        }

        // Slot limits are restored for cage 0 only.
        CageManager.instance.CageArray[0].availableAnimalSlotNum = reader.Read<ScInt>("Cage.availableAnimalSlotNum");
        CageManager.instance.CageArray[0].availableHarvestSlotNum = reader.Read<ScInt>("Cage.availableHarvestSlotNum");
        CageManager.instance.CageArray[0].availableLandScapeSlotNum = reader.Read<ScInt>("Cage.availableLandScapeSlotNum");

        // Both times are stored as long values and decoded with DateTime.FromBinary.
        TimeChecker.instance.alamTime = DateTime.FromBinary(reader.Read<long>("TimeChecker.alamTime"));
        TimeChecker.instance.SetLastSavedTime(DateTime.FromBinary(reader.Read<long>("TimeChecker.SetLastSavedTime")));

        // Init runs first so the ticket dictionaries already hold the keys the loop below matches
        // against.
        TicketManager.instance.Init();

        int scheduletiketDataNum = reader.Read<int>("TicketManager.scheduleTicketDataNum");
        for (int i = 0; i < scheduletiketDataNum; i++)
        {
            string loadTicketKey = reader.Read<string>("TicketManager.scheduleTicketData." + i + ".Key");
            // A saved key that is not in the current table is skipped and its fields are never
            // read. Tags are indexed by i, so skipping one entry does not shift the entries after
            // it.
            if (TicketManager.instance.scheduleTicketData.ContainsKey(loadTicketKey) == false)
                continue;
            TicketManager.instance.scheduleTicketData[loadTicketKey].isEnable = reader.Read<bool>("TicketManager.scheduleTicketData." + i + ".isEnable");
            TicketManager.instance.scheduleTicketData[loadTicketKey].currentRemainTicket = reader.Read<ScInt>("TicketManager.scheduleTicketData." + i + ".currentRemainTicket");
            TicketManager.instance.scheduleTicketData[loadTicketKey].nextRegenTimeDesc = reader.Read<TicketData.RegenTimeDescription>("TicketManager.scheduleTicketData." + i + ".nextRegenTimeDesc");
            TicketManager.instance.scheduleTicketData[loadTicketKey].nextTicketOpenTime = reader.Read<DateTime>("TicketManager.scheduleTicketData." + i + ".nextTicketOpenTime");
            TicketManager.instance.scheduleTicketData[loadTicketKey].nextTicketRegenTime = reader.Read<DateTime>("TicketManager.scheduleTicketData." + i + ".nextTicketRegenTime");
        }

        // Same scheme as the schedule tickets, under the adsTicketData prefix.
        int adsTiketDataNum = reader.Read<int>("TicketManager.adsTicketDataNum");
        for (int i = 0; i < adsTiketDataNum; i++)
        {
            string loadTicketKey = reader.Read<string>("TicketManager.adsTicketData." + i + ".Key");
            if(TicketManager.instance.adsTicketData.ContainsKey(loadTicketKey)==false)
                continue;
            TicketManager.instance.adsTicketData[loadTicketKey].isEnable = reader.Read<bool>("TicketManager.adsTicketData." + i + ".isEnable");
            TicketManager.instance.adsTicketData[loadTicketKey].currentRemainTicket = reader.Read<ScInt>("TicketManager.adsTicketData." + i + ".currentRemainTicket");
            TicketManager.instance.adsTicketData[loadTicketKey].nextRegenTimeDesc = reader.Read<TicketData.RegenTimeDescription>("TicketManager.adsTicketData." + i + ".nextRegenTimeDesc");
            TicketManager.instance.adsTicketData[loadTicketKey].nextTicketOpenTime = reader.Read<DateTime>("TicketManager.adsTicketData." + i + ".nextTicketOpenTime");
            TicketManager.instance.adsTicketData[loadTicketKey].nextTicketRegenTime = reader.Read<DateTime>("TicketManager.adsTicketData." + i + ".nextTicketRegenTime");
        }

        SettingMenuUIController.instance.alamOn = reader.Read<bool>("SettingMenuUIController.alamOn");
        SettingMenuUIController.instance.alamOn_morning = reader.Read<bool>("SettingMenuUIController.alamOn_morning");

        ShopManager.instance.bought_startpackage = reader.Read<bool>("ShopManager.bought_startpackage");

        if (ES2.Exists(filename + "?tag=" + "ShopManager.bought_event_panda"))
        {
            ShopManager.instance.bought_event_panda = reader.Read<bool>("ShopManager.bought_event_panda");
        }
        ShopManager.instance.news = reader.Read<string>("ShopManager.news");
        NoticeUIController.instance.bNoMoreNoticeToday = reader.Read<bool>("NoticeUIController.bNoMoreNoticeToday");

        // Files with the count tag have their list cleared and rebuilt from the file; files
        // without it fall back to LoadFromLocal.
        if (reader.TagExists("GraduationDataManager.graduationDataList.Count"))
        {
            GraduationDataManager.instance.graduationDataList.Clear();
            int graduationDataCount = reader.Read<int>("GraduationDataManager.graduationDataList.Count");
            for (int k = 0; k < graduationDataCount; k++)
            {
                GraduationData newGraduationData = new GraduationData();
                newGraduationData.graduationYear = reader.Read<int>("graduationDataList." + k + ".graduationYear");
                newGraduationData.graduationMonth = reader.Read<int>("graduationDataList." + k + ".graduationMonth");
                int graduationAnimalCount = reader.Read<int>("graduationDataList." + k + ".graduationAnimalDataList.Count");
                for (int l = 0; l < graduationAnimalCount; l++)
                {
                    // This prefix has no trailing dot, and LoadAnimalSaveData appends the index
                    // directly. With k=1 and l=2 the tag is "graduationDataList.12.animalType",
                    // while LoadAnimals produces "AnimalSaveData.2.animalType". A writer must
                    // compose its tags the same way.
                    string tagPrefix = "graduationDataList." + k;
                    AnimalSaveData data = LoadAnimalSaveData(reader, l, filename, tagPrefix);
                    newGraduationData.graduationAnimalDataList.Add(data);
                }

                GraduationDataManager.instance.graduationDataList.Add(newGraduationData);
            }
        }
        else
        {
            GraduationDataManager.instance.LoadFromLocal();
        }

        // The 2D array tag is read when present; otherwise ContestManager loads its own stored
        // data.
        if(reader.TagExists("contestResultDataArray"))
        {
            ContestManager.instance.contestResultDataArray = reader.Read2DArray<ContestResultData>("contestResultDataArray");
        }
        else
        {
            ContestManager.instance.LoadContestResultData();
        }

        // Runs after all spawning. When it fails the method returns false, but the values already
        // assigned stay in place.
        if (CheckSaveDataError())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Chooses the tag prefix by invite type, then for each saved index builds the data, spawns the
    /// animal into cage 0, assigns the data to its AnimalStat and applies its costume. An animalNum
    /// of 0 spawns nothing.
    /// </summary>
    public static void LoadAnimals(ES2Reader reader, int animalNum, string filename, AnimalInviteType inviteType)
    {
        string tagPrefix;
        if (inviteType == AnimalInviteType.normal)
        {
            tagPrefix = "AnimalSaveData.";
        }
        else
        {
            tagPrefix = "InvitedAnimalSaveData.";
        }
        for (int i = 0; i < animalNum; i++)
        {
            AnimalSaveData data = LoadAnimalSaveData(reader, i, filename, tagPrefix);

            GameObject animalObj = CageManager.instance.SpawnAnimalWithCageIndex(0, data.animalType, inviteType);

            AnimalStat stat = animalObj.GetComponent<AnimalStat>();
            stat.data = data;
            CostumeSet costumeSet = animalObj.GetComponent<CostumeSet>();
            // The costume is applied only when the spawned object has a CostumeSet component.
            if (costumeSet != null)
                animalObj.GetComponent<CostumeSet>().SetCostumePartsByCostumePartSaveData(stat.data.costumeParts);
        }
    }

    /// <summary>
    /// Builds one AnimalSaveData without touching the scene. The first group of fields is read
    /// unconditionally; the later ones are probed through filename first and keep their defaults
    /// when absent. i is placed directly after tagPrefix.
    /// </summary>
    public static AnimalSaveData LoadAnimalSaveData(ES2Reader reader, int i, string filename, string tagPrefix)
    {
        AnimalSaveData data = new AnimalSaveData();
        data.animalType = reader.Read<AnimalType>(tagPrefix + i + ".animalType");
        data.totalSmilePoint = reader.Read<ScInt>(tagPrefix + i + ".totalSmilePoint");
        data.animalName = reader.Read<string>(tagPrefix + i + ".animalName");
        data.animalLevel = reader.Read<ScInt>(tagPrefix + i + ".animalLevel");
        data.animalExp = reader.Read<ScInt>(tagPrefix + i + ".animalExp");
        data.weight = reader.Read<ScFloat>(tagPrefix + i + ".weight");
        data.gagScore = reader.Read<ScFloat>(tagPrefix + i + ".gagScore");
        data.loveScore = reader.Read<ScFloat>(tagPrefix + i + ".loveScore");
        data.inventScore = reader.Read<ScFloat>(tagPrefix + i + ".inventScore");
        data.animalRecord = reader.Read<AnimalRecord>(tagPrefix + i + ".animalRecord");
        data.petRemainTime = reader.Read<ScFloat>(tagPrefix + i + ".petRemainTime");
        data.remainSnackTime = reader.Read<ScFloat>(tagPrefix + i + ".remainSnackTime");
        data.lastMealTime = reader.Read<DateTime>(tagPrefix + i + ".lastMealTime");
        data.bSnackEat = reader.ReadArray<bool>(tagPrefix + i + ".bSnackEat");
        data.currentSnackSetIndex = reader.Read<ScInt>(tagPrefix + i + ".currentSnackSetIndex");
        data.petGuageAmount = reader.Read<ScFloat>(tagPrefix + i + ".petGuageAmount");
        data.remainExpTime = reader.Read<ScInt>(tagPrefix + i + ".remainExpTime");

        if (ES2.Exists(filename + "?tag=" + tagPrefix + i + ".getLetterToday"))
        {
            data.getLetterToday = reader.Read<bool>(tagPrefix + i + ".getLetterToday");
        }

        if (ES2.Exists(filename + "?tag=" + tagPrefix + i + ".remainHappyTime"))
        {
            data.remainHappyTime = reader.Read<ScFloat>(tagPrefix + i + ".remainHappyTime");
        }

        if (ES2.Exists(filename + "?tag=" + tagPrefix + i + ".remainUnHappyTime"))
        {
            data.remainUnHappyTime = reader.Read<ScFloat>(tagPrefix + i + ".remainUnHappyTime");
        }

        if (ES2.Exists(filename + "?tag=" + tagPrefix + i + ".remainInviteTime"))
        {
            data.remainInviteTime = reader.Read<float>(tagPrefix + i + ".remainInviteTime");
        }
        if (ES2.Exists(filename + "?tag=" + tagPrefix + i + ".costumeSetName"))
        {
            data.costumeSetName = reader.Read<ScString>(tagPrefix + i + ".costumeSetName");
        }
        if (ES2.Exists(filename + "?tag=" + tagPrefix + i + ".costumeParts"))
        {
            data.costumeParts = reader.ReadList<CostumePartSaveData>(tagPrefix + i + ".costumeParts");
        }
        return data;
    }

    /// <summary>
    /// Flags data where cage 0 has no normal animal and the account level is below 2. For example,
    /// 0 animals at level 1 is flagged, while 0 animals at level 2 passes.
    /// </summary>
    internal static bool CheckSaveDataError()
    {
        bool checkSaveEdit = false;
        if (CageManager.instance.CageArray[0].GetNormalAnimalNum() < 1 && ResourceManager.instance.accountLevel < 2)
        {
            checkSaveEdit = true;
        }
        return checkSaveEdit;
    }

    /// <summary>
    /// Outside the editor the corrupt file is reported first, then a yes/no popup is shown with
    /// Restart as the yes callback.
    /// </summary>
    public static void OpenLoadErrorPopup()
    {
        Debug.LogError("OpenLoadErrorPopup()");

        if (!Application.isEditor)
        {
            SettingMenuUIController.instance.ReportCorruptSaveFile();
        }
        msgPopupUIController.instance.openYesNoPopup(TextHelper.GetText("Error_restart"), Restart);
    }

    /// <summary>
    /// Closes the popup before resetting the game to its first-install start.
    /// </summary>
    static void Restart()
    {
        msgPopupUIController.instance.ClosePanel();
        GameManager.instance.StartFromFirstInstall();
    }
}

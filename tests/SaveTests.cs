/*
 * Checks that the game's state survives a restart from the same data folder. It covers loading
 * from save.gd, falling back to the newest backup slot when save.gd is unreadable or missing,
 * loading a file written directly with ES2Writer, and starting a new game when nothing can be
 * recovered, which asks first from the eighth session on. StartGame stands in for a new process by
 * resetting the Host and the static backup index before starting the program on the folder.
 * PlayNewGame plays to the first fox, and WaitForAutosave watches the BACKUP_INDEX player pref to
 * learn which slot was written last. Host.Quit ends each first run before files are changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
    // Starts the program on the folder as a new process would: the backup index is a static that
    // a new process starts at 0.
    static void StartGame(string dataPath)
    {
        Host.Reset();
        SaveLoadManager.BACKUP_INDEX = 0;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Program.Start();
    }

    // A new game through the prologue and the dialog taps, to the first fox.
    static void PlayNewGame(string dataPath)
    {
        StartGame(dataPath);
        Host.Run(20);
        for (int i = 0; i < 10 && EventDialogManager.instance.isPlaying; i++)
            Assert.Null(Program.Execute("EventDialogManager.Touched"));
        // Exactly one animal after the prologue; the restart tests compare against this fox.
        Assert.Equal(1, CageManager.instance.GetTotalAnimalNum());
    }

    // Runs frames until the autosave has written the next backup slot; returns that slot.
    static int WaitForAutosave()
    {
        // -1 stands for no backup written yet, so the first autosave also counts as a change. The
        // loop gives up after 200 frames, and the assert then fails.
        int before = PlayerPrefs.GetInt("BACKUP_INDEX", -1);
        for (int i = 0; i < 200 && PlayerPrefs.GetInt("BACKUP_INDEX", -1) == before; i++)
            Host.Frame();
        Assert.NotEqual(before, PlayerPrefs.GetInt("BACKUP_INDEX", -1));
        return PlayerPrefs.GetInt("BACKUP_INDEX");
    }

    static void AssertTheFox()
    {
        // Level 5 is what the fox has after the prologue, so a start that lost the animal data
        // would not match.
        AnimalStat fox = CageManager.instance.CageArray[0].GetNormalAnimalStats().Single();
        Assert.Equal(1, CageManager.instance.GetTotalAnimalNum());
        Assert.Equal(AnimalType.fox, fox.data.animalType);
        Assert.Equal(5, (int)fox.data.animalLevel);
    }

    static string Slot(string dataPath, int index)
    {
        // Backup files sit next to save.gd, named BACKUP_SAVENAME followed by the slot number, for
        // example BACKUP_SAVENAME + "3" for slot 3.
        return Path.Combine(dataPath, SaveLoadManager.BACKUP_SAVENAME + index);
    }

    [Fact]
    public void ASecondStartContinuesFromTheSave()
    {
        string dataPath = RuleTests.NewDataFolder();
        PlayNewGame(dataPath);
        // A typed command changes the gold, so the saved amount differs from a new game's.
        Assert.Null(Program.Execute("ResourceManager.addMoney 1234"));
        long gold = ResourceManager.instance.gold;
        Assert.Equal(MainQuestPhase.ready, MainQuestManager.Instance.questPhase);
        Host.Quit();

        StartGame(dataPath);
        Host.Run(20);

        // The start loaded save.gd itself, not a backup. Quest 1 in the ready phase, no dialog and
        // the garden music show that the prologue is not replayed.
        Assert.Equal(Path.Combine(dataPath, "save.gd"), SaveLoadManager.savePath);
        Assert.Equal(gold, (long)ResourceManager.instance.gold);
        AssertTheFox();
        Assert.False(EventDialogManager.instance.isPlaying);
        Assert.Equal(1, (int)MainQuestManager.Instance.currentQuestIndex);
        Assert.Equal(MainQuestPhase.ready, MainQuestManager.Instance.questPhase);
        Assert.Equal("BGM_garden01", SoundManager.instance.GetCurrentBGMname());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnUnreadableSaveContinuesFromTheNewestBackup()
    {
        string dataPath = RuleTests.NewDataFolder();
        PlayNewGame(dataPath);
        // Enough autosaves to fill all ten slots, so slot 0 holds a fox too.
        Host.Run(50);
        // Read before the extra 1000 is added; every slot except the newest must still hold this
        // value.
        long gold = ResourceManager.instance.gold;
        Assert.Null(Program.Execute("ResourceManager.addMoney 1000"));
        int newest = WaitForAutosave();
        Host.Quit();
        // Replaces save.gd with text that cannot be read as a save, so the start must fall back to
        // a backup.
        File.WriteAllText(Path.Combine(dataPath, "save.gd"), "garbage");

        // Every other slot holds the game before the gold was added.
        Assert.NotEqual(0, newest);
        // Ten slots, 0 to 9, are read directly, and only the newest may hold the extra 1000.
        for (int i = 0; i < 10; i++)
        {
            long slotGold = ES2Reader.Create(Slot(dataPath, i)).Read<long>("gold");
            Assert.Equal(i == newest ? gold + 1000 : gold, slotGold);
        }

        StartGame(dataPath);
        Host.Run(20);

        // The slot found by WaitForAutosave is the file the start loaded from.
        Assert.Equal(Slot(dataPath, newest), SaveLoadManager.savePath);
        Assert.Equal(gold + 1000, (long)ResourceManager.instance.gold);
        AssertTheFox();
        Assert.False(EventDialogManager.instance.isPlaying);
    }

    [Fact]
    public void WithoutSaveGdAStartLoadsTheBackup()
    {
        string dataPath = RuleTests.NewDataFolder();
        PlayNewGame(dataPath);
        Assert.Null(Program.Execute("ResourceManager.addMoney 500"));
        long gold = ResourceManager.instance.gold;
        int newest = WaitForAutosave();
        Host.Quit();
        // With save.gd gone, the start falls back to the newest backup.
        File.Delete(Path.Combine(dataPath, "save.gd"));

        StartGame(dataPath);
        Host.Run(20);

        Assert.Equal(Slot(dataPath, newest), SaveLoadManager.savePath);
        Assert.Equal(gold, (long)ResourceManager.instance.gold);
        AssertTheFox();
        Assert.False(EventDialogManager.instance.isPlaying);
    }

    [Fact]
    public void AnEasySave2SaveLoadsAtStart()
    {
        string dataPath = RuleTests.NewDataFolder();
        // Writes save.gd tag by tag as ClassName.field, using ScLong, ScInt, ScFloat and ScString
        // for the fields that carry those types. Cage 0 holds one rabbit, whose fields sit under
        // AnimalSaveData.0.
        ES2Writer writer = ES2Writer.Create(Path.Combine(dataPath, "save.gd"));
        writer.Write((ScLong)777, "ResourceManager.gold");
        writer.Write((ScInt)12, "ResourceManager.gem");
        writer.Write((ScInt)3, "ResourceManager.accountLevel");
        writer.Write((ScInt)0, "ResourceManager.accountLevelExp");
        writer.Write(new Dictionary<ScString, ScInt> { { "carrot", 4 } }, "ResourceManager.FoodInventory");
        writer.Write(new Dictionary<ScString, ScInt>(), "ResourceManager.MealInventory");
        writer.Write(new Dictionary<ScString, ScInt>(), "ResourceManager.SnackInventory");
        writer.Write(new Dictionary<ScString, ScInt>(), "ResourceManager.ETCInventory");
        writer.Write(new Dictionary<ScString, Inventory_EnvObjectData>(), "ResourceManager.ETC_EnvObject_Inventory");
        writer.Write(new Dictionary<AnimalType, ScInt>(), "ResourceManager.animalCardInven");
        writer.Write(new Dictionary<AnimalType, ScInt>(), "ResourceManager.animalSpecialInviteCardInven");
        writer.Write(new Dictionary<ScString, ScInt>(), "ResourceManager.RedeemedCouponCode");
        writer.Write((ScInt)1, "ScheduleManager.currentYear");
        writer.Write((ScInt)4, "ScheduleManager.currentMonthIndex");
        writer.Write(false, "ScheduleManager.currentMonthGraduationFinished");
        writer.Write((ScInt)2, "MainQuestManager.currentQuestIndex");
        writer.Write(0, "MainQuestManager.goalCount1");
        writer.Write(0, "MainQuestManager.remainTime");
        writer.Write(MainQuestPhase.ready, "MainQuestManager.questPhase");
        writer.Write(false, "MainQuestManager.playedOpenEventDialog");
        writer.Write(false, "MainQuestManager.playedOpenAfterFunc");
        writer.Write(false, "MainQuestManager.playedAchievedAfterFunc");
        writer.Write(false, "MainQuestManager.isFirstOpen");
        writer.Write((ScInt)1, "KitchenManager.kitchenLevel");
        writer.Write(true, "ScheduleUI.tutorialLock");
        writer.Write((ScInt)0, "DanceTimeManager.currentHappyPoint");
        writer.Write((ScInt)1, "MusicBoxManager.musicBoxLevel");
        writer.Write("BGM_garden01", "MusicBoxManager.selectedMusic");
        // One animal, so the rabbit's tags use index 0.
        writer.Write(1, "Cage.animalNum");
        writer.Write(AnimalType.rabbit, "AnimalSaveData.0.animalType");
        writer.Write((ScInt)0, "AnimalSaveData.0.totalSmilePoint");
        writer.Write("Bun", "AnimalSaveData.0.animalName");
        writer.Write((ScInt)7, "AnimalSaveData.0.animalLevel");
        writer.Write((ScInt)0, "AnimalSaveData.0.animalExp");
        writer.Write((ScFloat)0, "AnimalSaveData.0.weight");
        writer.Write((ScFloat)0, "AnimalSaveData.0.gagScore");
        writer.Write((ScFloat)0, "AnimalSaveData.0.loveScore");
        writer.Write((ScFloat)0, "AnimalSaveData.0.inventScore");
        writer.Write(new AnimalRecord(), "AnimalSaveData.0.animalRecord");
        writer.Write((ScFloat)0, "AnimalSaveData.0.petRemainTime");
        writer.Write((ScFloat)0, "AnimalSaveData.0.remainSnackTime");
        writer.Write(DateTime.Now, "AnimalSaveData.0.lastMealTime");
        writer.Write(new bool[2], "AnimalSaveData.0.bSnackEat");
        writer.Write((ScInt)0, "AnimalSaveData.0.currentSnackSetIndex");
        writer.Write((ScFloat)0, "AnimalSaveData.0.petGuageAmount");
        writer.Write((ScInt)0, "AnimalSaveData.0.remainExpTime");
        writer.Write(0, "Cage.envObjectNum");
        writer.Write((ScInt)4, "Cage.availableAnimalSlotNum");
        writer.Write((ScInt)2, "Cage.availableHarvestSlotNum");
        writer.Write((ScInt)2, "Cage.availableLandScapeSlotNum");
        writer.Write(DateTime.Now.ToBinary(), "TimeChecker.alamTime");
        writer.Write(DateTime.Now.ToBinary(), "TimeChecker.SetLastSavedTime");
        writer.Write(0, "TicketManager.scheduleTicketDataNum");
        writer.Write(0, "TicketManager.adsTicketDataNum");
        writer.Write(false, "SettingMenuUIController.alamOn");
        writer.Write(false, "SettingMenuUIController.alamOn_morning");
        writer.Write(false, "ShopManager.bought_startpackage");
        writer.Write("", "ShopManager.news");
        writer.Write(false, "NoticeUIController.bNoMoreNoticeToday");
        // Without it the loader reads the graduation list from its own file, which a new folder lacks.
        writer.Write(0, "GraduationDataManager.graduationDataList.Count");
        writer.Save(false);

        StartGame(dataPath);
        Host.Run(20);

        // Only values written above are checked, and a start from this file must not open the
        // prologue dialog.
        Assert.Equal(777L, (long)ResourceManager.instance.gold);
        Assert.Equal(12, (int)ResourceManager.instance.gem);
        Assert.Equal(3, (int)ResourceManager.instance.accountLevel);
        Assert.Equal(4, (int)ResourceManager.instance.FoodInventory["carrot"]);
        Assert.Equal(2, (int)MainQuestManager.Instance.currentQuestIndex);
        AnimalStat rabbit = CageManager.instance.CageArray[0].GetNormalAnimalStats().Single();
        Assert.Equal(1, CageManager.instance.GetTotalAnimalNum());
        Assert.Equal(AnimalType.rabbit, rabbit.data.animalType);
        Assert.Equal("Bun", rabbit.data.animalName);
        Assert.Equal(7, (int)rabbit.data.animalLevel);
        Assert.Equal(4, (int)CageManager.instance.CageArray[0].availableAnimalSlotNum);
        Assert.False(EventDialogManager.instance.isPlaying);
    }

    [Theory]
    [InlineData(7, false)]
    [InlineData(8, true)]
    public void AnUnreadableSaveRestartsAndFromTheEighthSessionAsksFirst(int sessions, bool asks)
    {
        // This fresh folder has no backups, so the unreadable save.gd cannot be recovered.
        string dataPath = RuleTests.NewDataFolder();
        File.WriteAllText(Path.Combine(dataPath, "save.gd"), "garbage");
        Host.Reset();
        Application.persistentDataPath = dataPath;
        Assert.NotNull(Platform.instance);
        // The test relies on the session count stored here still being read after the Host.Reset
        // inside StartGame.
        PlayerPrefs.SetInt(PersistantPrefKeys.SESSION_SEQ_ID_PREF_KEY, sessions);
        PlayerPrefs.Save();

        StartGame(dataPath);
        Host.Run(1);

        // After one second, seven sessions restart without asking, while eight show the popup and
        // report the corrupt save as an error.
        Assert.Equal(asks, msgPopupUIController.instance.msgPopupUI.activeSelf);
        Assert.Equal(asks, Host.Errors.Any(error => error.StartsWith("Corrupt save file reported")));
        // Yes on the popup lets the new game go on. Nineteen more seconds then reach the prologue
        // dialog with an empty garden in both cases.
        if (asks)
            Assert.Null(Program.Execute("msgPopupUIController.OnClickYes"));
        Host.Run(19);
        Assert.True(EventDialogManager.instance.isPlaying);
        Assert.Equal(0, CageManager.instance.GetTotalAnimalNum());
    }
}

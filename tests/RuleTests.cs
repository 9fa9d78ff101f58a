/*
 * Checks single game rules one at a time: meal timing, letter ranks, condition texts, seasons,
 * loading graduation records, the pet tutorial, animal and account experience, and buying the
 * second garden. Each test resets the shared Host first. It then either builds an empty host and
 * adds only the components it needs with Add, or plays a whole new game with StartNewGame. Both
 * paths point the program at a fresh folder from NewDataFolder, so saves never carry over between
 * tests. Results are read back from component fields, UI text and Host.Errors, and every typed
 * command that should run is expected to return null from Program.Execute.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Returns a new, empty folder under the system temp path. The GUID in "N" form (32 hex digits,
    /// no dashes) makes every call unique, and SaveTests uses it too, so each test starts on its
    /// own save files. The folders are not deleted afterwards.
    /// </summary>
    internal static string NewDataFolder()
    {
        string path = Path.Combine(Path.GetTempPath(), "garden-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        return path;
    }

    // A host with no scene: the test adds the real components it needs.
    static void StartEmptyHost()
    {
        // Reset comes first so that Host.Errors, which several tests count, holds only what this
        // test causes. The data folder is then set on Application directly rather than through the
        // environment variable that StartNewGame uses.
        Host.Reset();
        Application.persistentDataPath = NewDataFolder();
        // English, so that text lookups read the English column, which is the only one AddText
        // fills.
        TextHelper.currentLanguage = SystemLanguage.English;
    }

    static T Add<T>() where T : Component
    {
        // Each call makes its own GameObject named after the type, so two components added this
        // way never share an object.
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    // The main scene of a new game, with the prologue played through: the first fox is in the garden.
    internal static void StartNewGame()
    {
        Host.Reset();
        // Unlike StartEmptyHost, the folder is handed over through the PERSISTENT_DATA_PATH
        // variable, and it must be set before Program.Start reads it.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", NewDataFolder());
        TextHelper.currentLanguage = SystemLanguage.English;
        Program.Start();
        // Twenty seconds of game time bring the new game to the prologue dialog, and each Touched
        // tap advances it. Ten taps is an upper bound, so a dialog that never ends stops the loop
        // instead of hanging the test.
        Host.Run(20);
        for (int i = 0; i < 10 && EventDialogManager.instance.isPlaying; i++)
            Assert.Null(Program.Execute("EventDialogManager.Touched"));
        // The fox that the prologue brings starts on the next frame.
        Host.Run(1);
    }

    static void AddText(string key, string english)
    {
        // Adds or overwrites the row for key in the loaded text table, filling only the English
        // column.
        KeyStringPair row = new KeyStringPair();
        row.key = key;
        row.English = english;
        GameDataManager.Instance.gameData.TextDictionary[key] = row;
    }

    static DateTime At(string time)
    {
        // Parses times such as "2024-03-05 02:00" exactly. The invariant culture keeps the
        // machine's locale from changing the result, and any other layout throws FormatException.
        return DateTime.ParseExact(time, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Each case gives the current time, the last meal time and the condition expected. For
    /// example, a meal at 01:30 still counts as eaten at 02:00 but gives wait at 09:00. A meal at
    /// 09:00 counts at 11:30, while one at 10:59 gives wait at 13:00. A whole day after a meal the
    /// animal is hungry.
    /// </summary>
    [Theory]
    [InlineData("2024-03-05 02:00", "2024-03-05 01:30", MealCondition.ate)]
    [InlineData("2024-03-05 02:00", "2024-03-04 19:00", MealCondition.ate)]
    [InlineData("2024-03-06 01:00", "2024-03-05 22:00", MealCondition.ate)]
    [InlineData("2024-03-05 02:00", "2024-03-04 12:00", MealCondition.hungry)]
    [InlineData("2024-03-05 09:00", "2024-03-05 01:30", MealCondition.wait)]
    [InlineData("2024-03-05 11:30", "2024-03-05 09:00", MealCondition.ate)]
    [InlineData("2024-03-05 13:00", "2024-03-05 10:59", MealCondition.wait)]
    [InlineData("2024-03-06 09:00", "2024-03-05 09:00", MealCondition.hungry)]
    public void MealConditionFollowsTheMealSlots(string now, string lastMeal, MealCondition expected)
    {
        StartEmptyHost();
        // Only a ScheduleManager and the animal are present; these meal checks need nothing else
        // from the scene.
        Add<ScheduleManager>();
        AnimalStat animal = Add<AnimalStat>();
        animal.data.lastMealTime = At(lastMeal);

        Assert.Equal(expected, animal.GetMealCondition(At(now)));
    }

    /// <summary>
    /// Expected ranks from CheckAnimalAchievement for letterNum: two letters give -1, three give 2,
    /// six give 1 and ten give 0.
    /// </summary>
    [Theory]
    [InlineData(2, -1)]
    [InlineData(3, 2)]
    [InlineData(6, 1)]
    [InlineData(10, 0)]
    public void MoreLettersGiveAHigherLetterRank(int letterCount, int expectedRank)
    {
        // Plain save data with no host or components, so this test needs no reset.
        AnimalSaveData animal = new AnimalSaveData();
        for (int i = 0; i < letterCount; i++)
            animal.animalRecord.letters.Add("letter" + i);

        Assert.Equal(expectedRank, CheckCondition.CheckAnimalAchievement(animal, AnimalCheckType.letterNum));
    }

    /// <summary>
    /// The contest case combines three rows: the {0} in the condition text takes CONTEST_LEVEL_2
    /// ("gold") followed by CONTEST_love ("love contest"), giving "Win the gold love contest". The
    /// kitchen case adds no row yet expects a full sentence. CageSlotNum yields an empty string and
    /// is the only case that must log an error.
    /// </summary>
    [Theory]
    [InlineData(CheckType.win_contest, "love", "2", "Win the gold love contest")]
    [InlineData(CheckType.graduate02Tier, "2", "20", "Graduate two tier 2 animals of level 20")]
    [InlineData(CheckType.kitchenLevel, "4", null, "Needs kitchen level 4")]
    [InlineData(CheckType.CageSlotNum, "AnimalSlot", "3", "")]
    public void ConditionTextIsBuiltFromTheTextTable(CheckType type, string value1, string value2, string expected)
    {
        StartEmptyHost();
        Add<GameDataManager>();
        AddText("checkCondition_win_contest", "Win the {0}");
        AddText("CONTEST_LEVEL_2", "gold");
        AddText("CONTEST_love", "love contest");
        AddText("checkCondition_graduate02Tier", "Graduate two tier {0} animals of level {1}");

        Assert.Equal(expected, CheckCondition.GetConditionText(type, value1, value2));
        // Only a type without text is an error.
        Assert.Equal(expected == "" ? 1 : 0, Host.Errors.Count);
    }

    /// <summary>
    /// Month indexes 1 and 11 give winter, 2 gives spring, 5 summer and 8 autumn, and no error may
    /// be logged on the way.
    /// </summary>
    [Theory]
    [InlineData(1, SeasonType.winter)]
    [InlineData(2, SeasonType.spring)]
    [InlineData(5, SeasonType.summer)]
    [InlineData(8, SeasonType.autumn)]
    [InlineData(11, SeasonType.winter)]
    public void TheMonthIndexGivesTheSeason(int monthIndex, SeasonType season)
    {
        StartEmptyHost();
        ScheduleManager schedule = Add<ScheduleManager>();
        schedule.currentMonthIndex = monthIndex;

        Assert.Equal(season, schedule.GetCurrentSeason());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GraduationRecordsLoadEachAnimalUnderItsOwnRecordTags()
    {
        StartEmptyHost();
        GraduationDataManager graduation = Add<GraduationDataManager>();
        // Writes the file that LoadFromLocal reads, under the file name it uses: first the list
        // count, then each entry's tags.
        ES2Writer writer = ES2Writer.Create("gradutionAnimalData.gd");
        writer.Write(2, "graduationDataList.Count");
        // The first entry has three letters and getLetterToday true. The second leaves that tag
        // out, and the load must give false for it instead of failing.
        WriteGraduation(writer, 0, 1, 8, AnimalType.fox, new[] { "a", "b", "c" }, true);
        WriteGraduation(writer, 1, 2, 5, AnimalType.rabbit, new[] { "x" }, null);
        writer.Save(false);

        graduation.LoadFromLocal();

        Assert.Equal(2, graduation.graduationDataList.Count);
        AnimalSaveData first = graduation.graduationDataList[0].graduationAnimalDataList.Single();
        AnimalSaveData second = graduation.graduationDataList[1].graduationAnimalDataList.Single();
        Assert.Equal(new[] { 1, 8 }, new[] { graduation.graduationDataList[0].graduationYear, graduation.graduationDataList[0].graduationMonth });
        Assert.Equal(new[] { 2, 5 }, new[] { graduation.graduationDataList[1].graduationYear, graduation.graduationDataList[1].graduationMonth });
        Assert.Equal(AnimalType.fox, first.animalType);
        Assert.Equal(new[] { "a", "b", "c" }, first.animalRecord.letters);
        Assert.True(first.getLetterToday);
        Assert.Equal(AnimalType.rabbit, second.animalType);
        Assert.Equal(new[] { "x" }, second.animalRecord.letters);
        Assert.False(second.getLetterToday);
    }

    /// <summary>
    /// Writes graduation entry i with one animal. The year, month and animal count use
    /// graduationDataList.i tags, but the animal's own fields go under "iAnimalSaveData.0.", so
    /// each entry's animal has separate tags; for i = 1 the type sits at
    /// "1AnimalSaveData.0.animalType". A null getLetterToday leaves that tag out entirely.
    /// </summary>
    static void WriteGraduation(ES2Writer writer, int i, int year, int month, AnimalType type, string[] letters, bool? getLetterToday)
    {
        writer.Write(year, "graduationDataList." + i + ".graduationYear");
        writer.Write(month, "graduationDataList." + i + ".graduationMonth");
        writer.Write(1, "graduationDataList." + i + ".graduationAnimalDataList.Count");
        string tag = i + "AnimalSaveData.0.";
        AnimalRecord record = new AnimalRecord();
        record.letters.AddRange(letters);
        writer.Write(type, tag + "animalType");
        writer.Write(10, tag + "totalSmilePoint");
        writer.Write("name" + i, tag + "animalName");
        writer.Write(20, tag + "animalLevel");
        writer.Write(0, tag + "animalExp");
        writer.Write(1f, tag + "weight");
        writer.Write(1f, tag + "gagScore");
        writer.Write(1f, tag + "loveScore");
        writer.Write(1f, tag + "inventScore");
        writer.Write(record, tag + "animalRecord");
        writer.Write(0f, tag + "petRemainTime");
        writer.Write(0f, tag + "remainSnackTime");
        writer.Write(new DateTime(2024, 3, 5), tag + "lastMealTime");
        writer.Write(new bool[2], tag + "bSnackEat");
        writer.Write(0, tag + "currentSnackSetIndex");
        writer.Write(0f, tag + "petGuageAmount");
        writer.Write(15, tag + "remainExpTime");
        writer.Write(-1f, tag + "remainHappyTime");
        writer.Write(-1f, tag + "remainUnHappyTime");
        if (getLetterToday.HasValue)
            writer.Write(getLetterToday.Value, tag + "getLetterToday");
    }

    /// <summary>
    /// Cases give the mode switched to, the pet count so far, and whether the tutorial should show
    /// afterwards. Three pets hide it even in normal mode.
    /// </summary>
    [Theory]
    [InlineData(TouchMode.normal, 0, true)]
    [InlineData(TouchMode.pet, 0, false)]
    [InlineData(TouchMode.normal, 3, false)]
    public void ThePetTutorialShowsOnlyInNormalModeUntilPettedEnough(TouchMode mode, int petTutorialNum, bool shown)
    {
        StartEmptyHost();
        Add<TutorialManager>().petTutorialNum = petTutorialNum;
        // The holder stays inactive while the component is added, so Unity defers the component's
        // Awake and OnEnable until SetActive(true), by which time PetTutorialGO is assigned.
        GameObject holder = new GameObject("PetTutorial");
        holder.SetActive(false);
        PetTutorial tutorial = holder.AddComponent<PetTutorial>();
        tutorial.PetTutorialGO = new GameObject("PetTutorialGO");
        holder.SetActive(true);

        // The first start always runs in normal mode, and the tutorial shows only while fewer than
        // three pets are counted.
        InputManager.setMode(TouchMode.normal);
        tutorial.StartTutorial();
        Assert.Equal(petTutorialNum < 3, tutorial.PetTutorialGO.activeSelf);

        // Changing mode hides it; starting again in that mode shows it only in normal mode.
        InputManager.setMode(mode);
        Assert.Equal(shown, tutorial.PetTutorialGO.activeSelf);
        tutorial.StartTutorial();
        Assert.Equal(shown, tutorial.PetTutorialGO.activeSelf);
    }

    /// <summary>
    /// The animal starts at 3 exp. In the garden, adding 10 gives 13 and adding -5 stops at 0
    /// instead of -2, while a graduated-animal invite keeps 3 whatever is added.
    /// </summary>
    [Theory]
    [InlineData(AnimalInviteType.normal, 10, 13)]
    [InlineData(AnimalInviteType.normal, -5, 0)]
    [InlineData(AnimalInviteType.graduatedAnimalInvite, 10, 3)]
    public void OnlyGardenAnimalsGainExpAndItNeverGoesNegative(AnimalInviteType inviteType, int exp, int expected)
    {
        StartEmptyHost();
        AnimalStat animal = Add<AnimalStat>();
        animal.SetSimulateMode(inviteType);
        animal.data.animalExp = 3;

        animal.AddAnimalExp(exp);

        Assert.Equal(expected, (int)animal.data.animalExp);
    }

    [Fact]
    public void TheGardenFoxTurnsItsSmilesIntoExpAndHappyPoints()
    {
        StartNewGame();
        // The prologue leaves exactly one fox in the first cage; Single fails if there are none or
        // more.
        AnimalStat fox = CageManager.instance.CageArray[0].GetNormalAnimalStats().Single();
        // Feeds the fox and zeroes its exp, so any exp after the run comes from smiles. The
        // 3-second run outlasts the remainExpTime of 2.
        fox.SetMeal_Ate();
        fox.data.remainUnHappyTime = -1f;
        fox.data.remainHappyTime = -1f;
        fox.data.animalExp = 0;
        fox.data.remainExpTime = 2;
        int happyPoint = DanceTimeManager.instance.currentHappyPoint;

        Host.Run(3);

        // Every smile point must become one exp point and also one point added to the dance-time
        // happy total.
        Assert.True(fox.data.totalSmilePoint > 0);
        Assert.Equal((int)fox.data.totalSmilePoint, (int)fox.data.animalExp);
        Assert.Equal(happyPoint + (int)fox.data.totalSmilePoint, (int)DanceTimeManager.instance.currentHappyPoint);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheSecondGardenNeedsAccountLevel20AndItsGemPrice()
    {
        // Starts one account level and one gem short of what the second garden needs.
        StartNewGame();
        AddText("checkCondition_accountLevel", "Reach garden level {0}");
        ResourceManager.instance.accountLevel = 19;
        ResourceManager.instance.gem = 799;
        // Switches to cage 1, the second garden, before its buy button is pressed.
        Assert.Null(Program.Execute("CageManager.ChangeCurrentCage 1"));
        // The main scene's start code leaves these panels shown; close them first.
        Assert.Null(Program.Execute("LockConditionUIController.Close"));
        Assert.Null(Program.Execute("msgPopupUIController.ClosePanel"));

        // At level 19 the buy button shows the lock panel with the level text and no price popup.
        Assert.Null(Program.Execute("CageManager.Onclick_cageBuyBtn"));
        Assert.True(LockConditionUIController.instance.lockUI.activeSelf);
        Assert.Equal("Reach garden level 20", LockConditionUIController.instance.lockText.text);
        Assert.False(msgPopupUIController.instance.msgPopupUI.activeSelf);
        Assert.Null(Program.Execute("LockConditionUIController.Close"));

        // At level 20 the price is asked, and checked only on yes.
        ResourceManager.instance.accountLevel = 20;
        Assert.Null(Program.Execute("CageManager.Onclick_cageBuyBtn"));
        Assert.False(LockConditionUIController.instance.lockUI.activeSelf);
        // The price popup shows 800. With 799 gems, yes refuses the purchase, keeps the gems and
        // leaves cage 1 inactive.
        Assert.Equal("800", msgPopupUIController.instance.resourceAmountText.text);
        Assert.Null(Program.Execute("msgPopupUIController.OnClickYes"));
        Assert.Equal("Not enough gems.", msgPopupUIController.instance.msgText.text);
        Assert.Equal(799, (int)ResourceManager.instance.gem);
        Assert.False(CageManager.instance.CageArray[1].isActiveCage);
        Assert.Null(Program.Execute("msgPopupUIController.OnClickOK"));

        // With exactly 800 gems the purchase goes through, spends every gem and updates the
        // resource bar.
        ResourceManager.instance.gem = 800;
        Assert.Null(Program.Execute("CageManager.Onclick_cageBuyBtn"));
        Assert.Null(Program.Execute("msgPopupUIController.OnClickYes"));
        Assert.True(CageManager.instance.CageArray[1].isActiveCage);
        Assert.Equal(0, (int)ResourceManager.instance.gem);
        Assert.Equal("0", ResourceUIController.instance.gemText.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AccountExpRaisesSeveralLevelsAndCarriesTheRest()
    {
        StartNewGame();
        AddText("UserAccountLevelUpMessage", "Garden level {0}!");
        ResourceManager.instance.accountLevel = 1;
        ResourceManager.instance.accountLevelExp = 0;

        // Level 1 needs 400 and level 2 needs 520.
        ResourceManager.instance.AddAccountExp(400 + 520 + 5);

        // 925 exp from level 1: 400 takes it to level 2, 520 takes it to level 3, and the last 5
        // stay as exp toward level 4. Both level-ups queue a message, shown one after the other:
        // level 2 first, then level 3 once showTime has passed.
        Assert.Equal(3, (int)ResourceManager.instance.accountLevel);
        Assert.Equal(5, (int)ResourceManager.instance.accountLevelExp);
        Assert.Equal("3", ResourceUIController.instance.accountLevelText.text);
        Assert.Equal(3, (int)AchievementManager.instance.achievementRecord[QuestGoalType.accountLevel]);
        Assert.Equal("Garden level 2!", CentralSystemMessageUIcontroller.instance.messageText.text);
        Host.Run(CentralSystemMessageUIcontroller.instance.showTime + 0.5f);
        Assert.Equal("Garden level 3!", CentralSystemMessageUIcontroller.instance.messageText.text);
        Assert.Empty(Host.Errors);
    }
}

/*
 * Plays the main quest chain, the daily quests, menu locks, the kitchen and achievements through
 * the command strings a user's taps produce. Tap runs each command through Program.Execute and
 * fails on any result beginning with "Error". Claim checks that the current quest's goal is met,
 * takes its reward and waits for the next quest index. Restart quits, resets the host and starts
 * again from the save, and MonthsTests and the other test files use it and Tap as well. Most tests
 * start from RuleTests.StartNewGame and unlock menus directly, or force a quest with
 * MainQuestManager.Instance.Reset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The main quest chain, daily quests, menu locks, the kitchen and achievements, played by the
// commands a user's taps give.
public class ProgressionTests
{
    /// <summary>
    /// The commands run in order. Execute returns null or a text, and the first result starting
    /// with "Error" fails the assert, which names that command and its result and stops the rest.
    /// </summary>
    internal static void Tap(params string[] commands)
    {
        foreach (string command in commands)
        {
            string result = Program.Execute(command);
            Assert.True(result == null || !result.StartsWith("Error"), command + ": " + result);
        }
    }

    // The message popup's text, read and closed.
    internal static string Message()
    {
        // The text is read before OK is tapped, because OK closes the popup.
        string text = msgPopupUIController.instance.msgText.text;
        Tap("msgPopupUIController.OnClickOK");
        return text;
    }

    // Opens the quest's popup, claims the reward and waits for the next quest.
    static void Claim(int nextQuest)
    {
        Assert.Equal(MainQuestPhase.achievedGoal, MainQuestManager.Instance.questPhase);
        // The popup is opened from the slot and the reward box closed. Six seconds let the next
        // quest load before its index is checked.
        Tap("MainQuestSlotUI.OnClick", "MainQuestPopUpUIController.OnClick_Reward", "RewardBoxRenderUIController.Close", "wait 6");
        Assert.Equal(nextQuest, (int)MainQuestManager.Instance.currentQuestIndex);
    }

    static void FeedTheFox(string tab, params int[] slots)
    {
        // The tab opens the item list. Each slot index switches on that toggle, and touching the
        // fox gives it that item.
        Tap("SubMenuUIController." + tab, "wait 0.1");
        foreach (int slot in slots)
            Tap("Toggle#" + slot + ".set_isOn True", "AnimalController.OnTouch");
        Tap("ItemSelectDropUIController.Close");
    }

    internal static void Restart()
    {
        // BACKUP_INDEX is set to 0 between Reset and Start, and 20 seconds let the program load
        // the save and its scene.
        Host.Quit();
        Host.Reset();
        SaveLoadManager.BACKUP_INDEX = 0;
        Program.Start();
        Host.Run(20);
    }

    [Fact]
    public void TheTutorialChainPlaysToItsEndUnlockingEveryMenuAndLoadsAgain()
    {
        RuleTests.StartNewGame();
        Tap("MainQuestSlotUI.OnClick", "wait 1");
        // Quest 1 is met by giving the fox the first meal.
        FeedTheFox("OnClick_Meal", 0);
        Claim(2);
        Tap("MainQuestSlotUI.OnClick");
        PetTheFox();
        Claim(3);
        // Quest 3 is met by opening and closing the fox's info window.
        Tap("MainQuestSlotUI.OnClick", "AnimalController.OnTouch", "AnimalInfoUIController.Close");
        Claim(4);
        // Restarting mid-chain shows quest 4 comes back from the save in its ready phase.
        Restart();
        Assert.Equal(MainQuestPhase.ready, MainQuestManager.Instance.questPhase);
        // Naming the garden in the tutorial is free.
        ResourceManager.instance.AddGem(10);
        Tap("MainQuestSlotUI.OnClick", "ResourceUIController.EditGardenName", "msgPopupUIController.inputField.set_text Sunny", "msgPopupUIController.OnClickYes");
        // The 10 gems added just before are all still there after the name is set.
        Assert.Equal(10, (int)ResourceManager.instance.gem);
        Claim(5);
        Tap("MainQuestSlotUI.OnClick", "AnimalController.OnTouch", "AnimalInfoUIController.OnClick_EditName",
            "msgPopupUIController.inputField.set_text Momo", "msgPopupUIController.OnClickYes", "AnimalInfoUIController.Close");
        Claim(6);
        // Quest 6 is met by waiting 20 seconds after opening it.
        Tap("MainQuestSlotUI.OnClick", "wait 20");
        Claim(7);
        // Quest 7 needs two presses on the first kitchen slot, with 0.1 seconds for each to
        // finish.
        Tap("MainQuestSlotUI.OnClick", "KitchenUIController.Open", "wait 0.1", "KitchenItemSlotUI#0.OnButtonDown", "wait 0.1", "KitchenItemSlotUI#0.OnButtonDown", "wait 0.1");
        Claim(8);
        Tap("MainQuestSlotUI.OnClick", "KitchenItemSlotUI#1.OnButtonDown", "wait 0.1");
        Claim(9);
        // Popup.Close shuts the kitchen window, and the half-second wait lets it close before
        // snacks are given.
        Tap("MainQuestSlotUI.OnClick", "KitchenItemSlotUI#2.OnButtonDown", "wait 0.1", "Popup.Close", "wait 0.5");
        FeedTheFox("OnClick_Snack", 0, 1);
        Claim(10);
        Tap("MainQuestSlotUI.OnClick");
        FeedTheFox("OnClick_Snack", 0);
        Claim(11);
        // Quests 11 to 14 reach their goal just by opening the slot, so each is claimed straight
        // away.
        for (int quest = 11; quest <= 14; quest++)
        {
            Tap("MainQuestSlotUI.OnClick");
            Claim(quest + 1);
        }
        // Quest 15 is met by moving to the next month with the ticket button, given 8 seconds to
        // change months.
        Tap("MainQuestSlotUI.OnClick", "ScheduleUI.Open", "ScheduleUI.moveNextMonthTicketUI.ButtonClicked", "wait 8");
        Claim(16);
        Tap("MainQuestSlotUI.OnClick", "ScheduleYearUIController.Open");
        Claim(17);
        Tap("MainQuestSlotUI.OnClick", "DanceTimeManager.StartDanceTime", "wait 25");
        Claim(18);
        for (int quest = 18; quest <= 23; quest++)
        {
            Tap("MainQuestSlotUI.OnClick");
            Claim(quest + 1);
        }
        // Four touches, two seconds apart, play through the dialog that ends the chain.
        for (int i = 0; i < 4; i++)
            Tap("EventDialogManager.Touched", "wait 2");
        // The last reward is taken without Claim, because no next quest follows and the phase
        // becomes close.
        Tap("MainQuestSlotUI.OnClick", "MainQuestPopUpUIController.OnClick_Reward");

        Assert.Equal(MainQuestPhase.close, MainQuestManager.Instance.questPhase);
        Assert.True(TutorialManager.instance.finished_wholeTutorial);
        Assert.All(TutorialManager.instance.MenuOpenDataDictionary.Values, menu => Assert.False(menu.isLocked));
        Restart();
        // After the restart the chain stays at index 24 and closed, and the garden name set
        // earlier persists.
        Assert.Equal(24, (int)MainQuestManager.Instance.currentQuestIndex);
        Assert.Equal(MainQuestPhase.close, MainQuestManager.Instance.questPhase);
        Assert.Equal("Sunny", ResourceManager.instance.gardenName);
        Assert.Empty(Host.Errors);
    }

    static void PetTheFox()
    {
        // Rendering the petting progress every 0.034 seconds stands in for a held touch. It stops
        // once the quest leaves the open phase, or after 40 steps.
        Tap("PetUIController.OpenFromUIBtn", "PetObject.OnTouchEnter");
        for (int i = 0; i < 40 && MainQuestManager.Instance.questPhase == MainQuestPhase.open; i++)
            Tap("PetObject.RenderPetProgress", "wait 0.034");
        Tap("PetUIController.SetNormalMode");
    }

    [Fact]
    public void AfterTheTutorialEachMonthBringsTwoDailyQuestsOfItsKind()
    {
        RuleTests.StartNewGame();
        // Reset(24) jumps to the last tutorial quest. Claiming it keeps index 24 and closes the
        // chain.
        MainQuestManager.Instance.Reset(24);
        Tap("MainQuestSlotUI.OnClick");
        Claim(24);
        Assert.Equal(MainQuestPhase.close, MainQuestManager.Instance.questPhase);

        // The month is moved directly, and the quest chosen for the new month is a normal daily
        // 01, since the month is not a graduation month.
        ScheduleManager.instance.MoveToNextMonth();
        AssertNextDaily(QuestType.dailyQuest01, false);
        Assert.Equal(MainQuestPhase.ready, MainQuestManager.Instance.questPhase);
        // Daily 1000 is met by waiting 60 seconds and then petting the fox.
        Daily(1000, () =>
        {
            Tap("wait 60");
            PetTheFox();
        });
        AssertNextDaily(QuestType.dailyQuest02, false);
        Daily(1001, () => Tap("SubMenuUIController.OnClick_Letter", "AnimalController.OnTouch", "msgPopupUIController.inputField.set_text Hi", "msgPopupUIController.OnClickYes"));
        Assert.Equal(MainQuestPhase.close, MainQuestManager.Instance.questPhase);

        // A graduation month picks the graduation quests.
        ScheduleManager.instance.MoveToNextMonth();
        // The fresh game starts in month index 2, so two moves reach index 4, marked as a
        // graduation month in monthlyScheduleData.
        Assert.True(ScheduleManager.instance.monthlyScheduleData[ScheduleManager.instance.currentMonthIndex].graduation);
        AssertNextDaily(QuestType.dailyQuest01, true);
        Assert.Empty(Host.Errors);
    }

    // The daily quest held as the current one, opened from its slot, met by the taps given and
    // claimed for its reward.
    static void Daily(int quest, System.Action play)
    {
        // Reset makes the given quest current. Opening and closing its popup starts it before the
        // taps that meet its goal.
        MainQuestManager.Instance.Reset(quest);
        Tap("MainQuestSlotUI.OnClick", "MainQuestPopUpUIController.Close");
        play();
        Assert.Equal(MainQuestPhase.achievedGoal, MainQuestManager.Instance.questPhase);
        // The reward box is looked up by the quest's rewardKey, and gold and gems are read before
        // the claim so the asserts can check the amounts added.
        RewardBox reward = GameDataManager.Instance.gameData.rewardBoxTable[MainQuestManager.Instance.currentQuestData.rewardKey];
        long gold = ResourceManager.instance.gold;
        int gem = ResourceManager.instance.gem;
        Tap("MainQuestSlotUI.OnClick", "MainQuestPopUpUIController.OnClick_Reward", "RewardBoxRenderUIController.Close");
        Assert.Equal(gold + (int)reward.gold, (long)ResourceManager.instance.gold);
        Assert.Equal(gem + (int)reward.gem, (int)ResourceManager.instance.gem);
    }

    static void AssertNextDaily(QuestType type, bool graduationMonth)
    {
        // The current quest index is looked up in the quest data. The graduation kind of daily is
        // the one whose thumbnail is "naru".
        QuestData next = GameDataManager.Instance.gameData.questDictionary[MainQuestManager.Instance.currentQuestIndex];
        Assert.Equal(type, next.questType);
        Assert.Equal(graduationMonth, next.thumbnail == "naru");
    }

    [Fact]
    public void EachDailyGoalIsMetByItsOwnTapsAndPaysItsReward()
    {
        MonthsTests.StartInGraduationMonth(20);
        // spawnAnimal adds a second animal, so the contest below can take two and the exploration
        // after graduation still has one.
        Tap("SROptions.spawnAnimal", "wait 1");
        Daily(1004, () => Tap("ExploreAndContestSelectUIController.Open", "wait 0.1", "ContestLevelSelectSlot#0.BtnClicked",
            "SelectAnimalUIController.SelectAnimal 0", "SelectAnimalUIController.SelectAnimal 1", "wait 1", "MoveNextUIController.moveNextBtn.onClick.Invoke", "wait 1"));
        Daily(1005, () =>
        {
            // Contest slot 4 leads to the love contest, which LoveContestTests.PlayToTheEnd plays
            // out.
            Tap("ExploreAndContestSelectUIController.Open", "wait 0.1", "ContestLevelSelectSlot#4.BtnClicked", "SelectAnimalUIController.SelectAnimal 0", "wait 1");
            LoveContestTests.PlayToTheEnd();
            Tap("wait 1");
        });
        Daily(1006, () =>
        {
            ResourceManager.instance.addMoney(100);
            GardenTests.Buy("strawberry_tree");
            EnvObject tree = GardenTests.Placed("strawberry_tree").Single();
            // The harvest time is set 35 seconds back so the tree has fruit when it is tapped.
            tree.lastHarvestTime = System.DateTime.Now.AddSeconds(-35);
            Tap("wait 0.1");
            GardenTests.TapOn(tree, "OnMouseDown");
        });
        Daily(1007, () =>
        {
            ResourceManager.instance.addMoney(500);
            Tap("CageInfoPopupUIController.Open", "wait 0.1");
            // Only one slot is on sale at a price of "500", and buying it meets the goal of daily
            // 1007.
            Object.FindObjectsOfType<EnvObjectSlot>().Single(slot => slot.buySlot.activeSelf && slot.priceText.text == "500").buyBtn.onClick.Invoke();
        });
        Daily(1009, () =>
        {
            // The quest is started by command instead of waiting for it. The clicks then play it
            // until the daily goal is met, with at most 200 clicks.
            Tap("AnimalEventMaker.StartAnimalQuest");
            for (int i = 0; i < 200 && MainQuestManager.Instance.questPhase == MainQuestPhase.open; i++)
                Tap("AnimalQuestSlotUI.clickBtn.onClick.Invoke");
        });
        Daily(1010, () =>
        {
            FeedTheFox("OnClick_Meal", 0);
            // After the meal, 15-second waits are repeated up to 40 times until the daily goal is
            // met.
            for (int i = 0; i < 40 && MainQuestManager.Instance.questPhase == MainQuestPhase.open; i++)
                Tap("wait 15");
        });
        Daily(1011, () => Tap("ScreenShotUIController.Open", "ScreenShotUIController.Share"));
        // Daily 1008 runs last because graduating removes the level-20 fox. The exploration that
        // follows uses the remaining animal.
        Daily(1008, () =>
        {
            ResourceManager.instance.addMoney(100);
            Tap("ScheduleUI.OnClick_Graduation", "RewardBoxRenderUIController.Close", "ExploreSelectUIController.OpenExploreField", "wait 0.1",
                "ExploreSlot#0.BtnClicked", "SelectAnimalUIController.SelectAnimal 0");
            // MoveNext is tapped every two seconds while the exploration event is still going,
            // with at most 30 tries.
            for (int i = 0; i < 30 && ExplorePopupUIController.instance.isOngoingExploreEvent; i++)
                Tap("wait 2", "ExplorePopupUIController.MoveNextTouched");
            Tap("RewardBoxRenderUIController.Close");
        });
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheKitchensLevelUpOpensTheRowOfTheNextLevel()
    {
        GardenTests.StartGarden();
        // Slot 3 needs kitchen level 1. The level-up tap right after is refused, so the level
        // stays 0.
        Tap("KitchenUIController.Open", "wait 0.1", "KitchenItemSlotUI#3.OnButtonDown");
        Assert.Equal("Needs kitchen level 1", LockConditionUIController.instance.lockText.text);
        Tap("LockConditionUIController.Close", "KitchenUIController.OnClick_LevelUp");
        Assert.Equal(0, (int)KitchenManager.instance.kitchenLevel);

        // 2329 account exp brings the account to level 5, and 10 carrots are added. With these the
        // level-up succeeds, and slot 3 cooks a carrot_cake with no lock popup.
        Tap("ResourceManager.AddAccountExp 2329", "ResourceManager.AddFood carrot 10", "KitchenUIController.OnClick_LevelUp", "wait 0.1", "KitchenItemSlotUI#3.OnButtonDown");
        Assert.Equal(5, (int)ResourceManager.instance.accountLevel);
        Assert.Equal(1, (int)KitchenManager.instance.kitchenLevel);
        Assert.Equal(1, (int)ResourceManager.instance.SnackInventory["carrot_cake"]);
        Assert.False(LockConditionUIController.instance.lockUI.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALockedMenuShowsItsBubbleAndOpensOnceItsQuestUnlocksIt()
    {
        RuleTests.StartNewGame();
        // The kitchen button is found by its menu key. In a fresh game it is locked and not
        // interactable.
        TutorialLock kitchenButton = Object.FindObjectsOfType<TutorialLock>().Single(tutorialLock => tutorialLock.menuKey == "kitchenMenu");
        Assert.False(kitchenButton.button.interactable);

        // Opening a locked menu shows the lock bubble instead of the window.
        Tap("KitchenUIController.Open");
        Assert.False(KitchenUIController.instance.kitchenWindow.activeSelf);
        Assert.True(LockConditionUIController.instance.lockUI.activeSelf);

        // The bubble is closed before the second Open, and that Open now shows the kitchen window.
        Tap("MainQuestManager.unlock_kitchenMenu", "LockConditionUIController.Close", "KitchenUIController.Open");
        Assert.True(kitchenButton.button.interactable);
        Assert.True(KitchenUIController.instance.kitchenWindow.activeSelf);
        Assert.False(LockConditionUIController.instance.lockUI.activeSelf);
    }

    [Fact]
    public void TheKitchenCooksForGoldOrFoodRefusesWithoutAndCloses()
    {
        RuleTests.StartNewGame();
        TutorialManager.instance.MenuOpenDataDictionary["kitchenMenu"].isLocked = false;
        // The new game has no gold, so the first kitchen slot is refused while meals stay at 5.
        Tap("KitchenUIController.Open", "wait 0.1", "KitchenItemSlotUI#0.OnButtonDown", "wait 0.1");
        Assert.Equal("Not enough gold.", msgPopupUIController.instance.msgText.text);
        Assert.Equal(5, (int)ResourceManager.instance.MealInventory["small_vegetable"]);

        // After 10 gold, one cook spends exactly that gold and raises meals from 5 to 6.
        Tap("msgPopupUIController.OnClickOK", "ResourceManager.addMoney 10", "KitchenItemSlotUI#0.OnButtonDown", "wait 0.1");
        Assert.Equal(6, (int)ResourceManager.instance.MealInventory["small_vegetable"]);
        Assert.Equal(0L, (long)ResourceManager.instance.gold);
        Tap("KitchenItemSlotUI#1.OnButtonDown", "wait 0.1");
        Assert.Equal("Not enough carrots.", msgPopupUIController.instance.msgText.text);
        // The five carrots added are all spent on one carrot_cookie.
        Tap("msgPopupUIController.OnClickOK", "ResourceManager.AddFood carrot 5", "KitchenItemSlotUI#1.OnButtonDown", "wait 0.1");
        Assert.Equal(1, (int)ResourceManager.instance.SnackInventory["carrot_cookie"]);
        Assert.Equal(0, (int)ResourceManager.instance.FoodInventory["carrot"]);

        Tap("Popup.Close", "wait 0.5");
        Assert.False(KitchenUIController.instance.kitchenWindow.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MealsCountTowardsAnAchievementWhoseRewardIsClaimedOnce()
    {
        RuleTests.StartNewGame();
        AnimalStat fox = CageManager.instance.CageArray[0].GetNormalAnimalStats().Single();
        TutorialManager.instance.MenuOpenDataDictionary["achievement"].isLocked = false;
        // Toggle without an index selects the first item in the meal list.
        Tap("MainQuestSlotUI.OnClick", "SubMenuUIController.OnClick_Meal", "wait 0.1", "Toggle.set_isOn True");
        for (int i = 0; i < 3; i++)
        {
            // The fox is made hungry before each touch so every touch counts as a meal, three in
            // all.
            fox.SetMeal_Hungry();
            Tap("AnimalController.OnTouch");
        }
        Assert.Equal(3, (int)AchievementManager.instance.achievementRecord[QuestGoalType.eat_animal]);
        // The alarm badge shows that an achievement reward can be claimed.
        Assert.True(AchievementUIController.instance.alamGO.activeSelf);

        Tap("AchievementUIController.Open", "wait 0.1");
        achievementSlotUI eatSlot = Object.FindObjectsOfType<achievementSlotUI>().Single(slot => slot.title.text == "Good cook");
        Assert.Equal("3/3", eatSlot.gaugeText.text);
        eatSlot.slotBtn.onClick.Invoke();
        // The slots are found again after the 0.1-second run, because the claim rebuilds them.
        Host.Run(0.1f);
        eatSlot = Object.FindObjectsOfType<achievementSlotUI>().Single(slot => slot.title.text == "Good cook");
        Assert.False(eatSlot.slotBtn.interactable);
        // A second click on the disabled button gives nothing, so gold stays at the one reward of
        // 30.
        eatSlot.slotBtn.onClick.Invoke();

        Assert.Equal(30L, (long)ResourceManager.instance.gold);
        Assert.Equal(AchievementState.complete_gotReward, AchievementManager.instance.achievementResultDictionary["ach_eat"]);
        Assert.False(AchievementUIController.instance.alamGO.activeSelf);
        Assert.Empty(Host.Errors);
    }
}

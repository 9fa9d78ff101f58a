/*
 * Invites normal animals and teachers from the animal book, and plays an animal's own quest, all
 * through tap commands. The book menu is unlocked directly through TutorialManager instead of
 * through the tutorial chain. Card inventories are filled through ResourceManager, and the asserts
 * check what each invite spends and what the cage then holds. One test rewrites the JSON save so
 * that the last save and the fox's last meal lie two days back, then starts the program again from
 * that file. Static state changed by a test is restored in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static ProgressionTests;

// New animals and teachers from the animal book, and the animals' own quests.
public class NewAnimalTests
{
    // The book's thumbnail of the type, then the invite button of its popup.
    static void Invite(AnimalType animalType)
    {
        // The thumbnail slot index is the numeric value of the AnimalType, so the book's slots
        // follow the enum order.
        Tap("AnimalBookUIController.Open", "wait 0.1", "AnimalBookThumnailSlot#" + (int)animalType + ".OnClicked_Thumnail", "AnimalBookUIController.OnClick_Invite");
    }

    [Fact]
    public void TheBookInvitesARabbitForItsCardsAndRefusesWithTooFewOrAFullGarden()
    {
        RuleTests.StartNewGame();
        // Unlocking the book's menu entry lets it open without playing the tutorial.
        TutorialManager.instance.MenuOpenDataDictionary["animalBookMenu"].isLocked = false;
        Cage cage = CageManager.instance.CageArray[0];
        // Nine cards is one short of the ten an invite needs, which the popup shows as "9/10".
        ResourceManager.instance.Add_Card(AnimalType.rabbit, 9);
        Invite(AnimalType.rabbit);
        Assert.Equal("Not enough cards.", ProgressionTests.Message());
        Assert.Equal("9/10", AnimalBookUIController.instance.cardCount.text);

        ResourceManager.instance.Add_Card(AnimalType.rabbit, 1);
        Invite(AnimalType.rabbit);
        Tap("wait 20");
        // The new game's fox stays first, and the invited rabbit follows it.
        Assert.Equal(new[] { AnimalType.fox, AnimalType.rabbit }, cage.GetNormalAnimalStats().Select(stat => (AnimalType)stat.data.animalType));
        // The ten cards are spent in full, leaving zero.
        Assert.Equal(0, (int)ResourceManager.instance.animalCardInven[AnimalType.rabbit]);

        ResourceManager.instance.Add_Card(AnimalType.bear, 30);
        for (int i = 0; i < 3; i++)
            Invite(AnimalType.bear);
        Assert.Equal("The garden has no free animal slot.", ProgressionTests.Message());
        Assert.Equal(4, cage.GetNormalAnimalNum());
        Assert.Equal(10, (int)ResourceManager.instance.animalCardInven[AnimalType.bear]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnInvitedTeacherFeedsTheHungryFoxAndReportsTheMealsGivenWhileAway()
    {
        RuleTests.StartNewGame();
        TutorialManager.instance.MenuOpenDataDictionary["animalBookMenu"].isLocked = false;
        Cage cage = CageManager.instance.CageArray[0];
        AnimalStat fox = cage.GetNormalAnimalStats().Single();
        // Five special cards are given, and each teacher invite spends one.
        ResourceManager.instance.Add_SpecialInviteCard(AnimalType.owl, 5);
        Invite(AnimalType.owl);
        Tap("wait 20");

        Assert.Equal(1, cage.GetTeacherAnimalNum());
        // The teacher feeds the hungry fox from the meal stock, taking small_vegetable from the
        // new game's five to four.
        Assert.Equal(MealCondition.ate, fox.GetCurrentMealCondition());
        Assert.Equal(4, (int)ResourceManager.instance.MealInventory["small_vegetable"]);

        for (int i = 0; i < 4; i++)
            Invite(AnimalType.owl);
        Assert.Equal("This garden has as many teachers as it can hold.", ProgressionTests.Message());
        Assert.Equal(4, cage.GetTeacherAnimalNum());
        Assert.Equal(1, (int)ResourceManager.instance.animalSpecialInviteCardInven[AnimalType.owl]);

        // Two days away: the teachers feed the fox from the meals left and say so on return.
        Host.Quit();
        // The save is JSON, so the two times are rewritten with the round-trip "o" format, two
        // days back.
        string savePath = Path.Combine(Application.persistentDataPath, "save.gd");
        JObject save = JObject.Parse(File.ReadAllText(savePath));
        string twoDaysAgo = DateTime.Now.AddDays(-2).ToString("o");
        save["lastSavedTime"] = twoDaysAgo;
        // Every normal animal in the first cage gets the old meal time, so each counts as having
        // gone unfed through the absence.
        foreach (JToken animal in save["cageSaveDataList"][0]["animalDataList_normal"])
            animal["lastMealTime"] = twoDaysAgo;
        File.WriteAllText(savePath, save.ToString());
        // These are the same steps as ProgressionTests.Restart, with the save edited between Quit
        // and Start.
        Host.Reset();
        SaveLoadManager.BACKUP_INDEX = 0;
        Program.Start();
        Host.Run(20);

        Assert.StartsWith("While you were away, ", msgPopupUIController.instance.msgText.text);
        Assert.True(msgPopupUIController.instance.msgPopupUI.activeSelf);
        // The teachers used up the four remaining vegetables while the player was away.
        Assert.Equal(0, (int)ResourceManager.instance.MealInventory["small_vegetable"]);
    }

    [Fact]
    public void AnAnimalQuestIsHeardThenItsInteractionSucceedsAndCounts()
    {
        RuleTests.StartNewGame();
        AnimalStat fox = CageManager.instance.CageArray[0].GetNormalAnimalStats().Single();
        int successes = 0;
        // The handler only counts successes. It is added to a static event, so the finally block
        // removes it to keep it out of later tests.
        Action<AnimalStat> count = animal => successes++;
        AnimalQuest.AnimalQeustSusscessEvent += count;
        ScFloat ratio = AnimalStat.animalQuestEventRatio;
        // The ratio is static. Setting it to 1 makes the quest appear within the 17-second wait,
        // and the finally block restores the saved value.
        AnimalStat.animalQuestEventRatio = 1f;
        try
        {
            // The fox is fed, given pet time and cleared of the unhappy buff before waiting for
            // its quest to appear.
            fox.SetMeal_Ate();
            fox.data.petRemainTime = 600;
            fox.RemoveUnhappyBuf();
            Tap("wait 17");
            Assert.NotNull(fox.currentAnimalQuest);
            Assert.Equal(AnimalEventMaker.AnimalEventState.quest, fox.GetComponent<AnimalEventMaker>().animalEventState);
            int exp = fox.data.animalExp;

            // The first click opens the quest. Later clicks play its interaction until the fox has
            // no current quest, with at most 200 clicks.
            Tap("AnimalQuestSlotUI.clickBtn.onClick.Invoke");
            Assert.Equal(QuestPhase.open, fox.currentAnimalQuest.questPhase);
            for (int i = 0; i < 200 && fox.currentAnimalQuest != null; i++)
                Tap("AnimalQuestSlotUI.clickBtn.onClick.Invoke");

            Assert.Equal(1, (int)fox.data.animalRecord.animalQuestSuccess);
            Assert.Equal(1, successes);
            // The experience rises by exactly the love-skill success amount that
            // GetEventSuccessExp gives.
            Assert.Equal(exp + fox.GetEventSuccessExp(SkillType.love, true), (int)fox.data.animalExp);
            Assert.Equal(AnimalEventMaker.AnimalEventState.none, fox.GetComponent<AnimalEventMaker>().animalEventState);
            Tap("wait 2");
            // After two seconds no quest slot UI is still active anywhere in the hierarchy.
            Assert.DoesNotContain(Host.Components.OfType<AnimalQuestSlotUI>(), slot => slot.gameObject.activeInHierarchy);
            Assert.Empty(Host.Errors);
        }
        finally
        {
            AnimalStat.animalQuestEventRatio = ratio;
            AnimalQuest.AnimalQeustSusscessEvent -= count;
        }
    }
}

/*
 * Sets up the weight and gag contests the way the selection screen would and loads the contest
 * scene. It then checks how the chosen animals and the rivals are ranked, and that the place is
 * saved back into the garden. The expected place is worked out from the scene's own scores and
 * compared with ContestManager and the badge. The second test plays the contest list, its locked
 * levels and the ticket an entry spends. Score chooses the compared value by contest type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The weight and gag contests: the plain scene ranks the chosen animals and the rivals, shows the
// place and records it back in the garden.
public class RankingContestTests
{
    [Theory]
    [InlineData(ContestType.weight, 2, 3.51f)]
    [InlineData(ContestType.gag, 1, 23.4f)]
    public void TheContestRanksTheChosenAnimalsAndTheRivalsAndRecordsThePlaceInTheGarden(ContestType type, int picked, float firstRivalScore)
    {
        RuleTests.StartNewGame();
        // Weight picks two animals, so a rabbit is spawned beside the fox. Gag uses the fox alone.
        if (picked == 2)
        {
            CageManager.instance.SpawnAnimalWithCageIndex(0, AnimalType.rabbit, AnimalInviteType.normal);
            Host.Run(1);
        }
        // The first `picked` normal animals are taken in the cages' order.
        List<AnimalSaveData> datas = CageManager.instance.GetAllCageNormalAnimalStats().Take(picked).Select(stat => stat.data).ToList();
        Assert.Equal(picked, datas.Count);
        // These fields are set before LoadContestScene, which builds the contest from them.
        ContestManager.instance.CurrentContest = type;
        ContestManager.instance.CurrentContestLevel = 0;
        ContestManager.instance.contestAnimalDatas = datas;
        ContestManager.instance.LoadContestScene();
        Host.Run(1);

        Assert.Equal(type + "Contest", SceneManager.GetActiveScene().name);
        AnimalStat[] contestants = Object.FindObjectsOfType<AnimalStat>();
        // The contest scene holds the picked animals plus two rivals.
        Assert.Equal(picked + 2, contestants.Length);
        // The first rival (level 5) has base + base × (0.03 + 0.032 + ... + 0.038), each level at its own rate.
        Assert.Equal(firstRivalScore, Score(type, contestants.Single(stat => !datas.Contains(stat.data) && stat.data.animalLevel == 5)), 3);
        float best = contestants.Where(stat => datas.Contains(stat.data)).Max(stat => Score(type, stat));
        // The place is one plus the number of rivals scoring strictly above the best chosen
        // animal, so ties go to the player. With a best of 3.0 and rivals at 3.51 and 2.0, the
        // place is 2.
        int place = 1 + contestants.Count(stat => !datas.Contains(stat.data) && Score(type, stat) > best);
        Assert.Equal(place, ContestManager.instance.CurrentContestResult);
        // The badge grade counts from zero, so first place is grade 0.
        Assert.Equal(place - 1, PictureUIController.instance.badgeUI.grade);
        Assert.True(PictureUIController.instance.PictureUI.activeSelf);

        // Move-next is tapped up to five times, one second apart, until the main scene is back.
        for (int i = 0; i < 5 && SceneManager.GetActiveScene().name != "main"; i++)
        {
            Assert.Null(Program.Execute("MoveNextUIController.moveNextBtn.onClick.Invoke"));
            Host.Run(1);
        }
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        // Results are indexed by contest type and contest level, here level 0.
        ContestResultData result = ContestManager.instance.contestResultDataArray[(int)type, 0];
        Assert.True(result.entered);
        Assert.Equal(place, (int)result.bestScore);
        // The garden's animals come back in the order of the save.
        foreach (AnimalStat animal in CageManager.instance.GetAllCageNormalAnimalStats().Take(picked))
        {
            ContestRecord record = animal.data.animalRecord.contestRecords.Single();
            Assert.Equal(type, record.contestType);
            Assert.Equal(place, record.record);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheContestListOpensUnlockedLevelsAndOneTicketLetsThePickedAnimalInOnce()
    {
        RuleTests.StartNewGame();
        ScheduleManager.instance.currentMonthIndex = 4;
        TutorialManager.instance.MenuOpenDataDictionary["contestSlot_gag"].isLocked = false;
        ProgressionTests.Tap("ExploreAndContestSelectUIController.Open", "wait 0.1", "ContestLevelSelectSlot#1.BtnClicked");
        // There is one level slot for each entry in contestLevelLock. Tapping slot 1 shows the
        // lock bubble.
        Assert.Equal(ContestManager.contestLevelLock.Length, Object.FindObjectsOfType<ContestLevelSelectSlot>().Length);
        Assert.True(LockConditionUIController.instance.lockUI.activeSelf);

        ProgressionTests.Tap("ContestLevelSelectSlot#0.BtnClicked", "SelectAnimalUIController.SelectAnimal 0", "wait 1");
        Assert.Equal("gagContest", SceneManager.GetActiveScene().name);
        ProgressionTests.Tap("MoveNextUIController.moveNextBtn.onClick.Invoke", "wait 1");
        Assert.Equal("main", SceneManager.GetActiveScene().name);

        // The second entry is refused with the ticket message and the scene stays main, so the
        // first entry spent the only ticket.
        ProgressionTests.Tap("ExploreAndContestSelectUIController.Open", "wait 0.1", "ContestLevelSelectSlot#0.BtnClicked", "SelectAnimalUIController.SelectAnimal 0", "wait 1");
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.Equal(TextHelper.GetText("NotEnough_contestTicket"), ProgressionTests.Message());
        Assert.Empty(Host.Errors);
    }

    static float Score(ContestType type, AnimalStat stat)
    {
        // A weight contest compares weight, and any other type compares gagScore.
        return type == ContestType.weight ? stat.data.weight : stat.data.gagScore;
    }
}

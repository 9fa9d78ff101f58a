/*
 * Starts the game from a new, empty data folder and follows the prologue. It touches through the
 * event dialog, then checks the first fox and the first main quest, and checks that a deleted save
 * file is written again.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class NewGameTests
{
    [Fact]
    public void WithNoSaveThePrologueBringsTheFirstFoxAndQuestOne()
    {
        string dataPath = RuleTests.NewDataFolder();
        SplashTests.StartWithDataFolder(dataPath);
        // Twenty seconds let the scene load and the prologue dialog begin.
        Host.Run(20);

        Assert.Equal(2, (int)ScheduleManager.instance.currentMonthIndex);
        Assert.Equal(SeasonType.spring, ScheduleManager.instance.GetCurrentSeason());
        Assert.True(EventDialogManager.instance.isPlaying);
        Assert.Equal(0, CageManager.instance.GetTotalAnimalNum());

        // Up to ten touches advance the dialog. A null result from Execute means each touch ran
        // with no error text.
        for (int i = 0; i < 10 && EventDialogManager.instance.isPlaying; i++)
            Assert.Null(Program.Execute("EventDialogManager.Touched"));

        AnimalStat fox = CageManager.instance.CageArray[0].GetNormalAnimalStats().Single();
        Assert.Equal(1, CageManager.instance.GetTotalAnimalNum());
        Assert.Equal(AnimalType.fox, fox.data.animalType);
        Assert.Equal(5, (int)fox.data.animalLevel);
        Assert.Equal(1, (int)fox.data.animalRecord.entered_month);
        Assert.Equal(MealCondition.hungry, fox.GetCurrentMealCondition());
        Assert.False(fox.IsPetEnable());
        Assert.Equal(MainQuestPhase.ready, MainQuestManager.Instance.questPhase);
        Assert.Equal(1, (int)MainQuestManager.Instance.currentQuestIndex);

        // Deleting the save and running five more seconds shows the running game writes save.gd
        // again by itself.
        File.Delete(Path.Combine(dataPath, "save.gd"));
        Host.Run(5);
        Assert.True(File.Exists(Path.Combine(dataPath, "save.gd")));
        Assert.Empty(Host.Errors);
    }
}

/*
 * Plays contests from the main scene, with helpers the invent contest test shares. EnterWithTheFox
 * sets the contest type, level 0 and the fox as the only entrant on ContestManager before loading
 * the scene, PlayToTheEnd taps until the scene changes, and AssertTheFoxsRecord checks the return
 * to main and the stored result.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The love contest played from the main scene with taps, back to the garden with its result.
public class LoveContestTests
{
    [Fact]
    public void TheFoxEntersTheLoveContestAndComesBackWithItsRecord()
    {
        EnterWithTheFox(ContestType.love);
        PlayToTheEnd();
        AssertTheFoxsRecord(ContestType.love);
    }

    // Taps to continue while the prompt shows, and the judge's item while the buttons are open.
    internal static void PlayToTheEnd()
    {
        // At most 2000 steps of 0.1 s host time, ending once the scene is no longer loveContest;
        // each step taps one thing or nothing.
        for (int i = 0; i < 2000 && SceneManager.GetActiveScene().name == "loveContest"; i++)
        {
            if (MoveNextUIController.instance.moveNextUI.activeSelf)
                Assert.Null(Program.Execute("MoveNextUIController.moveNextBtn.onClick.Invoke"));
            else if (LoveContestBtnUIController.instance.answerBtns[0].button.interactable)
                Assert.Null(Program.Execute("RhythmBtn#" + LoveContestManager.instance.currentAnswer + ".button.onClick.Invoke"));
            Host.Run(0.1f);
        }
    }

    internal static void EnterWithTheFox(ContestType type)
    {
        RuleTests.StartNewGame();
        AnimalSaveData fox = CageManager.instance.CageArray[0].GetNormalAnimalStats()[0].data;
        ContestManager.instance.CurrentContest = type;
        ContestManager.instance.CurrentContestLevel = 0;
        ContestManager.instance.contestAnimalDatas = new List<AnimalSaveData> { fox };
        ContestManager.instance.LoadContestScene();
        Host.Run(0.1f);
        // The scene name is the enum name plus Contest, for example love gives loveContest.
        Assert.Equal(type + "Contest", SceneManager.GetActiveScene().name);
    }

    internal static void AssertTheFoxsRecord(ContestType type)
    {
        Host.Run(1);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        // Entry is recorded at [type, level 0], and the fox's record for that type holds level 0
        // and the CurrentContestResult value.
        Assert.True(ContestManager.instance.contestResultDataArray[(int)type, 0].entered);
        ContestRecord record = CageManager.instance.CageArray[0].GetNormalAnimalStats()[0].data.animalRecord.contestRecords.Find(r => r.contestType == type);
        Assert.NotNull(record);
        Assert.Equal(0, record.contestLevel);
        Assert.Equal(ContestManager.instance.CurrentContestResult, record.record);
        Assert.Empty(Host.Errors);
    }
}

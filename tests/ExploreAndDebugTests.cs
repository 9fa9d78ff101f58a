/*
 * Drives explore, dance time and the debug panel through ProgressionTests.Tap, which takes several
 * commands in one call, wait steps among them. The explore test starts from a graduation month,
 * spawns one animal, and visits the forest twice, checking rewards only after the first visit. The
 * dance test follows the dance states and the beat and music timing, and the debug test spawns an
 * animal, restarts and changes scene through SROptions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static ProgressionTests;

// Explore, dance time and the debug panel, as a user taps them.
public class ExploreAndDebugTests
{
    [Fact]
    public void AGraduateOpensTheForestWhoseFirstVisitPaysAndALaterOneEndsWithoutErrors()
    {
        // Graduation, the reward box and spawnAnimal must leave exactly one normal animal, which
        // becomes the explorer.
        MonthsTests.StartInGraduationMonth(20);
        Tap("ScheduleUI.OnClick_Graduation", "RewardBoxRenderUIController.Close", "SROptions.spawnAnimal", "wait 1");
        AnimalStat explorer = CageManager.instance.CageArray[0].GetNormalAnimalStats().Single();
        ResourceManager.instance.addMoney(200);

        Tap("ExploreSelectUIController.OpenExploreField", "wait 0.1", "ExploreSlot#2.BtnClicked");
        // Explore slot 2 is locked, so its tap opens the lock popup instead of a visit.
        Assert.True(ExploreSelectUIController.instance.LockPopupUI.activeSelf);
        int tickets = TicketManager.instance.scheduleTicketData["explore"].currentRemainTicket;
        for (int visit = 0; visit < 2; visit++)
        {
            Tap("ExploreSelectUIController.OpenExploreField", "wait 0.1", "ExploreSlot#0.BtnClicked", "SelectAnimalUIController.SelectAnimal 0");
            // At most 30 rounds of a 2 s wait and a next tap, ending once the event is over, so a
            // stuck event fails the assertions instead of looping forever.
            for (int i = 0; i < 30 && ExplorePopupUIController.instance.isOngoingExploreEvent; i++)
                Tap("wait 2", "ExplorePopupUIController.MoveNextTouched");
            Tap("RewardBoxRenderUIController.Close");
            if (visit == 0)
            {
                Assert.True(AchievementManager.instance.ExploreProgress["Forest"]);
                Assert.True(explorer.data.animalExp >= 50);
                // 200 gold added, 100 paid to go, 100 earned on the first visit: 200 - 100 + 100 =
                // 200.
                Assert.Equal(200 - 100 + 100, ResourceManager.instance.gold);
                Assert.Equal(tickets - 1, (int)TicketManager.instance.scheduleTicketData["explore"].currentRemainTicket);
            }
        }

        Assert.False(ExplorePopupUIController.instance.isOngoingExploreEvent);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DanceTimeRunsWithTapsAndEnds()
    {
        RuleTests.StartNewGame();
        // A second start tap in the lead-in starts no second show.
        Tap("DanceTimeManager.SetMaxPoint", "DanceTimeManager.StartDanceTime", "wait 1", "DanceTimeManager.StartDanceTime", "wait 4.5");
        // 4.5 s after the second start tap the show is in danceTime with 30 fireflies.
        Assert.Equal(DanceTimeManager.danceState.danceTime, DanceTimeManager.instance.GetCurrentDanceState());
        Assert.Equal(30, Object.FindObjectsOfType<FireFlyController>().Length);
        Tap("DanceTimeManager.Touched", "DanceTimeManager.Touched");
        Assert.True(DanceTimeManager.instance.bonusPoint > 0);

        Tap("wait 20");
        Assert.Equal(DanceTimeManager.danceState.gatherPoint, DanceTimeManager.instance.GetCurrentDanceState());

        // A song started again keeps one beat clock; a stop in a track change's fade stays stopped.
        Tap("Bitbox.StartMusicAndBit Funk_It 4.08 1.02", "wait 1", "Bitbox.StartMusicAndBit Funk_It 4.08 1.02", "wait 1");
        // Had the second start opened a second clock the count would differ; play time after the
        // last 1 s wait must be about 1.
        Assert.InRange(DanceTimeManager.instance.GetComponent<Bitbox>().GetCurrentPlayTime(), 0.9f, 1.1f);
        Tap("Bitbox.EndMusicAndBit", "MusicBoxManager.PlayBGM", "SoundManager.StopMusic 0.5", "wait 2");
        // The stop during the track change must leave the music at volume 0.
        Assert.Equal(0f, SoundManager.instance.musicSource.volume);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheDebugPanelShowsTheAdminSpawnerRestartsAndOpensThePlatformScene()
    {
        RuleTests.StartNewGame();
        Assert.False(AdminCommand.instance.adminBtn.activeSelf);
        Tap("SROptions.OpenAdmin", "AdminCommand.OnClick_AdminBtn", "wait 0.1");
        Assert.True(AdminCommand.instance.adminBtn.activeSelf);
        UnityEngine.Object.FindObjectsOfType<AnimalThumnailforAdmin>().Single(slot => slot.animalName.text == "bear").button.onClick.Invoke();
        // The fox plus the spawned bear make 2 animals; after the confirmed restart there are 0.
        Assert.Equal(2, CageManager.instance.GetTotalAnimalNum());

        Tap("SROptions.OpenRestartPopup");
        // The restart popup must not show the error text.
        Assert.NotEqual("Error_restart", msgPopupUIController.instance.msgText.text);
        Tap("msgPopupUIController.OnClickYes", "wait 1");
        Assert.Equal(0, CageManager.instance.GetTotalAnimalNum());

        Tap("SROptions.OpenPlatformScene", "wait 0.1");
        Assert.Equal("platform", SceneManager.GetActiveScene().name);
        Assert.True(PlatformMenuUIController.instance.platformSubMenuUI.activeSelf);
    }
}

/*
 * Plays months, graduation, the graduation book, settings, language and the notice through the
 * command strings a user's taps produce, using Tap and Message from ProgressionTests. Each test
 * then checks the singletons behind the screens: ScheduleManager, CageManager, ResourceManager,
 * SoundManager, TextHelper and the UI controllers. The month tests begin from a finished tutorial
 * through StartInGraduationMonth, and the rest from a fresh game. Persistence is checked by
 * quitting and reloading with ProgressionTests.Restart, then reading the same singletons again.
 * "wait N" commands advance the host's clock so coroutines, popups and timers finish before the
 * asserts run.
 */
using System;
using System.IO;
using System.Linq;
using MiniExcelLibs;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static ProgressionTests;

// Months, graduation, the graduation book, settings, language and notices, as a user taps them.
public class MonthsTests
{
    // After the tutorial, in month index 4 (a graduation month), with the fox at the level given.
    internal static AnimalStat StartInGraduationMonth(int foxLevel)
    {
        // The garden must be running first, because the managers touched below are its singletons.
        GardenTests.StartGarden();
        TutorialManager.instance.finished_wholeTutorial = true;
        ScheduleManager.instance.Init_NormalSchedule();
        // Index 4 is the fifth month: the season sticker test expects the text "5" for it, and the
        // daily quest test treats it as a graduation month.
        ScheduleManager.instance.currentMonthIndex = 4;
        // Single throws unless the first cage holds exactly one normal animal, the fox left by the
        // starting garden.
        AnimalStat fox = CageManager.instance.CageArray[0].GetNormalAnimalStats().Single();
        // The level set here is the one graduation compares against level 20.
        fox.SetLevelAndStat(foxLevel);
        return fox;
    }

    [Fact]
    public void TheGraduationSlotGraduatesTheGrownFoxOnceAMonthIntoTheBook()
    {
        // Level 19 is one short of the graduation level, so the first graduation tap is refused
        // with the level message.
        AnimalStat fox = StartInGraduationMonth(19);
        Tap("ScheduleUI.Open");
        Assert.True(ScheduleUI.instance.graduationSlotGO.activeSelf);
        Tap("ScheduleUI.OnClick_Graduation");
        Assert.Equal("Animals graduate from level 20.", ProgressionTests.Message());

        fox.SetLevelAndStat(20);
        // The reward is read before graduating, because the fox leaves the cage once it graduates.
        int gems = fox.GetGraduationGemAmount();
        // Close dismisses the reward box, and the short wait lets it finish before the gem count
        // is read.
        Tap("ScheduleUI.OnClick_Graduation", "RewardBoxRenderUIController.Close", "wait 0.1");
        // The whole gem count must equal one graduation reward, so the garden holds no gems before
        // it.
        Assert.Equal(gems, (int)ResourceManager.instance.gem);
        Assert.Equal(0, CageManager.instance.GetTotalAnimalNum());
        // The month's flag is set by the one graduation, so a second graduation tap in the same
        // month is refused.
        Assert.True(ScheduleManager.instance.currentMonthGraduationFinished);
        Tap("ScheduleUI.Open", "ScheduleUI.OnClick_Graduation");
        Assert.Equal("This month's graduation is over.", ProgressionTests.Message());

        // The 0.1-second wait lets the book build its slots before FindObjectsOfType reads them.
        Tap("GraduationBookUIController.Open", "wait 0.1");
        Assert.Equal(fox.data.animalName, UnityEngine.Object.FindObjectsOfType<GraduationAnimalSlot>().Single().animalName.text);
        Assert.Equal("x 1", UnityEngine.Object.FindObjectsOfType<GraduationTrophyNameTag>().Single().num.text);
        // Host.Errors collects the errors logged while the game ran, so the test fails on any
        // error raised during these taps.
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AGraduateIsInvitedBackOnceWithTheDaysLetterAndLeavesItsRecordUnchanged()
    {
        // Level 20 graduates on the first tap, which leaves exactly one record in the graduation
        // data.
        StartInGraduationMonth(20);
        Tap("ScheduleUI.OnClick_Graduation", "RewardBoxRenderUIController.Close", "wait 0.1");
        AnimalSaveData record = GraduationDataManager.instance.GetAllGraduatedAnimalList().Single();
        // The invite time is copied before the visit, so the later assert can show the visit left
        // the record unchanged.
        float recordInviteTime = record.remainInviteTime;
        // The letter ticket is reset so that the first invite is not refused by a ticket already
        // used.
        TicketManager.instance.adsTicketData["LetterFromGraduate"].ResetTicket();

        // Slot #0 is the only graduate, and the 20-second wait lets it arrive in the first cage.
        Tap("GraduationBookUIController.Open", "wait 0.1", "GraduationAnimalSlot#0.OpenGraduationInfo", "GraduationBookUIController.OnClick_Invite", "wait 20");
        Assert.Equal(1, CageManager.instance.CageArray[0].GetInvitedAnimalNum());
        Tap("GraduationBookUIController.Open", "wait 0.1", "GraduationAnimalSlot#0.OpenGraduationInfo", "GraduationBookUIController.OnClick_Invite");
        Assert.Equal("That graduate is already visiting.", ProgressionTests.Message());

        // 650 seconds outlasts the visit, so the graduate has left when the count is read again.
        Tap("wait 650");
        Assert.Equal(0, CageManager.instance.CageArray[0].GetInvitedAnimalNum());
        Assert.Equal(recordInviteTime, record.remainInviteTime);
        // A third invite after the visit is still refused, because the first invite spent the
        // day's letter ticket.
        Tap("GraduationBookUIController.Open", "wait 0.1", "GraduationAnimalSlot#0.OpenGraduationInfo", "GraduationBookUIController.OnClick_Invite");
        Assert.Equal("Today's letter has been sent. Try again later.", ProgressionTests.Message());
    }

    [Fact]
    public void MonthsMoveThroughTheSeasonsIntoTheNextYear()
    {
        StartInGraduationMonth(5);
        int year = ScheduleManager.instance.currentYear;
        // Twelve steps from index 4 wrap into the next year and back to index 4, with 8 seconds
        // each for the month change to play out.
        for (int i = 0; i < 12; i++)
            Tap("ScheduleManager.MoveToNextMonth", "wait 8");

        Assert.Equal(year + 1, (int)ScheduleManager.instance.currentYear);
        Assert.Equal(4, (int)ScheduleManager.instance.currentMonthIndex);
        // The sticker shows the month index plus one, so index 4 reads "5".
        Assert.Equal("5", UnityEngine.Object.FindObjectsOfType<SeasonSticker>().Single().montText.text);
        // Program.Execute given a bare member name returns "name = value", so the whole string is
        // compared.
        Assert.Equal("BG_FX_Manager.currentSeasonFX = springFX", Program.Execute("BG_FX_Manager.currentSeasonFX"));
        Tap("ScheduleYearUIController.Open", "wait 0.1");
        MonthScheduleUI[] months = UnityEngine.Object.FindObjectsOfType<MonthScheduleUI>();
        // The slots are read by index as the month they show: the current month's mask is on and
        // the following month's is off.
        Assert.True(months[4].selectedMasks[0].activeSelf);
        Assert.False(months[5].selectedMasks[0].activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SoundAndMealOnPlayAndAlarmSettingsSurviveARestart()
    {
        RuleTests.StartNewGame();
        // Each click toggles one setting. Music, effects, the meal on play and the alarm start on
        // and end off, and battery save starts off and ends on.
        Tap("SettingMenuUIController.OnClick_BGM", "SettingMenuUIController.OnClick_FX", "SettingMenuUIController.OnClick_GiveMealOnPlay",
            "SettingMenuUIController.OnClick_Alam", "SettingMenuUIController.OnClick_BatterySave");
        // The music source is switched off at once, before any restart.
        Assert.False(SoundManager.instance.musicSource.enabled);

        // After the restart every flag below comes from the saved settings, not from the session
        // that set them.
        ProgressionTests.Restart();
        Assert.False(SoundManager.instance.bgmOn);
        Assert.False(SoundManager.instance.fxOn);
        Assert.False(SoundManager.instance.musicSource.enabled);
        Assert.False(SettingMenuUIController.instance.giveMealOnPlay);
        Assert.False(SettingMenuUIController.instance.alamOn);
        // The morning alarm was never tapped, so it keeps its default value.
        Assert.True(SettingMenuUIController.instance.alamOn_morning);
        Assert.True(SettingMenuUIController.instance.batterySaveOn);
        // A second BGM click turns the music back on, and the one-second wait lets the source
        // begin playing.
        Tap("SettingMenuUIController.OnClick_BGM", "wait 1");
        Assert.True(SoundManager.instance.musicSource.isPlaying);
    }

    [Fact]
    public void KoreanChosenInTheSettingsShowsTheSheetsKoreanTextAndStaysAfterARestart()
    {
        RuleTests.StartNewGame();
        try
        {
            // The workbook goes to the persistent data folder. Each of its four sheets holds one
            // row with a key and English and Korean columns.
            string workbook = Path.Combine(Application.persistentDataPath, "text.xlsx");
            MiniExcel.SaveAs(workbook, new Dictionary<string, object>
            {
                { "NPCName", new[] { new { key = "gardenKeeper", English = "Keeper", Korean = "정원지기" } } },
                { "RandomText", new[] { new { key = "loadingTips", English = "Tip", Korean = "팁" } } },
                { "SequencialText", new[] { new { key = "story", English = "Once", Korean = "옛날" } } },
                { "Text", new[] { new { key = "settings", English = "Settings", Korean = "설정" } } },
            });
            // Exactly one TextLocalizer is in the scene, the title showing the "settings" key, and
            // Single fails otherwise.
            TextLocalizer title = UnityEngine.Object.FindObjectsOfType<TextLocalizer>().Single();
            // The sheet is loaded before the language changes, so the Korean column is already
            // read when Korean is chosen.
            Tap("SettingMenuUIController.OnClick_LoadStringSheet " + workbook, "wait 0.1", "SettingMenuUIController.OnClick_Language Korean");
            Assert.Equal("설정", title.GetComponent<UnityEngine.UI.Text>().text);

            ProgressionTests.Restart();
            // The chosen language is read again after the restart, so the saved setting decides
            // it.
            Assert.Equal(SystemLanguage.Korean, TextHelper.currentLanguage);
            Tap("SettingMenuUIController.OnClick_Language English");
            Assert.Equal("Settings", UnityEngine.Object.FindObjectsOfType<TextLocalizer>().Single().GetComponent<UnityEngine.UI.Text>().text);
        }
        finally
        {
            // currentLanguage is static and outlives the test, so it is reset even when an assert
            // fails, to keep later tests in English.
            TextHelper.currentLanguage = SystemLanguage.English;
        }
    }

    [Fact]
    public void TheNoticeOpensAtStartAndNoMoreTodayHoldsUntilSixInTheMorning()
    {
        RuleTests.StartNewGame();
        // A fresh game opens the notice by itself.
        Assert.True(NoticeUIController.instance.noticeUI.activeSelf);
        Tap("NoticeUIController.CloseNoMoreToday");

        ProgressionTests.Restart();
        Assert.False(NoticeUIController.instance.noticeUI.activeSelf);
        // The alarm time is set one second in the past, so the "no more today" hold counts as
        // over. The 3.5-second wait lets the time checker act before Open is tapped.
        TimeChecker.instance.alamTime = DateTime.Now.AddSeconds(-1);
        Tap("wait 3.5", "NoticeUIController.Open");
        Assert.True(NoticeUIController.instance.noticeUI.activeSelf);
    }
}

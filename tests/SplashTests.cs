/*
 * Drives the splash screen against a fresh data folder: each start resets the shared host, points
 * the game at the folder through an environment variable and starts it, then runs the host before
 * the splash widgets and the active scene are checked.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SplashTests
{
    internal static Splash StartWithDataFolder(string dataPath)
    {
        Host.Reset();
        // The variable is process-wide and the host is static, which is why the assembly turns off
        // parallel tests.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Program.Start();
        return Host.Components.OfType<Splash>().Single();
    }

    [Fact]
    public void SplashSignsInShowsATipAndLoadsMain()
    {
        Splash splash = StartWithDataFolder(RuleTests.NewDataFolder());
        // The tips are read before running so that the shown tip can be checked against this list.
        var tips = GameDataManager.Instance.gameData.RandomTextList.Where(t => t.key == "loadingTips").Select(t => t.GetString()).ToList();
        string failed = TextHelper.GetText("platform_splash_google_login_fail");
        Host.Run(5);

        Assert.Contains(splash.loadingTip.text, tips);
        Assert.Equal(failed, splash.loginStateText.text);
        Assert.Equal("100%", splash.loadingPercentText.text);
        Assert.Equal(1f, splash.loadingBarImage.fillAmount);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AfterAFailedSignInTheNextStartSkipsIt()
    {
        string dataPath = RuleTests.NewDataFolder();
        StartWithDataFolder(dataPath);
        Host.Run(5);
        Host.Quit();

        // Reusing the first folder lets this start see the earlier failed sign-in.
        Splash splash = StartWithDataFolder(dataPath);
        string skipped = TextHelper.GetText("platform_splash_google_login_skip");
        Host.Run(5);

        Assert.Equal(skipped, splash.loginStateText.text);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
    }
}

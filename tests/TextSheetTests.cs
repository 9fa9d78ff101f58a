/*
 * Runs the game to the main scene, then writes a workbook into its data folder with MiniExcel and
 * loads it through the settings menu command; with a Text sheet the Text and RandomText tables
 * both change, and without one the menu reports an error and the old values stay.
 */
using System.Collections.Generic;
using System.IO;
using MiniExcelLibs;
using UnityEngine;
using Xunit;

public class TextSheetTests
{
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheSettingsMenuReloadsTheTextSheetsFromAWorkbook(bool withTextSheet)
    {
        string dataPath = RuleTests.NewDataFolder();
        SplashTests.StartWithDataFolder(dataPath);
        Host.Run(5);
        // Kept so the failing case can show that a rejected workbook leaves the Text table as it
        // was.
        string oldText = TextHelper.GetText("platform_splash_google_login_fail");

        // Each sheet is an array of anonymous rows whose property names, key and English, become
        // its columns.
        var sheets = new Dictionary<string, object>
        {
            { "NPCName", new[] { new { key = "gardenKeeper", English = "Keeper" } } },
            { "RandomText", new[] { new { key = "loadingTips", English = "A new tip" } } },
            { "SequencialText", new[] { new { key = "story", English = "Once" } } },
        };
        if (withTextSheet)
            sheets.Add("Text", new[] { new { key = "platform_splash_google_login_fail", English = "Sheet text" } });
        string workbook = Path.Combine(dataPath, "text.xlsx");
        MiniExcel.SaveAs(workbook, sheets);

        Assert.Null(Program.Execute("SettingMenuUIController.OnClick_LoadStringSheet " + workbook));
        Host.Run(0.1f);

        string message = SettingMenuUIController.instance.stringSheetMessageText.text;
        if (withTextSheet)
        {
            Assert.Equal("StringSheet Parse Finished", message);
            Assert.Equal("Sheet text", TextHelper.GetText("platform_splash_google_login_fail"));
            // The new RandomText sheet has a single row, so the random pick can only return that
            // tip.
            Assert.Equal("A new tip", TextHelper.GetRandomText("loadingTips"));
        }
        else
        {
            // A workbook without the text sheet replaces none of the tables.
            Assert.StartsWith("Error:", message);
            Assert.Equal(oldText, TextHelper.GetText("platform_splash_google_login_fail"));
            // The workbook still holds a RandomText sheet, so this shows that the sheet was not
            // applied.
            Assert.NotEqual("A new tip", TextHelper.GetRandomText("loadingTips"));
        }
    }
}

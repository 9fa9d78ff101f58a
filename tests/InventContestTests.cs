using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The invent contest played from the main scene by tapping the bees away, its place on the result
// photo, back to the garden with its result.
public class InventContestTests
{
    [Fact]
    public void TheFoxTapsTheBeesAwayAndComesBackWithItsInventRecord()
    {
        LoveContestTests.EnterWithTheFox(ContestType.invent);

        // Taps every bee; the contestants' bodies are live ClickTransfers too.
        for (int i = 0; i < 1000 && !MoveNextUIController.instance.moveNextUI.activeSelf; i++)
        {
            List<Component> taps = Host.Components.Where(c => c is ClickTransfer && c.gameObject.activeInHierarchy).ToList();
            for (int n = 0; n < taps.Count; n++)
                if (taps[n].GetComponentInParent<BeeController>() != null)
                    Assert.Null(Program.Execute("ClickTransfer#" + n + ".OnMouseDown"));
            Host.Run(0.1f);
        }
        // The place shows on the result photo until "tap to continue".
        Assert.True(PictureUIController.instance.PictureUI.activeSelf);
        Assert.Equal(ContestManager.instance.CurrentContestResult - 1, PictureUIController.instance.badgeUI.grade);
        Assert.Equal("inventContest", SceneManager.GetActiveScene().name);
        Assert.Null(Program.Execute("MoveNextUIController.moveNextBtn.onClick.Invoke"));
        LoveContestTests.AssertTheFoxsRecord(ContestType.invent);
    }
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The invent contest played from the main scene by tapping the bees away, back to the garden
// with its result.
public class InventContestTests
{
    [Fact]
    public void TheFoxTapsTheBeesAwayAndComesBackWithItsInventRecord()
    {
        LoveContestTests.EnterWithTheFox(ContestType.invent);

        // Taps every bee; the contestants' bodies are live ClickTransfers too.
        for (int i = 0; i < 1000 && SceneManager.GetActiveScene().name == "inventContest"; i++)
        {
            List<Component> taps = Host.Components.Where(c => c is ClickTransfer && c.gameObject.activeInHierarchy).ToList();
            for (int n = 0; n < taps.Count; n++)
                if (taps[n].GetComponentInParent<BeeController>() != null)
                    Assert.Null(Program.Execute("ClickTransfer#" + n + ".OnMouseDown"));
            Host.Run(0.1f);
        }
        LoveContestTests.AssertTheFoxsRecord(ContestType.invent);
    }
}

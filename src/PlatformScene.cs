using UnityEngine;

/// <summary>
/// Builds the "platform" scene that the debug panel opens (SROptions.OpenPlatformScene): the
/// platform menu for the sign-in service's achievements and leaderboards, open from the start, with
/// the message windows its sign-in uses.
/// </summary>
public class PlatformScene
{
    public static void Build()
    {
        GameObject root = new GameObject("Platform");
        root.SetActive(false);
        root.AddComponent<GameDataManager>();
        MainScene.Add<PlatformMenuUIController>(root.transform, "PlatformMenu");
        MainScene.Add<CentralSystemMessageUIcontroller>(root.transform, "CentralSystemMessage");
        MainScene.Add<msgPopupUIController>(root.transform, "MsgPopup");
        MainScene.Lists(root);
        SceneFill.Fill(root);
        root.SetActive(true);
        PlatformMenuUIController.instance.Open();
    }
}

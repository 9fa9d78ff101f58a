using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the "weightContest" scene, the plainest one: RankingContestManager, which ranks the
/// chosen animals and the level's rivals by weight, with the camera and the UI it shows the result
/// in (the result photo and the "tap to continue" prompt). The gag contest's scene is the same.
/// </summary>
public class WeightContestScene
{
    public static void Build()
    {
        BuildRankingContest("WeightContest", ContestType.weight);
    }

    internal static void BuildRankingContest(string name, ContestType type)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        root.AddComponent<GameDataManager>();
        MainScene.Sounds(root.transform);
        MainScene.Add<RankingContestManager>(root.transform, "RankingContestManager").contestType = type;

        GameObject camera = MainScene.Child(root.transform, "Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10f);

        GameObject ui = ResultUI(root, camera);

        MainScene.Lists(root);
        SceneFill.Fill(root);
        MainScene.CloseWindows(ui);
        root.SetActive(true);
    }

    /// <summary>
    /// The UI a contest's result shows in: the result photo and the "tap to continue" prompt.
    /// </summary>
    internal static GameObject ResultUI(GameObject root, GameObject camera)
    {
        GameObject ui = MainScene.Child(root.transform, "UI");
        ui.AddComponent<Canvas>();
        MainScene.Add<MoveNextUIController>(ui.transform, "MoveNextUI");
        PictureUIController picture = MainScene.Add<PictureUIController>(ui.transform, "PictureUI");
        picture.mainCamera = camera.AddComponent<Camera>();
        picture.badgeUI = MainScene.Add<BadgeUI>(picture.transform, "Badge");
        return ui;
    }
}

using UnityEngine;

/// <summary>
/// Builds the "inventContest" scene: InventContestManager with the contestants' places,
/// BeeManager with the bees' paths (one from each side) and the bee prefab, the sound manager, the
/// camera and the UI the result shows in (the result photo and the "tap to continue" prompt).
/// </summary>
public class InventContestScene
{
    public static void Build()
    {
        GameObject root = new GameObject("InventContest");
        root.SetActive(false);
        root.AddComponent<GameDataManager>();

        MainScene.Sounds(root.transform);

        // The player's animal stands in the middle, the rivals on either side.
        InventContestManager manager = MainScene.Add<InventContestManager>(root.transform, "InventContestManager");
        for (int i = 0; i < manager.animalPositions.Length; i++)
        {
            manager.animalPositions[i] = MainScene.Child(manager.transform, "AnimalPosition" + i).transform;
            manager.animalPositions[i].localPosition = new Vector3(i == 0 ? 0 : 6f * i - 9f, 0, 0);
        }

        // A path's first child is the spawn point; the one on the right (x > 0) heads left.
        BeeManager beeManager = MainScene.Add<BeeManager>(root.transform, "BeeManager");
        beeManager.target = manager.animalPositions[0];
        beeManager.beePathParents = MainScene.Child(beeManager.transform, "BeePaths").transform;
        foreach (float side in new float[] { 1f, -1f })
        {
            Transform path = MainScene.Child(beeManager.beePathParents, "BeePath").transform;
            for (int i = 0; i < 3; i++)
                MainScene.Child(path, "Point" + i).transform.localPosition = new Vector3(side * (8f - 3f * i), 4f - i % 2, 0);
        }
        GameObject bee = MainScene.NewPrefab("Bee");
        BeeController beeController = bee.AddComponent<BeeController>();
        beeController.boxClickTransfer = MainScene.Add<ClickTransfer>(bee.transform, "Box");
        beeController.boxClickTransfer.gameObject.AddComponent<BoxCollider>();
        beeController.beeFxs = new AudioClip[] { new AudioClip { name = "fx_bee" } };
        MainScene.Lists(bee);
        SceneFill.Fill(bee);
        beeManager.beePrefab = bee;

        GameObject camera = MainScene.Child(root.transform, "Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10f);

        GameObject ui = WeightContestScene.ResultUI(root, camera);

        MainScene.Lists(root);
        SceneFill.Fill(root);
        MainScene.CloseWindows(ui);
        root.SetActive(true);
    }
}

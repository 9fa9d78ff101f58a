/*
 * Assembles the love contest scene from code under one root that stays inactive until the end. It
 * sets up the sounds and a badge prefab, then the manager object with a Bitbox and its lane, judge
 * and goal transforms. It then adds a camera and a canvas whose controllers get their child
 * objects wired here. MainScene.Lists and SceneFill.Fill run on the finished tree, CloseWindows
 * runs on the UI, and only then is the root switched on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the "loveContest" scene in code, as its scene file would hold it: the game data, the
/// sounds, the contest manager with its beat box, the three lanes, the judge's seat and the goal,
/// the camera, and the contest UI (answer buttons, point gauge, tap to continue, dialog, tutorial
/// text, countdown and the result picture). The contestants come from ContestManager.
/// </summary>
public class LoveContestScene
{
    public static void Build()
    {
        GameObject root = new GameObject("LoveContest");
        // Kept inactive so the Awake methods of components added below run only at
        // SetActive(true), after their fields are assigned; LoveContestBtnUIController's Awake,
        // for one, reads answerBtns.
        root.SetActive(false);
        root.AddComponent<GameDataManager>();

        MainScene.Sounds(root.transform);

        // The rank badge over each contestant.
        BadgeUI badge = MainScene.Prefab<BadgeUI>("Badge");
        MainScene.Lists(badge.gameObject);
        SceneFill.Fill(badge.gameObject);

        GameObject contest = MainScene.Child(root.transform, "LoveContestManager");
        contest.AddComponent<Bitbox>();
        LoveContestManager manager = contest.AddComponent<LoveContestManager>();
        for (int i = 0; i < manager.loveMoverTransform.Length; i++)
        {
            manager.loveMoverTransform[i] = MainScene.Child(contest.transform, "Lane" + i).transform;
            // Lanes step down 1.5 units from x -6: lane 0 at y 1.5, lane 1 at 0, lane 2 at -1.5.
            manager.loveMoverTransform[i].position = new Vector3(-6f, 1.5f - 1.5f * i, 0);
        }
        manager.loveTargetTransform = MainScene.Child(contest.transform, "Judge").transform;
        manager.loveTargetTransform.position = new Vector3(7f, 0, 0);
        manager.goalPosition = MainScene.Child(contest.transform, "Goal").transform;
        // The goal at x 5 lies between the lane starts at -6 and the judge at 7.
        manager.goalPosition.position = new Vector3(5f, 0, 0);
        manager.badgePrefab = badge.gameObject;

        GameObject camera = MainScene.Child(root.transform, "Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10f);

        GameObject ui = MainScene.Child(root.transform, "UI");
        ui.AddComponent<Canvas>();
        ui.AddComponent<CanvasScaler>();
        LoveContestBtnUIController buttons = MainScene.Add<LoveContestBtnUIController>(ui.transform, "AnswerButtons");
        buttons.answerBtnUI = MainScene.Child(buttons.transform, "AnswerBtnUI");
        // One button per possible answer, sized from LoveContestManager.static_answerNumMax, with
        // answerIcons[i] kept as the icon of answerBtns[i].
        buttons.answerBtns = new RhythmBtn[LoveContestManager.static_answerNumMax];
        buttons.answerIcons = new Image[buttons.answerBtns.Length];
        for (int i = 0; i < buttons.answerBtns.Length; i++)
        {
            buttons.answerBtns[i] = MainScene.Add<RhythmBtn>(buttons.answerBtnUI.transform, "AnswerBtn" + i);
            buttons.answerBtns[i].button = buttons.answerBtns[i].gameObject.AddComponent<Button>();
            buttons.answerIcons[i] = MainScene.Add<Image>(buttons.answerBtns[i].transform, "Icon");
            // GrayImageUI on the icon lets it be drawn grey through setGray and restored through
            // setNormal.
            buttons.answerIcons[i].gameObject.AddComponent<GrayImageUI>();
        }
        MainScene.Add<LoveContesPointGuageUIController>(ui.transform, "PointGuage");
        MoveNextUIController moveNext = MainScene.Add<MoveNextUIController>(ui.transform, "MoveNext");
        moveNext.moveNextUI = MainScene.Child(moveNext.transform, "MoveNextUI");
        moveNext.moveNextBtn = moveNext.moveNextUI.AddComponent<Button>();
        MainScene.Add<DialogUIcontroller>(ui.transform, "Dialog");
        MainScene.Add<TutorialTextUIcontroller>(ui.transform, "TutorialText");
        MainScene.Add<ContestUIController>(ui.transform, "ContestUI");
        PictureUIController picture = MainScene.Add<PictureUIController>(ui.transform, "PictureUI");
        picture.badgeUI = MainScene.Add<BadgeUI>(picture.transform, "Badge");
        // The result picture gets the scene camera itself, added here on the Main Camera object.
        picture.mainCamera = camera.AddComponent<Camera>();

        MainScene.Lists(root);
        SceneFill.Fill(root);
        MainScene.CloseWindows(ui);
        root.SetActive(true);
    }
}

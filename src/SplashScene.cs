using UnityEngine;

/// <summary>
/// Builds the splash scene in code, as its scene file would hold it: the game data and the splash
/// screen with a logo title per language.
/// </summary>
public class SplashScene
{
    public static void Build()
    {
        GameObject root = new GameObject("Splash");
        root.SetActive(false);
        root.AddComponent<GameDataManager>();
        Splash splash = root.AddComponent<Splash>();
        splash.logoTitleParent = MainScene.Child(root.transform, "LogoTitles").transform;
        MainScene.Child(splash.logoTitleParent, SystemLanguage.English.ToString());
        MainScene.Child(splash.logoTitleParent, SystemLanguage.Korean.ToString());
        SceneFill.Fill(root);
        root.SetActive(true);
    }
}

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
        splash.logoTitleParent = new GameObject("LogoTitles").transform;
        splash.logoTitleParent.SetParent(root.transform);
        new GameObject(SystemLanguage.English.ToString()).transform.SetParent(splash.logoTitleParent);
        new GameObject(SystemLanguage.Korean.ToString()).transform.SetParent(splash.logoTitleParent);
        SceneFill.Fill(root);
        root.SetActive(true);
    }
}

using UnityEngine;

/// <summary>
/// Builds the main scene in code, as its scene file would hold it.
/// </summary>
public class MainScene
{
    public static void Build()
    {
    }
}

using UnityEngine;

/// <summary>
/// State of the skill events (gag, invent, love) an animal takes part in. The success ratios are
/// the chances of those events; AnimalStat divides event experience by them, so none may be 0.
/// </summary>
public class AnimalEventMaker : MonoBehaviour
{
    public enum AnimalEventState
    {
        none,
    }

    public static float gagSucessRatio = 0.3f;
    public static float inventSucessRatio = 0.3f;
    public static float loveSucessRatio = 0.3f;

    [HideInInspector]
    public AnimalEventState animalEventState = AnimalEventState.none;
}

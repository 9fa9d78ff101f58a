using System;

/// <summary>
/// An animal's own timed quest (AnimalStat.currentAnimalQuest). remainTime is the seconds left
/// while the quest is ready or open.
/// </summary>
public class AnimalQuest
{
    public QuestPhase questPhase = QuestPhase.ready;
    public float remainTime;

    public static event Action<AnimalStat> AnimalQeustSusscessEvent;

    public static void RaiseSuccess(AnimalStat animalStat)
    {
        if (AnimalQeustSusscessEvent != null)
            AnimalQeustSusscessEvent(animalStat);
    }
}

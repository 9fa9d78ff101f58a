/// <summary>
/// Quest phases; ready comes first, so it is the enum's default value 0.
/// </summary>
public enum QuestPhase
{
    ready,
    open
}

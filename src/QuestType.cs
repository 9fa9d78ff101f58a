/// <summary>
/// tutorial is the kind of the ordinary tutorial rows, which follow nextId while the tutorial
/// runs.
/// </summary>
public enum QuestType
{
    tutorial,
    tutorialAfter,
    tutorialEnd,
    dailyQuest01,
    dailyQuest02
}

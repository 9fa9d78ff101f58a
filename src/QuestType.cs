/// <summary>
/// Quest kinds; tutorialAfter comes first, so it is the default value 0.
/// </summary>
public enum QuestType
{
    tutorialAfter,
    tutorialEnd,
    dailyQuest01,
    dailyQuest02
}

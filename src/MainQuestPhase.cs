/// <summary>
/// Main-quest stages; claiming the reward at achievedGoal moves the quest on to wait or close.
/// </summary>
public enum MainQuestPhase
{
    ready,
    open,
    achievedGoal,
    wait,
    close
}

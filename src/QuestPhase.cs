public enum QuestPhase
{
    ready,
    open,
    achievedGoal,
    close
}

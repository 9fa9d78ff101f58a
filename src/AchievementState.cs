/// <summary>
/// An achievement's progress, from incomplete to reward ready to reward claimed.
/// </summary>
public enum AchievementState
{
    incomplete,
    complete_readyReward,
    complete_gotReward
}

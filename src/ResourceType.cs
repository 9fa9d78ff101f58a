/// <summary>
/// Resource kinds; the reward window uses the gem, gold and userExp names as text keys.
/// </summary>
public enum ResourceType
{
    gold,
    gem,
    activitiesCandy,
    userExp,
    animalExp
}

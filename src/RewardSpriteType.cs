/// <summary>
/// Reward sprite kinds; animalExp is the only member.
/// </summary>
public enum RewardSpriteType
{
    animalExp
}

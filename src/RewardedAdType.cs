/// <summary>
/// Rewarded-ad kinds, numbered from 0 (weight) to 7 (freeCostume).
/// </summary>
public enum RewardedAdType
{
    weight,
    gag,
    love,
    invent,
    add_exploreTicket,
    food,
    freeCard,
    freeCostume
}

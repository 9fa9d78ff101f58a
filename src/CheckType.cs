/// <summary>
/// Condition kinds passed to CheckCondition; slot locks use accountLevel.
/// </summary>
public enum CheckType
{
    None,
    accountLevel,
    win_contest,
    gotEnvObject,
    got_animal,
    graduate01Tier,
    graduate02Tier,
    kitchenLevel,
    musicBoxLevel,
    CageSlotNum
}

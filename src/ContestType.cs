/// <summary>
/// The four contests come first, from 0, as the first index of contestResultDataArray. The
/// zero value (weight) fills the schedule's default contest slots.
/// </summary>
public enum ContestType
{
    weight,
    love,
    gag,
    invent,
    graduation
}

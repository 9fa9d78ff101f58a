/// <summary>
/// The four stats, each drawn as one slot in the info panel.
/// </summary>
public enum AnimalStatType
{
    weight,
    love,
    gag,
    invent
}

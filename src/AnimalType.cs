/// <summary>
/// Values run from 0 without gaps: the card inventories are built by casting every index
/// below the name count.
/// </summary>
public enum AnimalType
{
    fox,
    rabbit,
    bear,
    owl,
    armadillo
}

/// <summary>
/// Three slot kinds, valued 0 through 2 in declared order.
/// </summary>
public enum SlotType
{
    AnimalSlot,
    HarvestSlot,
    LandScapeSlot
}

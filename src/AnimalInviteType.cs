/// <summary>
/// inGarden is the garden role that every spawner passes as normal, so both names hold one
/// value.
/// </summary>
public enum AnimalInviteType
{
    normal,
    inGarden = normal,
    graduatedAnimalInvite,
    teacher,
    UI
}

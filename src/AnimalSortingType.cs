/// <summary>
/// Ways to order animals, numbered from zero in the order listed.
/// </summary>
public enum AnimalSortingType
{
    level,
    weight,
    dateScore,
    gagSkill,
    inventSkill
}

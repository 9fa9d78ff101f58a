/// <summary>
/// Bonus targets: animal experience, weight, or all; values 0 to 2.
/// </summary>
public enum AnimalStatBonusType
{
    animalExp,
    weight,
    all
}

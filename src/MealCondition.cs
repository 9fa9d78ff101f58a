/// <summary>
/// Three meal states; the zero value, and so the default, is hungry.
/// </summary>
public enum MealCondition
{
    hungry,
    ate,
    wait
}

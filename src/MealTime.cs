/// <summary>
/// Seven meal-time slots of a day in order; the zero value is before_breakfast.
/// </summary>
public enum MealTime
{
    before_breakfast,
    breakfast,
    after_breakfast,
    lunch,
    after_lunch,
    dinner,
    after_dinner
}

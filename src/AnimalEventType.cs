/// <summary>
/// Declares no named values, so its default is the unnamed zero.
/// </summary>
public enum AnimalEventType
{
}

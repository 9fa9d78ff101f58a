/// <summary>
/// Contest progress flag, with none as the default zero value.
/// </summary>
public enum ContestState
{
    none,
    finished
}

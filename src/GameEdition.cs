/// <summary>
/// Lists the two editions the game can run as: normal and StartEdition.
/// </summary>
public enum GameEdition
{
    normal,
    StartEdition
}

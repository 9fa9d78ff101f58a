/// <summary>
/// Four seasons in order spring to winter, valued 0 through 3.
/// </summary>
public enum SeasonType
{
    spring,
    summer,
    autumn,
    winter
}

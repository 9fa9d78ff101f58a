/// <summary>
/// Names the two image texts a caller can pick: start and finish.
/// </summary>
public enum ImageTextType
{
    start,
    finish
}

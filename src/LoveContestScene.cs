/// <summary>
/// Placeholder: the builder is being written.
/// </summary>
public class LoveContestScene
{
    public static void Build()
    {
    }
}

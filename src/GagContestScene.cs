/// <summary>
/// Placeholder: the builder is being written.
/// </summary>
public class GagContestScene
{
    public static void Build()
    {
    }
}

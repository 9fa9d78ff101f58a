/// <summary>
/// Placeholder: the builder is being written.
/// </summary>
public class WeightContestScene
{
    public static void Build()
    {
    }
}

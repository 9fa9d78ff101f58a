/// <summary>
/// Placeholder: the builder is being written.
/// </summary>
public class InventContestScene
{
    public static void Build()
    {
    }
}

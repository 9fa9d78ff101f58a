/// <summary>
/// Expressions FaceRenderer plays as Animator states named after each member.
/// </summary>
public enum FaceType
{
    laugh,
    love,
    sulk,
    sad,
    proud,
    shy,
    frown
}

/// <summary>
/// A choice among three touch modes, numbered from zero in their declared order.
/// </summary>
public enum TouchMode
{
    normal,
    pet,
    edit
}

/// <summary>
/// One of two screenshot UI tab types, numbered from zero in declared order.
/// </summary>
public enum screenshotUITabType
{
    frame,
    deco
}

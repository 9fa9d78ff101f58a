/// <summary>
/// Three skill kinds, valued 0 through 2 in declared order.
/// </summary>
public enum SkillType
{
    gag,
    invent,
    love
}

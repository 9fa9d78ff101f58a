/// <summary>
/// Holds one month's schedule: graduation flag, activities flag, contest list.
/// </summary>
public class ScheduleData
{
    public bool graduation = false;
    public bool activities = true;
    public ContestType[] contestArray = new ContestType[2];
}

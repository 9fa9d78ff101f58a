/// <summary>
/// One contest result of an animal, kept in AnimalRecord.contestRecords. record is the place,
/// 1-based (1 = first).
/// </summary>
[System.Serializable]
public class ContestRecord
{
    public ContestType contestType;
    public int contestLevel;
    public int record;
}

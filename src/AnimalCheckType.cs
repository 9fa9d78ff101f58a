/// <summary>
/// Values run from 0 without gaps: GraduationAnimalSlot casts every index below the
/// name count. The names also build the AnimalAchievement_ text keys.
/// </summary>
public enum AnimalCheckType
{
    animalQuestSuccessNum,
    snackSetEatNum,
    gotEnvObject,
    inGardenDuration,
    AnimalCheckType_level,
    petNum,
    win_contest_gag,
    win_contest_invent,
    win_contest_love,
    win_contest_weight,
    letterNum
}

using System;
using System.Collections.Generic;

/// <summary>
/// An animal's history, saved inside AnimalSaveData. The collections start empty (two favourite
/// env-object flags) because records are created with new.
/// </summary>
[Serializable]
public class AnimalRecord
{
	public ScInt entered_year;
	public ScInt entered_month;
	/// <summary>
	/// Months in the garden, counting the entry month; cached by AnimalStat.GetInGardenDuation.
	/// </summary>
	public ScInt inGardenDuarion;
	public ScInt animalQuestSuccess;
	public ScInt snackSetEatNum;
	public ScInt petCount;
	public bool[] gotfavorateEnvObject = new bool[2];
	public List<ContestRecord> contestRecords = new List<ContestRecord>();
	public List<string> letters = new List<string>();
	public string gradurationMent = string.Empty;
	public FaceType graduationPictureFace = FaceType.laugh;
}

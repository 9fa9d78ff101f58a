/*
 * Serializable per-animal save record: type, name, level and experience, scores, snack and timer
 * state, meal and letter flags, and the worn costume set with its parts. Most numbers use the
 * ScInt, ScFloat and ScString wrappers, which are assigned from plain literals here and so take
 * implicit conversions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AnimalSaveData
{
	public AnimalType animalType;
	public string animalName = string.Empty;
	public ScInt animalLevel = 1;
	public ScInt animalExp = 0;
	public ScInt totalSmilePoint;
	public ScFloat weight;
	public ScFloat gagScore;
	public ScFloat loveScore;
	public ScFloat inventScore;
	public AnimalRecord animalRecord = new AnimalRecord();

	public ScFloat petRemainTime = 10.0f;
	public ScFloat remainSnackTime = 0.0f;
	public bool[] bSnackEat = new bool[2];
	public ScInt currentSnackSetIndex = 0;
	public ScFloat petGuageAmount = 0.0f;
	public ScInt remainExpTime = 0;
	public ScInt envMin;
	public ScInt envMax;
	public ScFloat remainHappyTime = -1.0f;
	public ScFloat remainUnHappyTime = -1.0f;
	public DateTime lastMealTime;
	public float remainInviteTime = -1.0f;
	public bool getLetterToday;

	public ScString costumeSetName = "none";
	public List<CostumePartSaveData> costumeParts = new List<CostumePartSaveData>();
}

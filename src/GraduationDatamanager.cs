/*
 * Keeps the record of graduated animals as a list of graduation events, each with a year, a month
 * and the animals' save data. Other code adds events, queries them and reloads them from a local
 * save file. A per-type count dictionary is rebuilt on demand from that list. The list is the
 * source of truth: Reset and LoadFromLocal replace its contents, and the counts change only when
 * UpdateGraduatedAnimalDic runs.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// One graduation event: a date, given as year and month, and the animals that graduated then.
/// </summary>
[System.Serializable]
public class GraduationData
{

	public int graduationYear;
	public int graduationMonth;
	public List<AnimalSaveData> graduationAnimalDataList = new List<AnimalSaveData>();
}

public class GraduationDataManager : MonoBehaviour
{

	public static GraduationDataManager instance;
	public List<GraduationData> graduationDataList = new List<GraduationData> ();
	/// <summary>
	/// Derived from graduationDataList; it is stale until UpdateGraduatedAnimalDic runs again.
	/// </summary>
	public Dictionary<AnimalType, int> graduatedAnimalDic = new Dictionary<AnimalType, int>();

	static public int GRADUATION_LEVEL = 20;

	void Awake ()
	{
		if(instance == null)
			instance = this;
		else if(instance != this){
			Destroy(gameObject);
			return;
		}
	}

	/// <summary>
	/// Seeds a zero for every type in the base stat table, then counts across all events; one event
	/// with two foxes and another with one fox gives fox = 3.
	/// </summary>
	public void UpdateGraduatedAnimalDic()
	{
		this.graduatedAnimalDic.Clear();

        foreach (var baseStatKV in GameDataManager.Instance.gameData.animalBaseStatTable)
            this.graduatedAnimalDic.Add(baseStatKV.Key, 0);

		foreach(GraduationData graduationData in this.graduationDataList)
		{
			foreach(AnimalSaveData animalData in graduationData.graduationAnimalDataList)
			{
				this.graduatedAnimalDic[animalData.animalType]++;
			}
		}
	}
	// Use this for initialization
	public void Start ()
	{
		
	}

	/// <summary>
	/// Copies the array's elements into a new record, so later changes to the array itself do not
	/// affect the stored list.
	/// </summary>
	public void AddGraduationData (int year, int month, AnimalSaveData[] graduationAnimalDataList)
	{
		GraduationData graduationData = new GraduationData ();
		graduationData.graduationYear = year;
		graduationData.graduationMonth = month;

		for (int i = 0; i < graduationAnimalDataList.Length; i++) {
			graduationData.graduationAnimalDataList.Add (graduationAnimalDataList [i]);
		}

		this.graduationDataList.Add (graduationData);
	}

	/// <summary>
	/// Only the event list is replaced; graduatedAnimalDic keeps its old counts until it is
	/// rebuilt.
	/// </summary>
	public void Reset ()
	{
		this.graduationDataList = new List<GraduationData> ();
	}

	/// <summary>
	/// Flattens every event's animals in stored order, reading through the static instance rather
	/// than this.
	/// </summary>
	public List<AnimalSaveData> GetAllGraduatedAnimalList ()
	{
		List<AnimalSaveData> animalSaveDatas = new List<AnimalSaveData> ();
		foreach (GraduationData graduationData in GraduationDataManager.instance.graduationDataList) {
			foreach (AnimalSaveData animalSaveData in graduationData.graduationAnimalDataList) {
				animalSaveDatas.Add (animalSaveData);
			}
		}


		return animalSaveDatas;
	}

	public void LoadFromLocal ()
	{
		// Cleared first so a load replaces the list instead of adding to it.
		this.graduationDataList.Clear ();
		ES2Reader reader = ES2Reader.Create ("gradutionAnimalData.gd");
		int graduationDataCount = reader.Read<int> ("graduationDataList.Count");

		for (int i = 0; i < graduationDataCount; i++) {
			GraduationData graduationData = new GraduationData ();
			graduationData.graduationYear = reader.Read<int> ("graduationDataList." + i + ".graduationYear");
			graduationData.graduationMonth = reader.Read<int> ("graduationDataList." + i + ".graduationMonth");

			int graduationAnimalCount = reader.Read<int> ("graduationDataList." + i + ".graduationAnimalDataList.Count");

			for (int j = 0; j < graduationAnimalCount; j++) {
				AnimalSaveData animalSaveData = new AnimalSaveData ();
				// Animal keys are prefixed by event index and then animal index: event 1, animal 0
				// reads "1AnimalSaveData.0.animalType". Fields not read here keep AnimalSaveData's
				// defaults.
				animalSaveData.animalType = reader.Read<AnimalType> (i + "AnimalSaveData." + j + ".animalType");
				animalSaveData.totalSmilePoint = reader.Read<int> (i + "AnimalSaveData." + j + ".totalSmilePoint");
				animalSaveData.animalName = reader.Read<string> (i + "AnimalSaveData." + j + ".animalName");
				animalSaveData.animalLevel = reader.Read<int> (i + "AnimalSaveData." + j + ".animalLevel");
				animalSaveData.animalExp = reader.Read<int> (i + "AnimalSaveData." + j + ".animalExp");
				animalSaveData.weight = reader.Read<float> (i + "AnimalSaveData." + j + ".weight");
				animalSaveData.gagScore = reader.Read<float> (i + "AnimalSaveData." + j + ".gagScore");
				animalSaveData.loveScore = reader.Read<float> (i + "AnimalSaveData." + j + ".loveScore");
				animalSaveData.inventScore = reader.Read<float> (i + "AnimalSaveData." + j + ".inventScore");
                animalSaveData.animalRecord = reader.Read<AnimalRecord>(i + "AnimalSaveData." + j + ".animalRecord");
				animalSaveData.petRemainTime = reader.Read<float> (i + "AnimalSaveData." + j + ".petRemainTime");
				animalSaveData.remainSnackTime = reader.Read<float> (i + "AnimalSaveData." + j + ".remainSnackTime");
				animalSaveData.lastMealTime = reader.Read<System.DateTime> (i + "AnimalSaveData." + j + ".lastMealTime");
				animalSaveData.bSnackEat = reader.ReadArray<bool> (i + "AnimalSaveData." + j + ".bSnackEat");
				animalSaveData.currentSnackSetIndex = reader.Read<int> (i + "AnimalSaveData." + j + ".currentSnackSetIndex");
				animalSaveData.petGuageAmount = reader.Read<float> (i + "AnimalSaveData." + j + ".petGuageAmount");
				animalSaveData.remainExpTime = reader.Read<int> (i + "AnimalSaveData." + j + ".remainExpTime");
				animalSaveData.remainHappyTime = reader.Read<float> (i + "AnimalSaveData." + j + ".remainHappyTime");
				animalSaveData.remainUnHappyTime = reader.Read<float> (i + "AnimalSaveData." + j + ".remainUnHappyTime");

				// This tag is optional: if the file does not contain it, getLetterToday keeps its
				// default value.
				if (ES2.Exists ("gradutionAnimalData.gd?tag=" + i + "AnimalSaveData." + j + ".getLetterToday")) {
					animalSaveData.getLetterToday = reader.Read<bool> (i + "AnimalSaveData." + j + ".getLetterToday");
				}



				graduationData.graduationAnimalDataList.Add (animalSaveData);
			}

			this.graduationDataList.Add (graduationData);
		}

	}

	/// <summary>
	/// Returns the first animal, in list order, whose type's tier equals tier and whose level is at
	/// least level. For example, tier 2 and level 10 match a tier-2 animal at level 12. It returns
	/// null if nothing matches.
	/// </summary>
	public AnimalSaveData GetGraduatedAnimal (int tier, int level)
	{

		foreach (GraduationData graduationData in GraduationDataManager.instance.graduationDataList) {
			foreach (AnimalSaveData animalSaveData in graduationData.graduationAnimalDataList) {
				if (GameDataManager.Instance.gameData.animalBaseStatTable [animalSaveData.animalType].tier == tier && animalSaveData.animalLevel >= level)
					return animalSaveData;
			}
		}

		return null;
	}
}

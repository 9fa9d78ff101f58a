/*
 * Keeps one scene-wide instance that hands out random animal names from the loaded game data, and
 * writes or reads its own state to the local "animalName.gd" file through the ES2 writer and
 * reader. Awake keeps the first instance and removes only this component from any later one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimalName : MonoBehaviour {
	public static AnimalName Instance = null;		
	
	private void Awake() {
	#region singleton
		if(Instance == null) {		
			Instance = this;			
		}
		else if(Instance != this) {	
			Destroy(this);		
		}
	#endregion
	}
	public void Start () {
		
	}
	
	public void UpdateData () {
		foreach(KeyStringPair pair in GameDataManager.Instance.gameData.animalNameList) {
			// Appends to the list without clearing it, so each further call adds every name again.
			unUsedAnimalNameList.Add(pair.GetString());
		}
	}

	public string GetAndRemoveAnimalName() {
		// Random.Range with ints excludes the upper bound, so indices run 0 to Count-1; an empty
		// list gives index 0 and the lookup throws.
		int rand = UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.animalNameList.Count);
		string name = GameDataManager.Instance.gameData.animalNameList[rand].GetString();
		return name;
	}

	public string GetAnimalName() {
		int rand = UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.animalNameList.Count);
		string name = GameDataManager.Instance.gameData.animalNameList[rand].GetString();
		return name;
	}

	public void SaveToLocal() {
		ES2Writer writer = ES2Writer.Create("animalName.gd");
		writer.Write<AnimalName>(Instance);		
	 	writer.Save(false);	
		Debug.Log("AnimalName Saved");	
	}

	public void LoadFromLocal() {		
		ES2Reader reader = ES2Reader.Create("animalName.gd");										
		reader.Read<AnimalName>(Instance);				
	}
	public List<string> unUsedAnimalNameList;
}

/*
 * Shows or hides a character's costume parts, which are child objects matched by GameObject name,
 * and colors them using the game data tables. Awake hides every part first, so a part shows only
 * after SetCostumePart activates it. The set-level methods (saved lists, random NPC outfits, whole
 * sets, recoloring) all end in SetCostumePart. Each of them looks parts up in costumePartTable or
 * costumeSetTable by name or key, so those names must match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/******************************************/
//복장 파츠를 구성하는 Class
/******************************************/
public class CostumeSet : MonoBehaviour {

	public GameObject[] costumeParts;			//타입상 어쩔 수 없이 퍼블릭으로 둠. 데이터는 costumeParts로 받음.
	
	private void Awake()
	{
		DisableAllParts();
	
	}
	
	private void DisableAllParts(){
		foreach(GameObject gObj in costumeParts){
			gObj.SetActive(false);
		}
	}

	// Use this for initialization
	public void Start () {
	}
	
	public void SetCostumePartsByCostumePartSaveData(List<CostumePartSaveData> costumePartSaveDataList){
		foreach(CostumePartSaveData costumePartSaveData in costumePartSaveDataList){
			SetCostumePart(costumePartSaveData.partName, costumePartSaveData.colorCode);
		}
	}

	//파츠를 만듬. 키, 컬러코드를 넘김.
	public void SetCostumePart(string name, string colorCode){
		// Every object whose name equals the key is activated and tinted, so duplicate names are
		// all set; an unknown name changes nothing.
		foreach (GameObject costumeGObj in costumeParts){
			if(costumeGObj.name == name){
				costumeGObj.SetActive(true);
				costumeGObj.GetComponent<CostumePart>().SetColor(colorCode);
			}
		}
	}


	//NPC용 랜덤 코스튬 제작(설정).
	public void SetRandomNPCCostume(AnimalType animalType, float equipRatio)
	{
		// Ratios at or below 0.05 leave the NPC with whatever parts are already active, and no set
		// is chosen.
		if(equipRatio > 0.05f)
		{
			var costumeSetWithCharacter = from costumeSet in GameDataManager.Instance.gameData.costumeSetTable
										  where costumeSet.Value.animalType == animalType
										  select costumeSet;

			var costumeSetWithCharacterArray = costumeSetWithCharacter.ToArray();

			if(costumeSetWithCharacterArray.Length == 0)
			{
				return;		//아무 코스튬도 없음. 이상한 상황임.
			}

			//코스튬 결정
			string costumeSetKey = costumeSetWithCharacterArray[Random.Range(0, costumeSetWithCharacterArray.Length)].Key;
			//해당 코스튬에 들어있는 파츠 결정 및 처리
			foreach (var includedPart in GameDataManager.Instance.gameData.costumeSetTable[costumeSetKey].includedParts)
			{
				// Each included part is rolled on its own: with equipRatio 0.5 and four parts,
				// about two parts are equipped on average. Parts already showing are not hidden
				// first.
				float getEquipRatio = Random.Range(0f, 1f);
				if(getEquipRatio < equipRatio)
				{
					string colorCode = GameDataManager.Instance.gameData.costumePartTable[includedPart].colorCode[Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[includedPart].colorCode.Length)];
					SetCostumePart(includedPart, colorCode);
				}
			}
		}
	}

	//@MAKE_CALL(s:"옷장 연출자 전체사용)
	//전체 파츠 중 색이 컬러인덱스와 일치하는 파츠들을 가지고 온다. 세트 외의 요소들도 포함될 수 있음.
	public void SetAllCostumePart(string SetName, int colorIndex)
	{
		// Hiding everything first leaves only this set's parts visible afterwards.
		this.DisableAllParts();
		foreach (string costumePartName in GameDataManager.Instance.gameData.costumeSetTable[SetName].includedParts)
		{	
			// Clamping lets one index serve parts with different palette sizes: index 5 on a part
			// with 3 color codes gives 2, and a negative index gives 0.
			int resultColorIndex = Mathf.Clamp(colorIndex,0,GameDataManager.Instance.gameData.costumePartTable[costumePartName].colorCode.Length - 1);
			this.SetCostumePart(costumePartName,GameDataManager.Instance.gameData.costumePartTable[costumePartName].colorCode[resultColorIndex]);
		}
	}

	public void SetAllCostumeColor(int colorIndex)
	{
		foreach (GameObject costumePart in costumeParts)
		{
			// Only visible parts are recolored; hidden parts stay hidden and keep their old tint.
			if(costumePart.activeSelf == false)
			{
				continue;
			}
		
			int resultColorIndex = Mathf.Clamp(colorIndex,0,GameDataManager.Instance.gameData.costumePartTable[costumePart.name].colorCode.Length - 1);
			this.SetCostumePart(costumePart.name,GameDataManager.Instance.gameData.costumePartTable[costumePart.name].colorCode[resultColorIndex]);
		}
	}


	public static IEnumerable<KeyValuePair<string, CostumeSetData>> GetAllCostume(AnimalType animalType)
	{
		var costumeSetWithCharacter = from costumeSet in GameDataManager.Instance.gameData.costumeSetTable
										where costumeSet.Value.animalType == animalType
									  	select costumeSet;

		// The query is lazy, so the table is filtered each time the result is enumerated, not at
		// this call.
		return costumeSetWithCharacter;
	}

}

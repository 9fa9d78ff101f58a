/*
 * Plain holder for the game's lookup tables and lists, reached as
 * GameDataManager.Instance.gameData; AnimalName reads animalNameList from it. Each field starts
 * null, since nothing in this class creates them. Most tables are keyed by string, others by
 * AnimalType, ScInt, ScString or int.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameData {

	public Dictionary<string, KeyStringPair> NPCNameDictionary;

	public List<KeyStringPair> RandomTextList;
	public List<KeyStringPair> SequancialTextList;
	public Dictionary<string, KeyStringPair> TextDictionary;
	
	public List<KeyStringPair> animalNameList;

	public Dictionary<string, RandomRewardData> randomRewardBoxTable;

	public Dictionary<string, ShopItemData> specialOfferItemData;
	public Dictionary<string, ShopItemData> cardCollectionData;
	public Dictionary<string, ShopItemData> teacherCardCollectionData;
	
	public Dictionary<string, ShopItemData> resourceItemData;

	public Dictionary<string, ShopItemData> costumeShopItemData;

	public Dictionary<string, RewardBox> rewardBoxTable;
	
	public Dictionary<string, FieldData> fieldDataTable;

	public Dictionary<AnimalType, AnimalBaseStat> animalBaseStatTable;
	/// <summary>
	/// Opponent lists, one per contest kind: weight, love, gag and invent.
	/// </summary>
	public List<NPCAnimalData> weightContestAnimalList;
    public List<NPCAnimalData> loveContestAnimalList;
    public List<NPCAnimalData> gagContestAnimalList;
    public List<NPCAnimalData> inventContestAnimalList;


	public Dictionary<string, EnvObjData> envObjectTable;
	
	public Dictionary<string, FoodData> foodTable;

	public Dictionary<string, MealData> mealTable;
	
	public Dictionary<string, SnackData> snackTable;
	public Dictionary<string, SnackSetData> snackSetTable;
	
	public Dictionary<string, CandyData> candyTable;

	public Dictionary<string, CostumeSetData> costumeSetTable;
	public Dictionary<string, CostumePartData> costumePartTable;


	/// <summary>
	/// Keyed by the ScInt and ScString wrappers, so lookups depend on those types' own equality and
	/// hash codes.
	/// </summary>
	public Dictionary<ScInt, QuestData> questDictionary;
	public List<EventDialogData> EventDialogList;
	public Dictionary<ScString, AchievementData> AchievementTable;

	public Dictionary<string, ScreenShotItemData> ScreenShotItemTable;
	public Dictionary<int, PlatformLocalNotificationData> PlatformLocalNotificationTable;

}

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Achievement records: a progress count per goal type and a state per achievement. Feeding,
/// petting and finished snack sets are counted as the animals raise them. A record that reaches
/// an achievement's goalCount makes it ready to reward; the player then claims it in the
/// achievement list.
/// </summary>
public class AchievementManager : MonoBehaviour
{
    public static AchievementManager instance;

    /// <summary>
    /// Field keys already explored. Every field key is present, so it is read without ContainsKey.
    /// </summary>
    public Dictionary<string, bool> ExploreProgress;
    public Dictionary<QuestGoalType, ScInt> achievementRecord;
    public Dictionary<ScString, AchievementState> achievementResultDictionary;
    public Dictionary<ScString, ScInt> giftedCostumesetDic;

    /// <summary>
    /// Debug switch: clicking an incomplete slot completes it.
    /// </summary>
    public bool checkMode = false;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
            return;
        }
        Reset();
    }

    void OnEnable()
    {
        AnimalStat.AnimalEatAdd += Check_eatAnimal;
        AnimalStat.AnimalPetAdd += Check_petAnimal;
        AnimalStat.AnimalEatSnackSet += Check_eatSnackSet;
    }

    void OnDisable()
    {
        AnimalStat.AnimalEatAdd -= Check_eatAnimal;
        AnimalStat.AnimalPetAdd -= Check_petAnimal;
        AnimalStat.AnimalEatSnackSet -= Check_eatSnackSet;
    }

    void Check_eatAnimal(AnimalStat stat, string mealKey)
    {
        UpdateRecord(QuestGoalType.eat_animal, 1);
    }

    void Check_petAnimal(AnimalStat stat)
    {
        UpdateRecord(QuestGoalType.pet_animal, 1);
    }

    void Check_eatSnackSet(AnimalStat stat, string snackSet)
    {
        UpdateRecord(QuestGoalType.eat_snackset, 1);
    }

    /// <summary>
    /// New game: every goal type at 0, every achievement incomplete, no field explored and no
    /// costume set gifted.
    /// </summary>
    public void Reset()
    {
        achievementRecord = new Dictionary<QuestGoalType, ScInt>();
        achievementResultDictionary = new Dictionary<ScString, AchievementState>();
        ExploreProgress = new Dictionary<string, bool>();
        giftedCostumesetDic = new Dictionary<ScString, ScInt>();
        AddMissingKeys();
    }

    /// <summary>
    /// Adds, at their new-game value, the keys a loaded save lacks: goal types, achievements,
    /// fields and costume sets added since it was written.
    /// </summary>
    public void AddMissingKeys()
    {
        foreach (QuestGoalType type in Enum.GetValues(typeof(QuestGoalType)))
        {
            if (!achievementRecord.ContainsKey(type))
                achievementRecord.Add(type, 0);
        }
        foreach (KeyValuePair<ScString, AchievementData> achievement in GameDataManager.Instance.gameData.AchievementTable)
        {
            if (!achievementResultDictionary.ContainsKey(achievement.Value.id))
                achievementResultDictionary.Add(achievement.Value.id, AchievementState.incomplete);
        }
        foreach (KeyValuePair<string, FieldData> field in GameDataManager.Instance.gameData.fieldDataTable)
        {
            if (!ExploreProgress.ContainsKey(field.Key))
                ExploreProgress.Add(field.Key, false);
        }
        foreach (string costumeSetName in GameDataManager.Instance.gameData.costumeSetTable.Keys)
        {
            if (!giftedCostumesetDic.ContainsKey(costumeSetName))
                giftedCostumesetDic.Add(costumeSetName, 0);
        }
    }

    public void Check_finishTutorial()
    {
        Check_Absolute(QuestGoalType.finishTutorial, 1);
    }

    public void Check_accountLevel_Absolute(ScInt level)
    {
        Check_Absolute(QuestGoalType.accountLevel, level);
    }

    /// <summary>
    /// For records that hold a reached value rather than a count: only a higher value is kept.
    /// </summary>
    void Check_Absolute(QuestGoalType type, int value)
    {
        if (achievementRecord[type] < value)
        {
            achievementRecord[type] = value;
            UpdateAchievementState();
        }
    }

    public void UpdateRecord(QuestGoalType type, int add)
    {
        achievementRecord[type] = achievementRecord[type] + add;
        UpdateAchievementState();
    }

    public void UpdateAchievementRecordToGotReward(AchievementData data)
    {
        achievementResultDictionary[data.id] = AchievementState.complete_gotReward;
        UpdateAchievementState();
    }

    /// <summary>
    /// Every incomplete achievement whose record has reached its goal becomes ready to reward.
    /// </summary>
    void UpdateAchievementState()
    {
        foreach (KeyValuePair<ScString, AchievementData> achievement in GameDataManager.Instance.gameData.AchievementTable)
        {
            AchievementData data = achievement.Value;
            if (achievementResultDictionary[data.id] == AchievementState.incomplete && achievementRecord[data.goalType] >= data.goalCount)
            {
                achievementResultDictionary[data.id] = AchievementState.complete_readyReward;
            }
        }

        if (AchievementUIController.instance != null)
        {
            AchievementUIController.instance.UpdateAlam();
        }
    }

    public bool IsRewardReady()
    {
        foreach (AchievementState state in achievementResultDictionary.Values)
        {
            if (state == AchievementState.complete_readyReward)
                return true;
        }
        return false;
    }
}

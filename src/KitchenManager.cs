using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Kitchen level. Meals and snacks of a higher kitchenLevel stay locked in the kitchen. The next
/// level opens once the account level reaches USERLEVEL_PER_KITCHENLEVEL times it.
/// </summary>
public class KitchenManager : MonoBehaviour
{
    public static KitchenManager instance;

    static int USERLEVEL_PER_KITCHENLEVEL = 5;

    public ScInt kitchenLevel = 0;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }
    }

    public void Reset()
    {
        kitchenLevel = 0;
    }

    /// <summary>
    /// The highest kitchenLevel of any meal or snack.
    /// </summary>
    public int GetMaxKitchenLevel()
    {
        int maxLevel = 0;
        foreach (KeyValuePair<string, MealData> meal in GameDataManager.Instance.gameData.mealTable)
        {
            maxLevel = Mathf.Max(maxLevel, meal.Value.kitchenLevel);
        }
        foreach (KeyValuePair<string, SnackData> snack in GameDataManager.Instance.gameData.snackTable)
        {
            maxLevel = Mathf.Max(maxLevel, snack.Value.kitchenLevel);
        }
        return maxLevel;
    }

    public int GetNeedUserLevel()
    {
        return (kitchenLevel + 1) * USERLEVEL_PER_KITCHENLEVEL;
    }

    /// <summary>
    /// True when the account level already allows the next kitchen level.
    /// </summary>
    public bool IsLevelUpEnable_userLevel()
    {
        return kitchenLevel < GetMaxKitchenLevel() && ResourceManager.instance.accountLevel >= GetNeedUserLevel();
    }

    public bool LevelUp()
    {
        if (!IsLevelUpEnable_userLevel())
            return false;

        kitchenLevel++;
        return true;
    }
}

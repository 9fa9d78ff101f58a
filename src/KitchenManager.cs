using UnityEngine;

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
    /// True when the account level already allows the next kitchen level.
    /// </summary>
    public bool IsLevelUpEnable_userLevel()
    {
        return ResourceManager.instance.accountLevel >= (kitchenLevel + 1) * USERLEVEL_PER_KITCHENLEVEL;
    }

    public void LevelUp()
    {
        if (IsLevelUpEnable_userLevel())
            kitchenLevel++;
    }
}

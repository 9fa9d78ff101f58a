using System;
using UnityEngine;

/// <summary>
/// A placed garden object. A harvest object grows one food every data.harvestTime seconds of real
/// time until it holds GetMaxHarvestNum(level); harvesting gives the food and gold for each.
/// </summary>
public class EnvObject : MonoBehaviour
{
    static int BASE_MAX_HARVEST_NUM = 2;
    static float HARVEST_GOLD_PER_LEVEL = 0.2f;

    public EnvObjData data;
    public ScInt level = 1;
    public ScInt currentHarvestNum = 0;
    public DateTime lastHarvestTime;

    public static event Action<string> HarvestFoodEvent;

    void Update()
    {
        if (data.objType != EnvObjType.harvest || data.harvestTime <= 0)
        {
            return;
        }

        // Catches up on time passed while the game was closed, one food per harvestTime.
        while (currentHarvestNum < GetMaxHarvestNum(level) && (DateTime.Now - lastHarvestTime).TotalSeconds >= data.harvestTime)
        {
            currentHarvestNum++;
            lastHarvestTime = lastHarvestTime.AddSeconds(data.harvestTime);
        }
        // A full object does not bank time toward the next food.
        if (currentHarvestNum >= GetMaxHarvestNum(level))
        {
            lastHarvestTime = DateTime.Now;
        }
    }

    /// <summary>
    /// A tap harvests; in edit mode it opens the object's info.
    /// </summary>
    void OnMouseDown()
    {
        if (InputManager.touchMode == TouchMode.normal)
        {
            Harvest();
        }
        else if (InputManager.touchMode == TouchMode.edit)
        {
            CageInfoPopupUIController.instance.OpenEnvObjectInfo(this);
        }
    }

    /// <summary>
    /// Takes every grown food: each adds the food to the inventory, pays the harvest gold and
    /// raises HarvestFoodEvent.
    /// </summary>
    public void Harvest()
    {
        int num = currentHarvestNum;
        if (num <= 0)
        {
            return;
        }
        currentHarvestNum = 0;
        lastHarvestTime = DateTime.Now;

        string foodKey = data.foodkey;
        ResourceManager.instance.addMoney(GetHarvestGoldAmount(level) * num);
        if (!string.IsNullOrEmpty(foodKey))
        {
            ResourceManager.instance.AddFood(foodKey, num);
        }
        for (int i = 0; i < num; i++)
        {
            if (HarvestFoodEvent != null)
            {
                HarvestFoodEvent(foodKey);
            }
        }
    }

    /// <summary>
    /// Grows one food at once, up to the maximum.
    /// </summary>
    public void AddFood()
    {
        if (currentHarvestNum < GetMaxHarvestNum(level))
        {
            currentHarvestNum++;
        }
    }

    /// <summary>
    /// Takes the object out of its garden at once; the GameObject goes at the end of the frame.
    /// </summary>
    public void Despawn()
    {
        Cage cage = GetComponentInParent<Cage>();
        if (cage != null)
        {
            cage.RemoveEnvObject(this);
        }
        Destroy(gameObject);
    }

    public int GetMaxHarvestNum(int level)
    {
        return BASE_MAX_HARVEST_NUM + level;
    }

    public int GetHarvestGoldAmount(int level)
    {
        return GetHarvestGoldAmount((int)data.harvestValue, level);
    }

    /// <summary>
    /// Each level above 1 adds 20% of the base value, e.g. 100 at level 3 gives 140.
    /// </summary>
    public static int GetHarvestGoldAmount(int baseValue, int level)
    {
        return Mathf.RoundToInt(baseValue * (1 + HARVEST_GOLD_PER_LEVEL * (level - 1)));
    }

    /// <summary>
    /// Seconds to grow a full load from empty at that level.
    /// </summary>
    public float GetTotalHavestRemainTime(int level)
    {
        return data.harvestTime * GetMaxHarvestNum(level);
    }
}

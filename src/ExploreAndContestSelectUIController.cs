using UnityEngine;

/// <summary>
/// The outer window holding the explore field list and the contest level list: a
/// ContestLevelSelectSlot per level of each contest the month holds and the tutorial has opened.
/// It is closed before the animal picker opens, and closing it twice does no harm.
/// </summary>
public class ExploreAndContestSelectUIController : MonoBehaviour
{
    public static ExploreAndContestSelectUIController instance;

    public GameObject selectWindowUI;
    public GameObject contestLevelSlotPrefab;
    public Transform contestLevelSlotParent;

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

    public void Open()
    {
        selectWindowUI.SetActive(true);
        TransformHelper.RemoveAllChild(contestLevelSlotParent);
        foreach (ContestType contestType in ScheduleManager.instance.monthlyScheduleData[ScheduleManager.instance.currentMonthIndex].contestArray)
        {
            if (TutorialManager.instance.MenuOpenDataDictionary["contestSlot_" + contestType].isLocked)
                continue;
            for (int level = 0; level < ContestManager.contestLevelLock.Length; level++)
            {
                GameObject slot = (GameObject)Instantiate(contestLevelSlotPrefab);
                slot.transform.SetParent(contestLevelSlotParent);
                slot.transform.localScale = Vector3.one;
                slot.GetComponent<ContestLevelSelectSlot>().Set(contestType, level);
            }
        }
    }

    public void close()
    {
        selectWindowUI.SetActive(false);
    }
}

/*
 * Shows the achievement window and the menu badge. Open fills the window with one slot per
 * achievement-table row, each given its row and its state from AchievementManager.
 * AchievementManager calls UpdateAlam whenever it rechecks states, and Start calls it once so the
 * badge matches the loaded records.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The achievement window: one achievementSlotUI per row of the achievement table, and the
/// "reward ready" badge on the menu button.
/// </summary>
public class AchievementUIController : MonoBehaviour
{
    public static AchievementUIController instance;

    public GameObject achievementWindow;
    public GameObject achievementSlotPrefab;
    public Transform slotParent;
    public GameObject alamGO;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // Only the duplicate component is destroyed; its game object stays.
            Destroy(this);
        }
    }

    void Start()
    {
        UpdateAlam();
    }

    public void Open()
    {
        // While the tutorial locks achievements, nothing opens.
        if (TutorialManager.instance.IsLocked("achievement"))
            return;
        achievementWindow.SetActive(true);
        RenderAchievementUI();
    }

    /// <summary>
    /// Rebuilds the list in table order.
    /// </summary>
    public void RenderAchievementUI()
    {
        // The old slots are cleared first, so reopening the window does not stack a second set.
        TransformHelper.RemoveAllChild(slotParent);

        foreach (KeyValuePair<ScString, AchievementData> achievement in GameDataManager.Instance.gameData.AchievementTable)
        {
            GameObject slot = (GameObject)Instantiate(achievementSlotPrefab);
            slot.transform.SetParent(slotParent);
            slot.transform.localScale = Vector3.one;
            slot.transform.localPosition = Vector3.zero;
            // The lookup relies on AchievementManager having a state for every table id, which
            // AddMissingKeys adds.
            slot.GetComponent<achievementSlotUI>().Set(achievement.Value, AchievementManager.instance.achievementResultDictionary[achievement.Value.id]);
        }
    }

    public void UpdateAlam()
    {
        // The badge shows while any achievement has a reward ready to claim.
        alamGO.SetActive(AchievementManager.instance.IsRewardReady());
    }
}

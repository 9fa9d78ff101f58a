/*
 * Shows the current month number and its season sticker. While enabled, it refreshes whenever
 * ScheduleManager raises monthChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeasonSticker : MonoBehaviour {
    public Image seasonSticker;
    public Text montText;

    public ScriptableObjectSpriteList seasonSpriteList;

    void Start() {
        UpdateUI(ScheduleManager.instance.currentMonthIndex);
    }

    public void UpdateUI(int monthIndex) {
        // monthIndex is zero-based, so index 0 is shown as month 1, and the season is looked up
        // for month 1.
        SeasonType seasonType = ScheduleManager.GetSeasonType(monthIndex + 1);
        seasonSticker.sprite = seasonSpriteList.get("seasonSticker_" + seasonType.ToString());

        montText.text = (monthIndex + 1).ToString();
    }

    /// <summary>
    /// Subscribed only while enabled, so enabling again shows a month that changed meanwhile.
    /// </summary>
    void OnEnable() {
        ScheduleManager.monthChanged += UpdateUI;
        if (ScheduleManager.instance != null)
            UpdateUI(ScheduleManager.instance.currentMonthIndex);
    }

    void OnDisable() {
        ScheduleManager.monthChanged -= UpdateUI;
    }
}

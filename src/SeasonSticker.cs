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
        // monthIndex is zero-based: 0 is displayed as "1" and looked up as month 1.
        SeasonType seasonType = ScheduleManager.GetSeasonType(monthIndex + 1);
        seasonSticker.sprite = seasonSpriteList.get("seasonSticker_" + seasonType.ToString());

        montText.text = (monthIndex + 1).ToString();
    }

    /// <summary>
    /// Subscribed only while enabled. A month change during that time is not shown until the next
    /// event or Start.
    /// </summary>
    void OnEnable() {
        ScheduleManager.monthChanged += UpdateUI;
    }

    void OnDisable() {
        ScheduleManager.monthChanged -= UpdateUI;
    }
}

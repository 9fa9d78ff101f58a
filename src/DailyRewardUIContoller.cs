using UnityEngine;

/// <summary>
/// The daily reward window: this week's seven days in DailyRewardSlot tiles, and the badge that
/// tells a reward is waiting.
/// </summary>
public class DailyRewardUIContoller : MonoBehaviour
{
    public static DailyRewardUIContoller instance;

    public GameObject dailyRewardUI;
    public DailyRewardSlot[] daySlots;
    public GameObject alamGO;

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

    void Start()
    {
        SetAlam(!DailyRewardManager.instance.recievedDailyReward);
    }

    public void SetAlam(bool on)
    {
        alamGO.SetActive(on);
    }

    public void Open()
    {
        if (TutorialManager.instance.IsLocked("dailyRewardMenu"))
            return;
        dailyRewardUI.SetActive(true);
        Render();
    }

    public void Close()
    {
        dailyRewardUI.SetActive(false);
    }

    /// <summary>
    /// Days before today count as received; later days are disabled. Today is outlined and
    /// highlighted until its reward is taken.
    /// </summary>
    public void Render()
    {
        DailyRewardManager manager = DailyRewardManager.instance;
        int today = manager.currentDay;
        for (int i = 0; i < daySlots.Length; i++)
        {
            bool received = i < today || (i == today && manager.recievedDailyReward);
            daySlots[i].Set(manager.DailyRewardArray[manager.currentWeek, i], i + 1, i > today, i == today, received, i == today);
        }
    }

    /// <summary>
    /// The receive button. Today's reward is given once; the tiles redraw when its box closes.
    /// </summary>
    public void ReceiveTodayReward()
    {
        if (!DailyRewardManager.instance.recievedDailyReward)
        {
            DailyRewardManager.instance.GiveTodayReward(Render);
            Render();
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The notice window, showing ShopManager's current news line. It opens at each start; "no more
/// today" keeps it shut until the next 6 am.
/// </summary>
public class NoticeUIController : MonoBehaviour
{
    public static NoticeUIController instance;

    public GameObject noticeUI;
    public Text noticeText;

    public bool bNoMoreNoticeToday = false;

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
        Open();
    }

    void OnEnable()
    {
        TimeChecker.am6Event += Reset;
    }

    void OnDisable()
    {
        TimeChecker.am6Event -= Reset;
    }

    public void Reset()
    {
        bNoMoreNoticeToday = false;
    }

    /// <summary>
    /// Opens the notice unless the player asked for no more today.
    /// </summary>
    public void Open()
    {
        if (bNoMoreNoticeToday)
        {
            return;
        }
        noticeText.text = ShopManager.instance.news;
        noticeUI.SetActive(true);
    }

    public void Close()
    {
        noticeUI.SetActive(false);
    }

    public void CloseNoMoreToday()
    {
        bNoMoreNoticeToday = true;
        Close();
    }
}

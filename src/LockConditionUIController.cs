using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bubble beside the tapped element: why it is locked (lock mode) or a titled notice (notice
/// mode). A tap on the bubble closes it.
/// </summary>
public class LockConditionUIController : MonoBehaviour
{
    public static LockConditionUIController instance;

    [Header("Lock")]
    public GameObject lockUI;
    public Text lockText;

    [Header("Notice")]
    public GameObject noticeUI;
    public Text noticeTitle;
    public Text noticeText;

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

    /// <summary>
    /// Without a position the bubble shows where this controller sits, the centre of the UI.
    /// </summary>
    public void OpenLockMode(string text)
    {
        OpenLockMode(text, transform.position);
    }

    public void OpenLockMode(string text, Vector3 position)
    {
        noticeUI.SetActive(false);
        lockUI.SetActive(true);
        lockUI.transform.position = position;
        lockText.text = text;
    }

    public void OpenNoticeMode(string title, string text, Vector3 position)
    {
        lockUI.SetActive(false);
        noticeUI.SetActive(true);
        noticeUI.transform.position = position;
        noticeTitle.text = title;
        noticeText.text = text;
    }

    public void Close()
    {
        lockUI.SetActive(false);
        noticeUI.SetActive(false);
    }
}

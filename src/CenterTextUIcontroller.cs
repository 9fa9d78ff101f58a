using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The centred caption of the month and season, shown for showTime after a month change or the
/// prologue.
/// </summary>
public class CenterTextUIcontroller : MonoBehaviour
{
    public static CenterTextUIcontroller instance;

    public GameObject centerTextUI;
    public Text monthText;
    public Text seasonText;
    public float showTime = 3f;

    IEnumerator closeCoroutine;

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
    /// currentMonthIndex is zero-based, so index 0 shows month 1.
    /// </summary>
    public void OpenSeasonText()
    {
        int monthIndex = ScheduleManager.instance.currentMonthIndex;
        monthText.text = (monthIndex + 1).ToString();
        seasonText.text = TextHelper.GetText(ScheduleManager.GetSeasonType(monthIndex + 1).ToString());
        centerTextUI.SetActive(true);

        if (closeCoroutine != null)
        {
            StopCoroutine(closeCoroutine);
        }
        closeCoroutine = WaitAndClose();
        StartCoroutine(closeCoroutine);
    }

    IEnumerator WaitAndClose()
    {
        yield return new WaitForSeconds(showTime);
        closeCoroutine = null;
        centerTextUI.SetActive(false);
    }
}

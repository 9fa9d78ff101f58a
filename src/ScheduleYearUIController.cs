/*
 * Rebuilds the year view on each Open: old entries are cleared, one entry is made per element of
 * the monthly schedule data, then listeners are told.
 */
using UnityEngine;

/// <summary>
/// The year schedule: one MonthScheduleUI per month, the current month marked. Opening it raises
/// ScheduleYearUIOpen.
/// </summary>
public class ScheduleYearUIController : MonoBehaviour
{
    public static event System.Action ScheduleYearUIOpen;

    public GameObject scheduleYearWindow;
    public GameObject monthSchedulePrefab;
    public Transform monthScheduleParent;

    public void Open()
    {
        scheduleYearWindow.SetActive(true);

        TransformHelper.RemoveAllChild(monthScheduleParent);
        for (int i = 0; i < ScheduleManager.instance.monthlyScheduleData.Length; i++)
        {
            GameObject monthGO = (GameObject)Instantiate(monthSchedulePrefab);
            monthGO.transform.SetParent(monthScheduleParent);
            monthGO.transform.localScale = Vector3.one;
            monthGO.transform.localPosition = Vector3.zero;
            MonthScheduleUI monthScheduleUI = monthGO.GetComponent<MonthScheduleUI>();
            monthScheduleUI.Set(i);
            // Only the entry whose index equals the current month gets true; every other month
            // gets false.
            monthScheduleUI.SetEnable(i == ScheduleManager.instance.currentMonthIndex);
        }

        // Raised after all entries exist; the null check skips it when nobody has subscribed.
        if (ScheduleYearUIOpen != null)
            ScheduleYearUIOpen();
    }
}

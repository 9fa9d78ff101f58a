/// <summary>
/// One of five UI hide modes, numbered from zero in their declared order.
/// </summary>
public enum UI_hideMode
{
    none,
    hideAll,
    showDanceTimeUI,
    showResource,
    showScreenShotUI
}

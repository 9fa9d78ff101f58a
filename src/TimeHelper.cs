/// <summary>
/// Formats a count of seconds for timers. Whole seconds only; a negative count (a time already
/// passed) shows as zero.
/// </summary>
public static class TimeHelper
{
    /// <summary>
    /// "MM:SS", minutes not wrapped at the hour: 3725 gives "62:05".
    /// </summary>
    public static string SecondToColonMM_SS(float seconds)
    {
        int total = ToWholeSeconds(seconds);
        return string.Format("{0:00}:{1:00}", total / 60, total % 60);
    }

    /// <summary>
    /// "HH:MM:SS": 3725 gives "01:02:05".
    /// </summary>
    public static string SecondToColonHH_MM_SS(float seconds)
    {
        int total = ToWholeSeconds(seconds);
        return string.Format("{0:00}:{1:00}:{2:00}", total / 3600, total / 60 % 60, total % 60);
    }

    private static int ToWholeSeconds(float seconds)
    {
        if (seconds <= 0f)
            return 0;
        return (int)seconds;
    }
}

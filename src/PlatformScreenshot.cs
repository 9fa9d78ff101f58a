/// <summary>
/// The platform's screenshot sharing. Listeners hear of every screenshot the player shares.
/// </summary>
public class PlatformScreenshot
{
    public static event System.Action screenShotEvent;

    /// <summary>
    /// Hands the screenshot to the platform's share and raises screenShotEvent. This build has
    /// no share service, so sharing ends at the event.
    /// </summary>
    public static void ShareScreenShot()
    {
        if (screenShotEvent != null)
        {
            screenShotEvent();
        }
    }
}

/// <summary>
/// The platform's screenshot sharing. Listeners hear of every screenshot the player shares.
/// </summary>
public class PlatformScreenshot
{
    public static event System.Action screenShotEvent;

    public static void ShareScreenShot()
    {
        if (screenShotEvent != null)
        {
            screenShotEvent();
        }
    }
}

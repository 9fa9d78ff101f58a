/// <summary>
/// One local notification (GameData.PlatformLocalNotificationTable, keyed by id): Text sheet keys
/// of its title and message.
/// </summary>
public class PlatformLocalNotificationData
{
    public int id;
    public string title;
    public string message;
}

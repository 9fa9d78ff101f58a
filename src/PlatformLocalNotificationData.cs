/// <summary>
/// One local notification (GameData.PlatformLocalNotificationTable, keyed by id).
/// </summary>
public class PlatformLocalNotificationData
{
}

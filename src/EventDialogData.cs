/// <summary>
/// One line of a scripted dialog event (GameData.EventDialogList). The lines of an event share
/// its eventId and play in list order.
/// </summary>
public class EventDialogData
{
    public int eventId;
    /// <summary>
    /// NPCName sheet key of the speaker.
    /// </summary>
    public string speaker;
    /// <summary>
    /// Text sheet key of the line.
    /// </summary>
    public string text;
}

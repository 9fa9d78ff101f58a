using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays scripted dialog events: the rows of GameData.EventDialogList with the event's id, in
/// list order, through DialogUIcontroller. The scene's tap calls Touched to advance. When the last
/// line is passed the box closes and the event's end action runs. StartEvent returns at once; an
/// event started while another plays waits for it.
/// </summary>
public class EventDialogManager : MonoBehaviour
{
    public static EventDialogManager instance;

    Queue<System.Action> waitingEvents = new Queue<System.Action>();
    List<EventDialogData> currentLines;
    System.Action currentOnEnd;
    int lineIndex;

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

    public bool isPlaying
    {
        get { return currentLines != null; }
    }

    public void StartEvent(int eventId, System.Action onEnd)
    {
        if (isPlaying)
        {
            waitingEvents.Enqueue(() => StartEvent(eventId, onEnd));
            return;
        }

        currentLines = GameDataManager.Instance.gameData.EventDialogList.FindAll(line => line.eventId == eventId);
        currentOnEnd = onEnd;
        lineIndex = 0;

        // An event with no lines ends at once.
        if (currentLines.Count == 0)
        {
            Debug.LogWarning("EventDialogList has no line for eventId: " + eventId);
            EndEvent();
            return;
        }
        ShowLine();
    }

    void ShowLine()
    {
        EventDialogData line = currentLines[lineIndex];
        DialogUIcontroller.instance.OpenNPC(TextHelper.GetText(line.text), line.speaker);
    }

    /// <summary>
    /// The first tap completes a line still printing; a tap on a printed line moves to the next.
    /// </summary>
    public void Touched()
    {
        if (!isPlaying)
            return;

        if (!DialogUIcontroller.instance.printFinished)
        {
            DialogUIcontroller.instance.FinishPrintText();
            return;
        }

        lineIndex++;
        if (lineIndex < currentLines.Count)
        {
            ShowLine();
        }
        else
        {
            EndEvent();
        }
    }

    void EndEvent()
    {
        DialogUIcontroller.instance.Close();
        System.Action onEnd = currentOnEnd;
        currentLines = null;
        currentOnEnd = null;

        if (onEnd != null)
        {
            onEnd();
        }

        // The end action may have started an event of its own, which then already plays.
        if (!isPlaying && waitingEvents.Count > 0)
        {
            waitingEvents.Dequeue()();
        }
    }
}

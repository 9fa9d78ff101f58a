/*
 * Garden music box that shows a dance-time object while DanceTimeManager's dance time is running
 * and opens the music box window when tapped. It subscribes to the static start and end events
 * while enabled and unsubscribes when disabled, so a disabled or destroyed box does not react to
 * them.
 */
using UnityEngine;

public class MusicBox : MonoBehaviour
{
    public GameObject danceTimeGO;
    public Transform fireFlyHome;
    void Awake()
    {
    }

    void Start()
    {
        // Starts hidden, and only the dance time start event shows it again.
        danceTimeGO.SetActive(false);
    }

    private void OnEnable()
    {
       
        DanceTimeManager.dancetimeStartEvent += new System.Action(DanceTimeStart);
        DanceTimeManager.dancetimeEndEvent += new System.Action(DanceTimeEnd);
    }

    private void OnDisable()
    {
      
        // Removing a newly created delegate works because delegates compare equal when they have
        // the same target and method.
        DanceTimeManager.dancetimeStartEvent -= new System.Action(DanceTimeStart);
        DanceTimeManager.dancetimeEndEvent -= new System.Action(DanceTimeEnd);
    }

    void DanceTimeStart()
    {
        danceTimeGO.SetActive(true);
    }

    void DanceTimeEnd()
    {
        danceTimeGO.SetActive(false);
    }

    /// <summary>
    /// A tap on the music box in the garden opens its window.
    /// </summary>
    void OnMouseDown()
    {
        // Taps are ignored outside normal touch mode, for example while editing.
        if (InputManager.touchMode == TouchMode.normal)
        {
            MusicBoxUIController.instance.Open();
        }
    }
}

/*
 * Shows given text in a balloon, then hides it after a fixed delay; each Open replaces the text
 * and restarts the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Speech balloon over an animal (AnimalCommonObjectHolder.talkBalloonUI). It closes by itself
/// after SHOW_TIME seconds.
/// </summary>
public class TalkBalloonUI : MonoBehaviour
{
    public GameObject talkBalloon;
    public Text talkText;

    static float SHOW_TIME = 3.0f;
    IEnumerator showCoroutine;

    void Awake()
    {
        talkBalloon.SetActive(false);
    }

    public void Open(string text)
    {
        talkText.text = text;
        // Stopping the earlier coroutine keeps its pending hide from closing the new text before
        // its full three seconds.
        if (showCoroutine != null)
            StopCoroutine(showCoroutine);
        showCoroutine = ShowBalloon();
        StartCoroutine(showCoroutine);
    }

    IEnumerator ShowBalloon()
    {
        talkBalloon.SetActive(true);
        yield return new WaitForSeconds(SHOW_TIME);
        talkBalloon.SetActive(false);
    }
}

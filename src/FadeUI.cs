/*
 * Shows a UI and fades it out after a delay. WaitAndFadeOut makes it opaque and restarts a
 * countdown in 0.1-second ticks, so repeated calls push the fade back. When the countdown passes
 * zero, SmoothAlpha lowers the CanvasGroup alpha over closeSmoothTime and deactivates mainUI,
 * while FadeIn raises alpha toward 1 instead.
 */
using UnityEngine;
using System.Collections;

public class FadeUI : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public GameObject mainUI;
    public float closeSmoothTime = 0.5f;

    /// <summary>
    /// Seconds left before fading, counted down by 0.1 per tick; 2 gives roughly twenty ticks.
    /// </summary>
    private float waitTime = -1f;

    public void WaitAndFadeOut(float invokeTime)
    {
        mainUI.SetActive(true);
        waitTime = invokeTime;
        canvasGroup.alpha = 1f;
        StopAllCoroutines();
        StartCoroutine("CheckFadeInTime");
    }

    private IEnumerator CheckFadeInTime()
    {
        while (true)
        {
            if (waitTime < 0)
            {
                // Stopping all coroutines also ends this loop, so only the fade-out runs
                // afterward.
                StopAllCoroutines();
                CloseUISmooth();
            }
            else
            {
                waitTime -= 0.1f;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void FadeIn()
    {
        mainUI.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(SmoothAlpha(closeSmoothTime, true));
    }

    IEnumerator SmoothAlpha(float finishTime, bool openPhase)
    {
        float elapsedTime= 0f;
        while (elapsedTime < finishTime)
        {
            elapsedTime += Time.deltaTime;

            if (openPhase)
            {
                canvasGroup.alpha = elapsedTime / finishTime;
            }
            else
            {
                canvasGroup.alpha = 1f - (elapsedTime / finishTime);
            }

            yield return null;
        }

        if (openPhase == false)
            mainUI.SetActive(false);

        // Alpha goes back to 1 after hiding, so the next activation starts visible.
        canvasGroup.alpha = 1f;
    }

    private void CloseUISmooth()
    {
        StartCoroutine(SmoothAlpha(closeSmoothTime, false));
    }
}

/*
 * Keeps one of four season objects active, swapping them whenever ScheduleManager raises a season
 * change while this component is enabled. currentSeasonFX is the shared state: PlaySeasonFX sets
 * it, and the delayed turn-off checks it so that an object which has become current again stays
 * on. Callers run the temporary FX coroutine themselves.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The background FX of the garden: one object per season, and a temporary FX shown once after a
/// month change.
/// </summary>
public class BG_FX_Manager : MonoBehaviour
{
    public static BG_FX_Manager instance;
    static float TEMPORARY_FX_TIME = 5f;

    public GameObject springFX;
    public GameObject summerFX;
    public GameObject autumnFX;
    public GameObject winterFX;
    public GameObject temporaryFX;

    GameObject currentSeasonFX;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // Only the duplicate component is removed; its GameObject stays.
            Destroy(this);
        }
        temporaryFX.SetActive(false);
    }

    void OnEnable()
    {
        ScheduleManager.seasonChangeEvent += PlaySeasonFX;
    }

    void OnDisable()
    {
        ScheduleManager.seasonChangeEvent -= PlaySeasonFX;
    }

    GameObject GetSeasonFX(SeasonType season)
    {
        // Any season other than spring, summer or autumn falls through to winterFX.
        if (season == SeasonType.spring)
            return springFX;
        else if (season == SeasonType.summer)
            return summerFX;
        else if (season == SeasonType.autumn)
            return autumnFX;
        else
            return winterFX;
    }

    /// <summary>
    /// The new season's FX starts at once; the previous one stays for fadeTime before it goes.
    /// </summary>
    public void PlaySeasonFX(SeasonType season, float fadeTime)
    {
        GameObject nextFX = GetSeasonFX(season);
        foreach (GameObject fx in new GameObject[] { springFX, summerFX, autumnFX, winterFX })
        {
            if (fx == nextFX)
                continue;
            // Only the season being left fades out over fadeTime; the others switch off at once.
            if (fx == currentSeasonFX)
                StartCoroutine(TurnOffAfter(fx, fadeTime));
            else
                fx.SetActive(false);
        }
        nextFX.SetActive(true);
        currentSeasonFX = nextFX;
    }

    IEnumerator TurnOffAfter(GameObject fx, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // If the season comes back within the fade time, e.g. spring, then summer, then spring,
        // this object is current again and is not switched off.
        if (fx != currentSeasonFX)
        {
            fx.SetActive(false);
        }
    }

    public IEnumerator WaitAndPlayTemporaryFX(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Switching off first restarts the effect even if it is still showing.
        temporaryFX.SetActive(false);
        temporaryFX.SetActive(true);
        yield return new WaitForSeconds(TEMPORARY_FX_TIME);
        temporaryFX.SetActive(false);
    }
}

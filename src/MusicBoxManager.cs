using UnityEngine;

/// <summary>
/// The garden music and the music-box level. Track i of musicList opens at music-box level i;
/// "Random" plays any open track.
/// </summary>
public class MusicBoxManager : MonoBehaviour
{
    public static MusicBoxManager instance;

    static float DANCETIME_BONUS_BASE = 1.0f;
    static float DANCETIME_BONUS_PER_LEVEL = 0.2f;

    /// <summary>
    /// Clip names in SoundManager.bgmSoundList.
    /// </summary>
    public string[] musicList = { "BGM_garden01", "BGM_garden02", "BGM_garden03" };

    public ScInt musicBoxLevel = 0;
    public string selectedMusic = "Random";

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

    public void Reset()
    {
        musicBoxLevel = 0;
        selectedMusic = "Random";
    }

    /// <summary>
    /// Happy points per tap in dance time.
    /// </summary>
    public float GetCurrentDanceTimeBonus()
    {
        return DANCETIME_BONUS_BASE + DANCETIME_BONUS_PER_LEVEL * (int)musicBoxLevel;
    }

    public void PlayBGM()
    {
        string bgmName = selectedMusic;
        if (bgmName == "Random")
        {
            int openNum = Mathf.Min((int)musicBoxLevel + 1, musicList.Length);
            bgmName = musicList[Random.Range(0, openNum)];
        }
        SoundManager.instance.PlayMusic(bgmName, SoundManager.StartMode.FadeIn_Start);
    }
}

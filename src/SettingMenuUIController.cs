using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings menu: music and sound effects (kept by SoundManager), the language (kept in
/// PlayerPrefs), notification alarms, teacher feeding and the two display switches (kept in the
/// save), the store review link, and a text sheet loaded from the web with its status.
/// </summary>
public class SettingMenuUIController : MonoBehaviour
{
    public static SettingMenuUIController instance;

    public bool alamOn = true;
    public bool alamOn_morning = true;
    /// <summary>
    /// When on, teacher animals feed hungry animals during play.
    /// </summary>
    public bool giveMealOnPlay = true;
    public bool preventLeftUIHide = false;
    public bool batterySaveOn = false;

    public GameObject settingMenuUI;
    public Text stringSheetMessageText;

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
        TextHelper.currentLanguage = (SystemLanguage)PlayerPrefs.GetInt(PersistantPrefKeys.LANGUAGE_PREF_KEY, (int)TextHelper.currentLanguage);
    }

    public void Open()
    {
        settingMenuUI.SetActive(true);
    }

    public void Close()
    {
        settingMenuUI.SetActive(false);
    }

    public void OnClick_BGM()
    {
        SoundManager sound = SoundManager.instance;
        sound.bgmOn = !sound.bgmOn;
        sound.BGM_Toggle(sound.bgmOn);
        sound.SaveToLocal();
        if (sound.bgmOn)
        {
            MusicBoxManager.instance.PlayBGM();
        }
    }

    public void OnClick_FX()
    {
        SoundManager sound = SoundManager.instance;
        sound.fxOn = !sound.fxOn;
        sound.FX_Toggle(sound.fxOn);
        sound.SaveToLocal();
    }

    public void OnValueChanged_BGMVolume(float volume)
    {
        SoundManager.instance.SetBGM_volume(volume);
    }

    public void OnClick_Alam()
    {
        alamOn = !alamOn;
    }

    public void OnClick_AlamMorning()
    {
        alamOn_morning = !alamOn_morning;
    }

    public void OnClick_GiveMealOnPlay()
    {
        giveMealOnPlay = !giveMealOnPlay;
    }

    public void OnClick_PreventLeftUIHide()
    {
        preventLeftUIHide = !preventLeftUIHide;
    }

    public void OnClick_BatterySave()
    {
        batterySaveOn = !batterySaveOn;
    }

    public void OnClick_Language(SystemLanguage language)
    {
        TextHelper.currentLanguage = language;
        PlayerPrefs.SetInt(PersistantPrefKeys.LANGUAGE_PREF_KEY, (int)language);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reloads the text sheets from the workbook at the address given (a web address or a file).
    /// </summary>
    public void OnClick_LoadStringSheet(string url)
    {
        StartCoroutine(GameDataManager.Instance.ReadStringSheetFromWeb(url));
    }

    public void PrintLoadingStringSheetFromWeb_Message(string msg)
    {
        stringSheetMessageText.text = msg;
        Debug.Log(msg);
    }

    /// <summary>
    /// Reports the main save that failed to load, with its size and the session count.
    /// </summary>
    public void ReportCorruptSaveFile()
    {
        string path = Path.Combine(Application.persistentDataPath, SaveLoadManager.NORMAL_SAVENAME);
        long size = File.Exists(path) ? new FileInfo(path).Length : -1;
        Debug.LogError(string.Format("Corrupt save file reported: {0}, {1} bytes, session {2}",
            path, size, PlayerPrefs.GetInt(PersistantPrefKeys.SESSION_SEQ_ID_PREF_KEY)));
    }

    /// <summary>
    /// Opens the game's page in the store.
    /// </summary>
    public void OnClick_reviewBtn()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}

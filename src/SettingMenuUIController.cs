using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings menu: notification alarms, teacher feeding, the store review link and the
/// status of a text sheet loaded from the web.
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
        string path = SaveLoadManager.savePath;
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

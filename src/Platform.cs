using System;
using UnityEngine;

/// <summary>
/// The game's layer over the platform game service (sign-in, achievements, leaderboards). A plain
/// object made on first use, so the splash scene and the main scene share it. Making it counts
/// one session under PersistantPrefKeys.SESSION_SEQ_ID_PREF_KEY.
/// </summary>
public class Platform
{
    private static Platform _instance;

    public static Platform instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Platform();
            }
            return _instance;
        }
    }

    private Platform()
    {
        int sessionNum = PlayerPrefs.GetInt(PersistantPrefKeys.SESSION_SEQ_ID_PREF_KEY);
        PlayerPrefs.SetInt(PersistantPrefKeys.SESSION_SEQ_ID_PREF_KEY, sessionNum + 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// True when the last sign-in attempt failed; a success clears it.
    /// </summary>
    public bool LoginFailedLastTime()
    {
        return PlayerPrefs.GetInt(PersistantPrefKeys.GOOGLE_LOGIN_FAILED_FLAG_PREF_KEY) != 0;
    }

    /// <summary>
    /// True when signed in. Otherwise onNeedLogin runs (it signs in and opens what was asked for)
    /// and the caller does nothing more.
    /// </summary>
    public bool CheckLoadSavePrecondition(object context, Action onNeedLogin, Action onCancel)
    {
        if (Social.localUser.authenticated)
        {
            return true;
        }

        if (onNeedLogin != null)
        {
            onNeedLogin();
        }
        return false;
    }

    /// <summary>
    /// Signs in to the platform service and records the outcome for LoginFailedLastTime, then
    /// calls onDone with the result and the service's reason.
    /// </summary>
    public static void StartAuthAsync(Action<bool, string> onDone)
    {
        Social.localUser.Authenticate((bool success, string reason) =>
        {
            PlayerPrefs.SetInt(PersistantPrefKeys.GOOGLE_LOGIN_FAILED_FLAG_PREF_KEY, success ? 0 : 1);
            PlayerPrefs.Save();

            if (onDone != null)
            {
                onDone(success, reason);
            }
        });
    }

    public static string GetText(string key)
    {
        return TextHelper.GetText(key);
    }

    /// <summary>
    /// The sign-in state is read from Social.localUser whenever it is needed, so a focus change
    /// leaves nothing to update here.
    /// </summary>
    public static void OnApplicationFocus(bool focus)
    {
    }
}

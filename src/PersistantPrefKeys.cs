using System;

/// <summary>
/// PlayerPrefs keys that stay on the device across saves and new games.
/// </summary>
[Serializable]
public class PersistantPrefKeys
{
    /// <summary>
    /// Sessions started on this device; Platform adds one per start.
    /// </summary>
    public const string SESSION_SEQ_ID_PREF_KEY = "SESSION_SEQ_ID_PREF_KEY";

    /// <summary>
    /// Not zero when the last platform sign-in failed.
    /// </summary>
    public const string GOOGLE_LOGIN_FAILED_FLAG_PREF_KEY = "GOOGLE_LOGIN_FAILED_FLAG_PREF_KEY";

    public const string LANGUAGE_PREF_KEY = "LANGUAGE_PREF_KEY";
}

/*
 * Holds one text entry in fifteen languages and returns the one that matches a SystemLanguage. The
 * parameterless GetString uses TextHelper.currentLanguage, so callers follow that global setting.
 */
using UnityEngine;

public class KeyStringPair
{
    /// <summary>
    /// ReadStringSheetFromWeb indexes the Text and NPCName tables by this field.
    /// </summary>
    public string key;
    public string Korean;
    public string English;
    public string Japanese;
    public string ChineseSimplified;
    public string ChineseTraditional;
    public string German;
    public string Russian;
    public string Spanish;
    public string Italian;
    public string Indonesian;
    public string Portuguese;
    public string French;
    public string Turkish;
    public string Vietnamese;
    public string Arabic;

    public string GetString()
    {
         return (GetString(TextHelper.currentLanguage));
    }

    /// <summary>
    /// Checks each supported language in turn. Any other SystemLanguage, such as Dutch, falls
    /// through to English. A translation left null or empty is returned as it is, with no fallback
    /// to English.
    /// </summary>
    public string GetString(SystemLanguage language)
    {
        if (language == SystemLanguage.Korean)
            return Korean;

        if (language == SystemLanguage.English)
            return English;

        if (language == SystemLanguage.Japanese)
            return Japanese;

        if (language == SystemLanguage.ChineseSimplified)
            return ChineseSimplified;

        if (language == SystemLanguage.ChineseTraditional)
            return ChineseTraditional;

        if (language == SystemLanguage.German)
            return German;

        if (language == SystemLanguage.Russian)
            return Russian;

        if (language == SystemLanguage.Spanish)
            return Spanish;

        if (language == SystemLanguage.Italian)
            return Italian;

        if (language == SystemLanguage.Indonesian)
            return Indonesian;

        if (language == SystemLanguage.Portuguese)
            return Portuguese;

        if (language == SystemLanguage.French)
            return French;

        if (language == SystemLanguage.Turkish)
            return Turkish;

        if (language == SystemLanguage.Vietnamese)
            return Vietnamese;

        if (language == SystemLanguage.Arabic)
            return Arabic;

        //Default English
        return English;
    }
}

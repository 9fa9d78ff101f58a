using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Looks up screen text in the text sheets of GameDataManager.Instance.gameData, in
/// currentLanguage. A key with no row gives the key itself, so the screen still shows something.
/// </summary>
public static class TextHelper
{
    private static SystemLanguage language = SystemLanguage.English;

    public static event Action languageChangeEvent;

    public static SystemLanguage currentLanguage
    {
        get { return language; }
        set
        {
            if (language == value)
                return;
            language = value;
            if (languageChangeEvent != null)
                languageChangeEvent();
        }
    }

    /// <summary>
    /// The text as stored, with any {0} placeholders left in.
    /// </summary>
    public static string GetText(string key)
    {
        GameData data = GetGameData();
        KeyStringPair row;
        if (!data.TextDictionary.TryGetValue(key, out row))
            return key;

        string text = row.GetString();
        return text == null ? key : text;
    }

    /// <summary>
    /// The text with {0}, {1}... filled from args in order.
    /// </summary>
    public static string GetText(string key, params string[] args)
    {
        return string.Format(GetText(key), args);
    }

    /// <summary>
    /// One of the RandomText rows with this key, picked at random.
    /// </summary>
    public static string GetRandomText(string key)
    {
        List<string> texts = new List<string>(GetRandomTextList(key));
        if (texts.Count == 0)
            return key;
        return texts[Random.Range(0, texts.Count)];
    }

    /// <summary>
    /// Every RandomText row with this key, in sheet order.
    /// </summary>
    public static IEnumerable<string> GetRandomTextList(string key)
    {
        GameData data = GetGameData();
        List<string> texts = new List<string>();
        foreach (KeyStringPair row in GetRows(data.RandomTextList, key))
        {
            texts.Add(row.GetString());
        }
        return texts;
    }

    /// <summary>
    /// The SequencialText rows with this key, in sheet order.
    /// </summary>
    public static IEnumerable<KeyStringPair> GetSequancialText(string key)
    {
        GameData data = GetGameData();
        return GetRows(data.SequancialTextList, key);
    }

    private static List<KeyStringPair> GetRows(List<KeyStringPair> sheet, string key)
    {
        List<KeyStringPair> rows = new List<KeyStringPair>();
        foreach (KeyStringPair row in sheet)
        {
            if (row.key == key)
                rows.Add(row);
        }
        return rows;
    }

    private static GameData GetGameData()
    {
        return GameDataManager.Instance.gameData;
    }
}

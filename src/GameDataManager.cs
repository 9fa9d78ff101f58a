/*
 * A singleton component that owns the loaded GameData. In Awake it reads that data from a binary
 * asset in Resources through ES2. Other code reaches the tables through
 * GameDataManager.Instance.gameData, so anything that reads them, such as the RewardBox
 * constructor, must run after this Awake. A coroutine can replace the four text tables with sheets
 * downloaded from a given address, reporting progress and errors in the settings menu. SaveToLocal
 * and LoadFromLocal write the manager instance to a local ES2 file and read it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using ExcelToObject;

public class GameDataManager : MonoBehaviour {
    public static GameDataManager Instance = null;

    public GameData gameData { get; protected set; }
    public bool isCompleted = false;
    public PersistantPrefKeys persistentPrefKeys;

    /// <summary>
    /// The first instance becomes Instance. A later instance destroys this component, not its
    /// GameObject.
    /// </summary>
    void Awake () {
        if (Instance == null) {
            Instance = this;
        }
        else if (Instance != this) {
            Destroy (this);
        }

        // Tells ES2 to look for the path under Resources rather than in local storage.
        var settings = new ES2Settings();
        settings.saveLocation = ES2Settings.SaveLocation.Resources;
        gameData = new GameData();

        using ES2Reader reader = ES2Reader.Create("Data/gamedata.bytes",settings);
        reader.Read<GameData> (gameData);
    }

    void OnApplicationFocus(bool focus)
    {
        Platform.OnApplicationFocus(focus);
    }

    /// <summary>
    /// Waits for the download, then overwrites three tables and saves the manager locally.
    /// </summary>
    private IEnumerator readGameDataFromWeb () {
        WWW www = new WWW ("https://files.example/s/exploreGiftTable.xlsx?dl=1");
        yield return www;

        ExcelReader excelReader = new ExcelReader (www.bytes);

        gameData.animalBaseStatTable = excelReader.ReadDictionary<AnimalType, AnimalBaseStat> ("animalStatTable");
        gameData.envObjectTable = excelReader.ReadDictionary<string, EnvObjData> ("envObjectTable", x => x.key);
        gameData.foodTable = excelReader.ReadDictionary<string, FoodData> ("foodDataTable");
        
        SaveToLocal ();
    }


    /// <summary>
    /// Runs as a coroutine. The yield waits until the download completes, and then the sheets are
    /// parsed.
    /// </summary>
    public IEnumerator ReadStringSheetFromWeb(string webAdress)
    {
        WWW www = new WWW(webAdress);
        yield return www;

        // A parse failure is shown in the settings menu instead of thrown. The tables are replaced
        // only once every sheet has been read, so a failing read replaces nothing.
        try
        {
            // Printed once the download is done, before any sheet is parsed.
            SettingMenuUIController.instance.PrintLoadingStringSheetFromWeb_Message("StringSheet Loading Finished");
            ExcelReader excelReader = new ExcelReader(www.bytes);
    
            var npcNames = excelReader.ReadDictionary<string, KeyStringPair>("NPCName", x => x.key);
            var randomTexts = excelReader.ReadList<KeyStringPair>("RandomText");
            var sequancialTexts = excelReader.ReadList<KeyStringPair>("SequencialText");
            var texts = excelReader.ReadDictionary<string, KeyStringPair>("Text", x => x.key);
            gameData.NPCNameDictionary = npcNames;
            gameData.RandomTextList = randomTexts;
            gameData.SequancialTextList = sequancialTexts;
            gameData.TextDictionary = texts;

            SettingMenuUIController.instance.PrintLoadingStringSheetFromWeb_Message("StringSheet Parse Finished");

        }
        catch (Exception e)
        {
            SettingMenuUIController.instance.PrintLoadingStringSheetFromWeb_Message("Error:" + e.ToString());
        }
    }

    public void SaveToLocal () {
        ES2Writer writer = ES2Writer.Create("gameData.gd");
        // Writes the whole manager instance, not just gameData.
        writer.Write<GameDataManager> (Instance);
        writer.Save (false);
        Debug.Log("GameData Saved From Web");
    }
    public void LoadFromLocal () {
        using ES2Reader reader = ES2Reader.Create("gameData.gd");
        reader.Read<GameDataManager> (Instance);
    }

}

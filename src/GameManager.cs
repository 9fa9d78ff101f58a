/*
 * Central singleton that drives startup, saving and a full reset. Start loads the save or begins a
 * fresh game, sets the edition, then starts a backup save every five seconds; pause and quit also
 * save, through a different path. If there is no usable save, StartFromFirstInstall resets every
 * manager and runs the prologue coroutine. That coroutine schedules the first animal's arrival and
 * the first quest. ResetData and InitGame both finish by making sure each cage holds exactly one
 * music box.
 */
using UnityEngine;
using ExcelToObject;
using System;
using System.Collections;
using System.Collections.Generic;
using AnimalButtonMessage;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later GameManager destroys its own GameObject, so
    /// every other script reaches this one through instance.
    /// </summary>
    public static GameManager instance = null;

    public DateTime installTime;

    public GameEdition gameEdition;

    private bool skipLogByPuase;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        // Default value that ResetData's one-hour check measures against; StartFromFirstInstall
        // replaces it with the current time.
        installTime = new DateTime(2017, 10, 19);
    }

    void Start()
    {
        // The save is loaded first, then the edition is applied, and only then does the autosave
        // loop begin, so no backup is written before loading has run.
        InitGame();
        CheckGameEdition();
        StartCoroutine(AutoSaveCoroutine());
    }

    void CheckGameEdition()
    {
        if(Application.identifier == "com.lorrelin.animalgarden_se")
        {
            this.gameEdition = GameEdition.StartEdition;
        } else
        {
            this.gameEdition = GameEdition.normal;
        }

        if(this.gameEdition == GameEdition.StartEdition)
        {
            // In the start edition, the "startpackage" offer is no longer treated as IAP; the
            // dictionary indexer throws if that key is absent.
            GameDataManager.Instance.gameData.specialOfferItemData["startpackage"].IAP = false;
        }
    }

    private float lagLogTime = -10f;
    void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
            Debug.Log("Paused:");
			// Only the pause transition (true) saves; resuming just sets a flag.
			this.Save(SaveLoadManager.SaveReason.Pause);
        } else
        {
            this.skipLogByPuase = true;
        }
    }

    void OnApplicationQuit()
    {
        this.Save(SaveLoadManager.SaveReason.Quit);
    }


    public void ResetData()
    {
        Debug.Log("ResetData()");
        var ts = DateTime.Now - GameManager.instance.installTime;
        //실수로 실행시키는 경우 방지용
        if (ts > TimeSpan.FromHours(1))
        {
            var errorMsg = string.Format("ResetData() called after 1 hour or more from the time of first install!!! ({0} hours): {1}", ts.TotalHours, new System.Diagnostics.StackTrace().ToString());
            Debug.LogError(errorMsg);

        }

        if (!CheckBeforeReset())//리셋하기 적합한상태인지 확인
        {
            Debug.Log("ResetData()-> CheckBeforeReset() false");
        }

        CageManager.instance.Reset();
        ResourceManager.instance.Reset();
        MainQuestManager.Instance.Reset(1);
        ContestManager.instance.Reset();
        TimeChecker.instance.Reset();
        TicketManager.instance.Reset();
        ScheduleManager.instance.Reset();
        GraduationDataManager.instance.Reset();
        TutorialManager.instance.Reset();
        KitchenManager.instance.Reset();
        ScheduleUI.instance.Reset();
        MusicBoxManager.instance.Reset();
        ShopManager.instance.Reset();
        DanceTimeManager.instance.Reset();
        AchievementManager.instance.Reset();
        NoticeUIController.instance.Reset();

        // Run after all managers are reset so the cleared cages get their music box back.
        CheckAndSpawn_MusicBox();
    }

    bool CheckBeforeReset()
    {
        bool reset = true;

        // Reset counts as appropriate only for an account below level 2 with no animals: level 1
        // with zero animals gives true, and level 2 with zero animals gives false.
        if (ResourceManager.instance.accountLevel >= 2)
            reset = false;

        if (CageManager.instance.GetTotalAnimalNum() >= 1)
            reset = false;

        return reset;
    }

    public void Save(SaveLoadManager.SaveReason saveReason)
    {
        SaveLoadManager.Save(saveReason);
    }


    public void InitGame()
    {
        SoundManager.instance.PlayEmbientSound("Embient_foreset");

        SaveLoadManager.LoadResult loadResult;
        // Leads to one of three paths: success keeps the loaded game, loadFail goes to recovery,
        // and any other result starts a new game.
        if (SaveLoadManager.ExistSave())
            loadResult = SaveLoadManager.CheckAndLoadSave();
        else
            loadResult = SaveLoadManager.LoadResult.noSaveFile;

        if (loadResult == SaveLoadManager.LoadResult.loadSuccess)
        {
            CheckAndSpawn_MusicBox();
            MusicBoxManager.instance.PlayBGM();
            return;
        }


        if (loadResult == SaveLoadManager.LoadResult.loadFail)
        {
            // PlayerPrefs.GetInt returns 0 when the key is missing, so a device with no session
            // count falls below 8 and restarts straight away.
            int sesstionNum = PlayerPrefs.GetInt(PersistantPrefKeys.SESSION_SEQ_ID_PREF_KEY);

            if (sesstionNum < 8) //비정상적일정도로 짧은기간에 반복적으로 저장파일을 잃어버린경우는 리스타트
            {
                Debug.LogError("StartFromFirstInstall : reStart because still low sesstion number:" + sesstionNum);
                StartFromFirstInstall();
            }
            else
            {
                Debug.LogError("OpenLoadErrorPopup()");
                if (!Application.isEditor)
                {
                    // Outside the editor, the corrupt file is reported before the player is asked
                    // to restart.
                    SettingMenuUIController.instance.ReportCorruptSaveFile();
                }
                
                //세이브 파일이 있는데 읽기에 실패한경우 
                msgPopupUIController.instance.openYesNoPopup(TextHelper.GetText("Error_restart"),
                StartFromFirstInstall);
            }


        }
        else //저장파일이없는 경우 
        {
            Debug.Log("StartFromFirstInstall : no saveFile");
            StartFromFirstInstall();
        }

    }


    public void StartFromFirstInstall()
    {
        Debug.Log("GameManager.StartFromFirstInstall()");

        // Set before ResetData runs, so its one-hour check sees an age of about zero.
        installTime = DateTime.Now;


        SoundManager.instance.StopMusic(0f);
        this.ResetData();
        IEnumerator prologueCorutine = Prologue();
        StartCoroutine(prologueCorutine);
        
    }

    /// <summary>
    /// The prologue shows winter first, waits out the fade-in plus 2 seconds, switches to spring,
    /// waits 7 more seconds, and then starts event 0 with SpawnFirstAnimal passed as its callback.
    /// </summary>
    private IEnumerator Prologue() {
        ScheduleManager.instance.SetSeason(SeasonType.winter);
        ScheduleManager.instance.currentMonthIndex = 2;
        ScreenEffectManager.instance.SetMainUICanvasGroup(0, 0f, false, UI_hideMode.hideAll);
        ScreenEffectManager.instance.PlayPrologueFadeIn(true, 0f);
        yield return new WaitForSeconds(ScreenEffectManager.MONTHCHANGE_FADEIN_TIME + 2);

        ScheduleManager.instance.OnSeasonChanged(SeasonType.spring);
        BG_FX_Manager.instance.PlaySeasonFX(SeasonType.spring, 3f);
        yield return new WaitForSeconds(7);
        // 동물 입장이벤트
        EventDialogManager.instance.StartEvent(0,   SpawnFirstAnimal);

        // The BGM starts after the event has been started, and the extra frame comes before the
        // first main quest is readied.
        MusicBoxManager.instance.PlayBGM();
        yield return null;
        MainQuestManager.Instance.ToReady(1);
    }


    void SpawnFirstAnimal()
    {
        // Puts a fox in cage 0 and gives it fixed starting values: hungry, fully petted, level 5
        // and entered in month 1. GetComponent expects the spawned object to carry AnimalStat.
        GameObject firstAnimalObj = CageManager.instance.SpawnAnimalWithCageIndex(0, AnimalType.fox, AnimalInviteType.normal);
        AnimalStat firstAnimalStat = firstAnimalObj.GetComponent<AnimalStat>();
        firstAnimalStat.SetMeal_Hungry();
        firstAnimalStat.SetFullyPet();
        firstAnimalStat.SetLevelAndStat(5);
        firstAnimalStat.data.animalRecord.entered_month = 1;
    }

    public void StartTutorial()
    {
        TutorialManager.instance.StartTutorial();
    }

    /// <summary>
    /// Keeps exactly one music box per cage: none means one is spawned, one is left alone, and two
    /// or more are all removed and replaced by a single new one.
    /// </summary>
    public void CheckAndSpawn_MusicBox()
    {
        int cageIndex = 0;
        foreach (Cage cageData in CageManager.instance.CageArray)
        {
            int musicBoxNum = 0;
            musicBoxNum = cageData.CheckHasSameEnvObject("musicBox");
            if(musicBoxNum == 0)
            {
                // Both branches place the box at the same offset (6.14, 0, 4.65) from the cage's
                // envObjectParent.
                CageManager.instance.SpawnEnvObjectWithCageIndex(cageIndex, "musicBox", cageData.envObjectParent.transform.position + new Vector3(6.14f, 0, 4.65f));
            } else if(musicBoxNum >= 2)
            {
                var envObjs = cageData.GetAllEnvObjects();
                // DestroyImmediate removes the duplicates at once instead of at the end of the
                // frame, so they are gone before the replacement spawns.
                for(int i = 0; i < envObjs.Length; ++i)
                {
                    if(envObjs[i].data.key == "musicBox")
                        GameObject.DestroyImmediate(envObjs[i].gameObject);
                }
                CageManager.instance.SpawnEnvObjectWithCageIndex(cageIndex, "musicBox", cageData.envObjectParent.transform.position + new Vector3(6.14f, 0, 4.65f));
            }
            ++cageIndex;
        }
    }

    /// <summary>
    /// Loops for as long as this component's coroutines keep running and writes a backup every 5
    /// seconds.
    /// </summary>
    IEnumerator AutoSaveCoroutine()
    {
        while(true)
        {
            yield return new WaitForSeconds(5);
            this.BackUpSave(SaveLoadManager.SaveReason.AutoSave);
        }
    }

    /// <summary>
    /// Backup saves go through SaveLoadManagerNew, while pause and quit go through SaveLoadManager
    /// via Save.
    /// </summary>
    public void BackUpSave(SaveLoadManager.SaveReason saveReson) {        
        SaveLoadManagerNew.Save(saveReson);


        //백업 인덱스를 기록합니다. 
        PlayerPrefs.SetInt("BACKUP_INDEX", SaveLoadManager.BACKUP_INDEX);
        // Flushed right away so the recorded index survives a crash.
        PlayerPrefs.Save();

        // Advanced only after recording, so the stored value is the index as it was before this
        // call.
        SaveLoadManager.Add_BackUpSaveIndex();

    }

    // Update is called once per frame
    void Update()
    {
    }
}

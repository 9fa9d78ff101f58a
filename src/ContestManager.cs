using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Contest session and results. It carries the chosen contest, level and animals from the garden
/// into the contest scene (it survives scene loads), and back in the garden it records the result:
/// the best place per contest and level, the animal's ContestRecord, and ContestFinished for the
/// quests. Places are 1-based (1 = first).
/// </summary>
public class ContestManager : MonoBehaviour
{
    public static ContestManager instance;

    /// <summary>
    /// Account level needed per contest level. Level 0 is always open.
    /// </summary>
    public static ScInt[] contestLevelLock = { 1, 5, 10, 15 };

    static int CONTEST_NUM = 4;

    public static event Action<ContestType, int, int> ContestFinished;

    /// <summary>
    /// Indexed [(int)ContestType, level] for the four contests.
    /// </summary>
    public ContestResultData[,] contestResultDataArray;

    public ContestType CurrentContest;
    public ScInt CurrentContestLevel;
    public int CurrentContestResult;
    public bool winBoss;

    /// <summary>
    /// The chosen animals' data, filled by the animal picker. Null means none was chosen.
    /// </summary>
    public List<AnimalSaveData> contestAnimalDatas;
    /// <summary>
    /// Where the chosen animals stand among the garden's animals, which the garden keeps in its
    /// save: the same animals back in the garden.
    /// </summary>
    List<int> contestAnimalIndexes = new List<int>();

    public bool autoMode;
    public bool hasTeacher;

    /// <summary>
    /// Rival rows of the current contest and level; classLevel 0 and 1 are rivals, 2 the hidden
    /// boss and 3 the judge.
    /// </summary>
    List<NPCAnimalData> contestNpcDatas = new List<NPCAnimalData>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            LoadContestResultData();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void Reset()
    {
        LoadContestResultData();
    }

    /// <summary>
    /// Builds an empty results table, for a save that has none.
    /// </summary>
    public void LoadContestResultData()
    {
        contestResultDataArray = new ContestResultData[CONTEST_NUM, contestLevelLock.Length];
        for (int i = 0; i < CONTEST_NUM; i++)
        {
            for (int j = 0; j < contestLevelLock.Length; j++)
            {
                contestResultDataArray[i, j] = new ContestResultData();
            }
        }
    }

    public bool IsCurrentBossClear()
    {
        return contestResultDataArray[(int)CurrentContest, CurrentContestLevel].winBoss;
    }

    /// <summary>
    /// Spends the contest's ticket, saves and loads the contest scene ("loveContest",
    /// "inventContest"...). Without a ticket the contest is not entered.
    /// </summary>
    public void LoadContestScene()
    {
        if (!TicketManager.instance.scheduleTicketData[CurrentContest.ToString()].UseTicket())
        {
            msgPopupUIController.instance.open(TextHelper.GetText("NotEnough_contestTicket"));
            return;
        }
        SkillType skill;
        hasTeacher = Enum.TryParse(CurrentContest.ToString(), out skill) && CageManager.instance.GetAllCageTeacherAnimalStatsBySkill(skill).Length > 0;
        winBoss = false;
        AnimalStat[] garden = CageManager.instance.GetAllCageNormalAnimalStats();
        contestAnimalIndexes = contestAnimalDatas.Select(data => Array.FindIndex(garden, animal => animal.data == data)).ToList();

        GameManager.instance.Save(SaveLoadManager.SaveReason.LoadContestScene);
        SceneManager.LoadScene(CurrentContest.ToString() + "Contest");
    }

    /// <summary>
    /// A weight, gag or invent contest's end: the result photo over the position with the place's
    /// badge, and the "tap to continue" prompt. Only a tap while the prompt is shown counts, so the
    /// garden loads and records once.
    /// </summary>
    public void ShowResult(Vector3 position, string ment)
    {
        SoundManager.instance.PlayFx("fx_result");
        SoundManager.instance.PlayMusic("BGM_result", SoundManager.StartMode.Immediately);
        PictureUIController.instance.Open(position + new Vector3(0, 1.6f, 0));
        PictureUIController.instance.OnFadeOut();
        PictureUIController.instance.SetTitleText(TextHelper.GetText("CONTEST_LEVEL_" + CurrentContestLevel.ToString()) + " " + TextHelper.GetText("CONTEST_" + CurrentContest));
        PictureUIController.instance.SetMentText(ment);
        PictureUIController.instance.badgeUI.SetActive(true);
        PictureUIController.instance.badgeUI.SetBadge(CurrentContestResult - 1);
        MoveNextUIController.instance.AddBtnListener(() =>
        {
            if (MoveNextUIController.instance.moveNextUI.activeSelf)
            {
                MoveNextUIController.instance.Close();
                LoadMainScene();
            }
        });
        MoveNextUIController.instance.Open();
    }

    public void LoadMainScene()
    {
        StartCoroutine(RecordResultInMainScene());
        SceneManager.LoadScene("main");
    }

    /// <summary>
    /// The garden reloads the save made before the contest, so the result is written after the
    /// main scene has started.
    /// </summary>
    IEnumerator RecordResultInMainScene()
    {
        while (SceneManager.GetActiveScene().name != "main")
        {
            yield return null;
        }
        yield return null;

        int level = CurrentContestLevel;
        ContestResultData resultData = contestResultDataArray[(int)CurrentContest, level];
        resultData.entered = true;
        if (CurrentContestResult < resultData.bestScore)
        {
            resultData.bestScore = CurrentContestResult;
        }
        if (winBoss)
        {
            resultData.winBoss = true;
        }

        // The garden's animals are new objects now, in the order of the save.
        AnimalStat[] animals = CageManager.instance.GetAllCageNormalAnimalStats();
        foreach (int index in contestAnimalIndexes)
        {
            ContestRecord record = new ContestRecord();
            record.contestType = CurrentContest;
            record.contestLevel = level;
            record.record = CurrentContestResult;
            animals[index].data.animalRecord.contestRecords.Add(record);
        }
        contestAnimalDatas = null;

        if (ContestFinished != null)
        {
            ContestFinished(CurrentContest, level, CurrentContestResult);
        }
    }

    public void InitContestNpcData(ContestType type, int level)
    {
        List<NPCAnimalData> list;
        if (type == ContestType.weight)
            list = GameDataManager.Instance.gameData.weightContestAnimalList;
        else if (type == ContestType.love)
            list = GameDataManager.Instance.gameData.loveContestAnimalList;
        else if (type == ContestType.gag)
            list = GameDataManager.Instance.gameData.gagContestAnimalList;
        else
            list = GameDataManager.Instance.gameData.inventContestAnimalList;

        contestNpcDatas = list.Where(npc => npc.contestLevel == level).ToList();
    }

    /// <summary>
    /// npcIndex 0 and 1 are rivals, 2 the hidden boss and 3 the judge.
    /// </summary>
    public GameObject SpawnNPCAnimal(int npcIndex, Vector3 pos)
    {
        NPCAnimalData npc = contestNpcDatas.First(row => row.classLevel == npcIndex);

        GameObject animalObj = SpawnAnimal(npc.animalType, pos);
        AnimalStat stat = animalObj.GetComponent<AnimalStat>();
        stat.data.animalType = npc.animalType;
        stat.data.animalName = TextHelper.GetText(npc.strKey);
        stat.SetNPCLevelAndStatWithMainSkill(npc.level);
        // Scores given in the row replace the ones grown from the level.
        if (npc.weight > 0)
            stat.data.weight = npc.weight;
        if (npc.gagScore > 0)
            stat.data.gagScore = npc.gagScore;
        if (npc.loveScore > 0)
            stat.data.loveScore = npc.loveScore;
        if (npc.inventScore > 0)
            stat.data.inventScore = npc.inventScore;
        // The higher the contest, the more of a costume set an NPC wears.
        animalObj.GetComponent<CostumeSet>().SetRandomNPCCostume(npc.animalType, npc.contestLevel / 3f);
        return animalObj;
    }

    public GameObject SpawnUserAnimal(AnimalSaveData data, Vector3 pos)
    {
        GameObject animalObj = SpawnAnimal(data.animalType, pos);
        animalObj.GetComponent<AnimalStat>().data = data;
        animalObj.GetComponent<CostumeSet>().SetCostumePartsByCostumePartSaveData(data.costumeParts);
        return animalObj;
    }

    /// <summary>
    /// The "CH/&lt;type&gt;" prefab with the shared common object, standing still as a contestant.
    /// </summary>
    GameObject SpawnAnimal(AnimalType type, Vector3 pos)
    {
        GameObject animalPrefab = Resources.Load("CH/" + type.ToString()) as GameObject;
        GameObject animalObj = Instantiate(animalPrefab, pos, Quaternion.identity);
        animalObj.GetComponent<AnimalController>().enabled = false;
        animalObj.GetComponent<AnimalStat>().SetSimulateMode(AnimalInviteType.UI);

        GameObject animalCommonObjPrefab = Resources.Load("CH/animalCommonPrefab") as GameObject;
        GameObject animalCommonObject = Instantiate(animalCommonObjPrefab, Vector3.zero, Quaternion.identity);
        animalCommonObject.transform.SetParent(animalObj.transform);
        animalCommonObject.transform.localPosition = Vector3.zero;
        animalObj.GetComponent<AnimalFXrender>().SetAnimalCommonObjectHolder(animalCommonObject.GetComponent<AnimalCommonObjectHolder>());
        return animalObj;
    }
}

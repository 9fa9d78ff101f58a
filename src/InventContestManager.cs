using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one invent contest scene. The player's animal (slot 0) and two rivals invent for
/// CONTEST_TIME seconds while bees fly at the player's animal; each sting costs it a share of its
/// invent score. Rivals are stung at random by their own BumpMark AI and lose a random share.
/// Everyone is then ranked by score and the place goes back to ContestManager.
/// </summary>
public class InventContestManager : MonoBehaviour
{
    public enum Bee_result
    {
        onFlying,
        onAttack,
        sting
    }

    public static InventContestManager instance;

    //0: player, 1-2: rivals
    public Transform[] animalPositions = new Transform[TEAM_NUM];

    public Text timeText;
    public GameObject resultUI;
    public Text resultText;

    static int TEAM_NUM = 3;
    static float CONTEST_TIME = 30f;
    static float RESULT_TIME = 3f;
    static float STING_PENALTY = 0.1f;
    static float RIVAL_RATIO_MIN = 0.7f;

    //------------------------------------------------0LV---1LV---2LV---3LV-
    static float[] static_beeSpawnTime = new float[] { 2.0f, 1.6f, 1.3f, 1.0f };
    static float[] static_beeSpeed = new float[] { 1.2f, 1.0f, 0.9f, 0.8f };

    GameObject[] animalInstances = new GameObject[TEAM_NUM];
    int stingCount;
    bool isPlaying;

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
        resultUI.SetActive(false);
    }

    void OnEnable()
    {
        BeeController.beeState += OnBeeState;
    }

    void OnDisable()
    {
        BeeController.beeState -= OnBeeState;
    }

    void Start()
    {
        StartCoroutine(InventContestSequence());
    }

    int GetLevelIndex()
    {
        return Mathf.Clamp(ContestManager.instance.CurrentContestLevel, 0, static_beeSpawnTime.Length - 1);
    }

    public float GetCurrentLevelBeeSpawnTime()
    {
        return static_beeSpawnTime[GetLevelIndex()];
    }

    public float GetCurrentLevelBeeSpeed()
    {
        return static_beeSpeed[GetLevelIndex()];
    }

    void OnBeeState(Bee_result result)
    {
        if (isPlaying && result == Bee_result.sting)
        {
            stingCount++;
            animalInstances[0].GetComponent<BumpMark>().StartBeeStingAction();
        }
    }

    IEnumerator InventContestSequence()
    {
        ContestManager.instance.InitContestNpcData(ContestType.invent, ContestManager.instance.CurrentContestLevel);

        // With no chosen animal, slot 0 gets a default NPC so the contest can still run.
        if (ContestManager.instance.contestAnimalDatas == null)
        {
            animalInstances[0] = ContestManager.instance.SpawnNPCAnimal(0, animalPositions[0].position);
        }
        else
        {
            animalInstances[0] = ContestManager.instance.SpawnUserAnimal(ContestManager.instance.contestAnimalDatas[0], animalPositions[0].position);
        }
        animalInstances[1] = ContestManager.instance.SpawnNPCAnimal(0, animalPositions[1].position);
        animalInstances[2] = ContestManager.instance.SpawnNPCAnimal(1, animalPositions[2].position);

        for (int i = 0; i < animalInstances.Length; i++)
        {
            animalInstances[i].transform.SetParent(animalPositions[i]);
            animalInstances[i].GetComponent<AnimalMovement>().ToInvent(CONTEST_TIME);
        }

        // BumpMark fetches its components in Start, which runs before the next frame's coroutines.
        yield return null;

        animalInstances[1].GetComponent<BumpMark>().Start_BeeStingAI();
        animalInstances[2].GetComponent<BumpMark>().Start_BeeStingAI();
        stingCount = 0;
        isPlaying = true;
        BeeManager.instance.Start_spawnBees();

        float remainTime = CONTEST_TIME;
        while (remainTime > 0)
        {
            timeText.text = Mathf.CeilToInt(remainTime).ToString();
            yield return null;
            remainTime -= Time.deltaTime;
        }
        timeText.text = "0";

        isPlaying = false;
        BeeManager.instance.Stop_spawnBees();
        animalInstances[1].GetComponent<BumpMark>().End_BeeStingAI();
        animalInstances[2].GetComponent<BumpMark>().End_BeeStingAI();

        float userScore = animalInstances[0].GetComponent<AnimalStat>().data.inventScore * Mathf.Max(0, 1 - STING_PENALTY * stingCount);
        int place = 1;
        for (int i = 1; i < animalInstances.Length; i++)
        {
            if (animalInstances[i].GetComponent<AnimalStat>().data.inventScore * Random.Range(RIVAL_RATIO_MIN, 1f) > userScore)
            {
                place++;
            }
        }

        resultUI.SetActive(true);
        resultText.text = TextHelper.GetText("CONTEST_LEVEL_" + ContestManager.instance.CurrentContestLevel.ToString()) + " " + TextHelper.GetText("CONTEST_invent") + " " + place.ToString();
        yield return new WaitForSeconds(RESULT_TIME);

        ContestManager.instance.winBoss = false;
        ContestManager.instance.CurrentContestResult = place;
        ContestManager.instance.LoadMainScene();
    }
}

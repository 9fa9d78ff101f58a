using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs one invent contest scene. The player's animal (slot 0) and two rivals invent while
/// BEE_NUM bees come at the player's animal; a bee not tapped away stings it. The rivals are stung
/// by their own BumpMark AI. Fewest bump marks wins, the higher invent score on a tie, and the
/// place goes back to ContestManager. The result photo shows it until a tap on "tap to continue".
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

    static int TEAM_NUM = 3;
    static int BEE_NUM = 10;
    // BumpMark invents this long after a sting too.
    static float INVENT_TIME = 100f;

    //------------------------------------------------0LV---1LV---2LV---3LV-
    static float[] static_beeSpawnTime = new float[] { 2.0f, 1.6f, 1.3f, 1.0f };
    static float[] static_beeSpeed = new float[] { 1.2f, 1.0f, 0.9f, 0.8f };

    GameObject[] animalInstances = new GameObject[TEAM_NUM];
    int beeCount;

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

    /// <summary>
    /// Each bee reports once: tapped away (onFlying, onAttack) or sting.
    /// </summary>
    void OnBeeState(Bee_result result)
    {
        if (beeCount >= BEE_NUM)
        {
            return;
        }
        beeCount++;
        if (result == Bee_result.sting)
        {
            animalInstances[0].GetComponent<BumpMark>().StartBeeStingAction();
        }
    }

    IEnumerator InventContestSequence()
    {
        ContestManager contest = ContestManager.instance;
        contest.InitContestNpcData(ContestType.invent, contest.CurrentContestLevel);

        animalInstances[0] = contest.SpawnUserAnimal(contest.contestAnimalDatas[0], animalPositions[0].position);
        animalInstances[1] = contest.SpawnNPCAnimal(0, animalPositions[1].position);
        animalInstances[2] = contest.SpawnNPCAnimal(1, animalPositions[2].position);

        for (int i = 0; i < animalInstances.Length; i++)
        {
            animalInstances[i].transform.SetParent(animalPositions[i]);
            animalInstances[i].GetComponent<AnimalMovement>().ToInvent(INVENT_TIME);
        }

        // BumpMark fetches its components in Start, which runs before the next frame's coroutines.
        yield return null;

        animalInstances[1].GetComponent<BumpMark>().Start_BeeStingAI();
        animalInstances[2].GetComponent<BumpMark>().Start_BeeStingAI();
        BeeManager.instance.Start_spawnBees();
        while (beeCount < BEE_NUM)
        {
            yield return null;
        }
        BeeManager.instance.Stop_spawnBees();
        animalInstances[1].GetComponent<BumpMark>().End_BeeStingAI();
        animalInstances[2].GetComponent<BumpMark>().End_BeeStingAI();

        // OrderBy is stable: on a full tie the player's animal stays ahead.
        GameObject[] ordered = animalInstances
            .OrderBy(animal => animal.GetComponent<BumpMark>().bumpMark.Count(mark => mark.activeSelf))
            .ThenByDescending(animal => (float)animal.GetComponent<AnimalStat>().data.inventScore)
            .ToArray();

        contest.CurrentContestResult = System.Array.IndexOf(ordered, animalInstances[0]) + 1;
        contest.ShowResult(animalInstances[0].transform.position, string.Empty);
    }
}

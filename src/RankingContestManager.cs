using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs a weight or gag contest scene, the plainest one: the chosen animals and the level's two
/// rivals stand in a row and are ranked at once by weight or gagScore. The user's place is the best
/// place among the chosen animals (1-based; a tie goes to the user). The result photo shows it, and
/// a tap on the "tap to continue" prompt returns to the garden, which records it.
/// </summary>
public class RankingContestManager : MonoBehaviour
{
    static int RIVAL_NUM = 2;

    public ContestType contestType;

    void Start()
    {
        ContestManager contest = ContestManager.instance;
        contest.InitContestNpcData(contestType, contest.CurrentContestLevel);

        // The chosen animals first, so a tied rival ranks below them.
        List<AnimalStat> contestants = new List<AnimalStat>();
        List<AnimalSaveData> userDatas = contest.contestAnimalDatas;
        foreach (AnimalSaveData data in userDatas)
        {
            contestants.Add(contest.SpawnUserAnimal(data, Position(contestants.Count)).GetComponent<AnimalStat>());
        }
        for (int i = 0; i < RIVAL_NUM; i++)
        {
            contestants.Add(contest.SpawnNPCAnimal(i, Position(contestants.Count)).GetComponent<AnimalStat>());
        }

        List<AnimalStat> ranked = contestants.OrderByDescending(Score).ToList();
        AnimalStat best = ranked.First(stat => userDatas.Contains(stat.data));
        int place = ranked.IndexOf(best) + 1;
        contest.CurrentContestResult = place;

        string ment = string.Empty;
        for (int i = 0; i < ranked.Count; i++)
        {
            ment += (i + 1) + ". " + ranked[i].data.animalName + " " + Score(ranked[i]).ToString("0.#") + "\n";
        }

        contest.ShowResult(best.transform.position, ment.TrimEnd('\n'));
    }

    float Score(AnimalStat stat)
    {
        return contestType == ContestType.weight ? stat.data.weight : stat.data.gagScore;
    }

    static Vector3 Position(int slot)
    {
        return new Vector3(2f * slot - 3f, 0, 0);
    }
}

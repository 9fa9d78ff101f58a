/// <summary>
/// Builds the "gagContest" scene: the weight contest's plain scene, with RankingContestManager
/// ranking by gagScore.
/// </summary>
public class GagContestScene
{
    public static void Build()
    {
        WeightContestScene.BuildRankingContest("GagContest", ContestType.gag);
    }
}

/*
 * Tracks a four-week, seven-day daily reward calendar and hands out the current day's reward. The
 * first instance becomes the shared instance. While enabled it listens for the 6 AM event, which
 * clears the received flag and moves the day and week forward. GiveTodayReward reads the calendar
 * at the current week and day, builds a RewardBox from the reward box table or from hard-coded
 * cases, and passes it to the reward UI. A separate method builds a fixed holiday reward box.
 */
using System;
using System.Linq;
using UnityEngine;

using CodeStage.AntiCheat.Storage;

/********************************************************/
//매일 금화, 주화, 다식, 초대권, 코스튬 1~2개를 지급
/********************************************************/
public class DailyRewardManager : MonoBehaviour {
    //싱글톤
    public static DailyRewardManager instance = null;

    /// <summary>
    /// Shown inverted as the alarm on the daily reward UI: false means a reward is waiting.
    /// </summary>
    public bool recievedDailyReward = false;
    /// <summary>
    /// Indexed as [week, day], giving 4 rows of 7 entries; currentWeek must stay below 4 and
    /// currentDay below 7.
    /// </summary>
    public DailyRewardData[,] DailyRewardArray = new DailyRewardData[,]
    {
        //1주차
        {new DailyRewardData("dailyReward_gold1000", "gold_s", 1000),
        new DailyRewardData("dailyReward_carrotCookie", "carrot_cookie", 3),
        new DailyRewardData("dailyReward_gem30", "gem_s", 30),
        new DailyRewardData("dailyReward_randomCard10", "ads_card", 10),
        new DailyRewardData("dailyReward_gold1500", "gold_s", 1500),
        new DailyRewardData("dailyReward_strawberryCookie", "strawberry_cookie", 3),
        new DailyRewardData("dailyReward_inviteArmadillo", "armadillo", 1)},

        //2주차
        {new DailyRewardData("dailyReward_gold1000", "gold_s", 1000),
        new DailyRewardData("dailyReward_randomCard10", "ads_card", 10),
        new DailyRewardData("dailyReward_gold1500", "gold_s", 1500),
        new DailyRewardData("dailyReward_sandGlass1", "sandglass_s", 1),
        new DailyRewardData("dailyReward_randomDessert", "luxurySnackSet", 3),
        new DailyRewardData("dailyReward_gold2000", "gold_s", 2000),
        new DailyRewardData("dailyReward_gem100", "gem_l", 100)},

        //3주차
        {new DailyRewardData("dailyReward_gold1000", "gold_s", 1000),
        new DailyRewardData("dailyReward_randomCard10", "ads_card", 10),
        new DailyRewardData("dailyReward_gold1500", "gold_s", 1500),
        new DailyRewardData("dailyReward_gem30", "gem_s", 30),
        new DailyRewardData("dailyReward_gold2000", "gold_s", 2000),
        new DailyRewardData("dailyReward_randomDessert", "luxurySnackSet", 3),
        new DailyRewardData("dailyReward_randomCard30", "ads_card", 30)},

         //4주차
        {new DailyRewardData("dailyReward_gold1000", "gold_s", 1000),
        new DailyRewardData("dailyReward_randomDessert", "luxurySnackSet", 3),
        new DailyRewardData("dailyReward_gold1500", "gold_s", 1500),
        new DailyRewardData("dailyReward_randomCard10", "ads_card", 10),
        new DailyRewardData("dailyReward_gold2000", "gold_s", 2000),
        new DailyRewardData("dailyReward_gem30", "gem_s", 30),
        new DailyRewardData("dailyReward_costume2", "costume_small", 2)}
    };
    public ScInt currentWeek = 0;
    public ScInt currentDay = 0;

    private void Awake()
    {
        // A second copy destroys only this component, not its GameObject.
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(this);
    }

    private void OnEnable()
    {
        // Unsubscribing in OnDisable keeps a disabled manager from advancing the day.
        TimeChecker.am6Event += CheckAndMoveCurrentDay;
    }
    private void OnDisable()
    {
        TimeChecker.am6Event -= CheckAndMoveCurrentDay;
    }

    // Use this for initialization
    void Start () {
        Debug.Log(DailyRewardArray.ToString());
    }

    public void GiveTodayReward(System.Action closeAfterFunc)
    {
        string todayRewardKey = DailyRewardArray[currentWeek, currentDay].rewardBoxKey;
        // The flag and alarm are updated before the box is built, so they change even if a later
        // lookup fails.
        recievedDailyReward = true;
        DailyRewardUIContoller.instance.SetAlam(!recievedDailyReward);

        RewardBox todayReward = new RewardBox();

        //보상상자 테이블에 있는 경우
        if (GameDataManager.Instance.gameData.rewardBoxTable.ContainsKey(todayRewardKey))
        {
            todayReward = GameDataManager.Instance.gameData.rewardBoxTable[todayRewardKey];
        }

        //하드코딩으로 준비
        else if (todayRewardKey == "dailyReward_carrotCookie")
        {
            todayReward.snack.Add("carrot_cookie", 3);
        }
        else if (todayRewardKey == "dailyReward_strawberryCookie")
        {
            todayReward.snack.Add("strawberry_cookie", 3);
        }
        else if (todayRewardKey == "dailyReward_randomDessert")
        {
            // Three draws with replacement: drawing the same snack twice gives a count of 2 for
            // it, so the counts always add up to 3.
            for (int i = 0; i < 3; i++)
            {
                int t_Index = UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.snackTable.Count);
                var temp = GameDataManager.Instance.gameData.snackTable.ElementAt(t_Index);
                if (todayReward.snack.ContainsKey(temp.Key))
                {
                    todayReward.snack[temp.Key]++;
                }
                else
                {
                    todayReward.snack.Add(temp.Key, 1);
                }
            }
        }
        else if (todayRewardKey == "dailyReward_costume2")
        {
            // This replaces the empty box created above.
            todayReward = CostumeHelper.MakeRandomCostumePartsBox(2);
        }

        // A key that matches neither the table nor any branch still renders, with an empty
        // RewardBox.
        RewardBoxRenderUIController.instance.StartRenderReward(todayReward, closeAfterFunc);
    }

    public void CheckAndMoveCurrentDay()
    {
        // Days do not advance until the whole tutorial is finished.
        if (TutorialManager.instance.finished_wholeTutorial == true)
        {
            recievedDailyReward = false;
            DailyRewardUIContoller.instance.SetAlam(!recievedDailyReward);

            currentDay++;
            // Example: week 3, day 6 becomes day 0 of week 4, which then becomes week 1.
            if (currentDay >= 7)
            {
                currentDay = 0;
                currentWeek++;
                if (currentWeek >= 4)
                {
                    // After the wrap, the cycle returns to week index 1, so week index 0 is only
                    // reached before the first wrap.
                    currentWeek = 1;
                }
            }
        }
    }
    
    public RewardBox MakeEvent_Xmas_RewardBox()
    {
        RewardBox t_evBox = new RewardBox();
        t_evBox.envObject.Add("x-masTree", 1);
        t_evBox.envObject.Add("x-masBox", 1);
        t_evBox.envObject.Add("snowbear", 1);

        string t_costume = "rudolph_headband";
        // Keys take the form name#colorIndex, where the index is random from 0 to one less than
        // that part's number of color codes.
        string t_costumeKey = t_costume +"#"+ UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[t_costume].colorCode.Length);
        // Dictionary Add throws on a repeated key, so each part name here must be distinct.
        t_evBox.costumeParts.Add(t_costumeKey , 1);

        t_costume = "rudolph_antler";
        t_costumeKey = t_costume + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[t_costume].colorCode.Length);
        t_evBox.costumeParts.Add(t_costumeKey, 1);

        t_costume = "rudolph_twinklepoint";
        t_costumeKey = t_costume + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[t_costume].colorCode.Length);
        t_evBox.costumeParts.Add(t_costumeKey, 1);

        t_costume = "rudolph_muffler";
        t_costumeKey = t_costume + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[t_costume].colorCode.Length);
        t_evBox.costumeParts.Add(t_costumeKey, 1);

        t_evBox.specialInvitecard.Add(AnimalType.fox, 1);  

        return t_evBox;
    }
}

/// <summary>
/// One calendar slot: the reward box key that GiveTodayReward looks up, plus a sprite name and a
/// count stored alongside it.
/// </summary>
public class DailyRewardData
{
    public string rewardBoxKey;
    public string sprite;
    public int num;

    public DailyRewardData(string rewardBoxKey,string sprite,int num)
    {
        this.rewardBoxKey = rewardBoxKey;
        this.sprite = sprite;
        this.num = num;
    }
}

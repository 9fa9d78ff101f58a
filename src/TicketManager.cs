/*
 * Keeps the ticket counts that gate schedule picks and rewarded ads, as two dictionaries of
 * TicketData keyed by name. A coroutine started in Start calls CheckEnableTicket on every entry
 * once a second. That call refills entries whose regeneration time has passed and recomputes
 * whether each entry can be used. Init chooses between a tutorial table and a normal table
 * depending on TutorialManager, and Reset and ResetToNormalSchedule rebuild a table and then reset
 * its counts and regeneration times. A month change from ScheduleManager refills every schedule
 * entry except moveNextMonth, and TicketData holds one entry's count, cooldown and refill rule.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 스케줄표 선정에 필요한 티켓수 표기
/// </summary>
public class TicketManager : MonoBehaviour {

    public static TicketManager instance = null;

    /// <summary>
    /// Keyed by explore, the contest type names and moveNextMonth. Each init method replaces the
    /// whole dictionary rather than editing it.
    /// </summary>
    public Dictionary<string, TicketData> scheduleTicketData;
    /// <summary>
    /// Keyed by the rewarded-ad type names plus LetterFromGraduate.
    /// </summary>
    public Dictionary<string, TicketData> adsTicketData;

    IEnumerator CheckTimeCoroutine;

    void Awake() {
        //인스턴스 생성
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(this);
        }
        // The coroutine is created here and started in Start, where it then repeats once per
        // second.
        CheckTimeCoroutine = CheckTime();
    }

    /// <summary>
    /// Only builds the table. Counts start full from the constructor, and regeneration and open
    /// times keep their defaults until a reset sets them.
    /// </summary>
    public void Init()
    {
        //튜토리얼을 끝내지 않았다면 튜토리얼용 티켓시스템으로, 아니면 일반 티켓 시스템으로 
        if (!TutorialManager.instance.finished_scheduleTutorial)
        {
            Init_tutorialTickets();

        }
        else
        {
            Init_normalScheduleTickets();

        }
    }

    // Use this for initialization
    void Start() {
        StartCoroutine(CheckTimeCoroutine);
    }

    public void Reset()
    {
        // Rebuilds the tutorial table, then ResetScheduleTicket and ResetAdsTicket fill every
        // count and set the first regeneration times, which fresh entries lack. The ads reset also
        // refills the LetterFromGraduate ticket spent during the build.
        Init_tutorialTickets();
        ResetScheduleTicket();
        ResetAdsTicket();
    }
    public void ResetToNormalSchedule()
    {
        // Takes the same steps as Reset, but with the normal table.
        Init_normalScheduleTickets();
        ResetScheduleTicket();
        ResetAdsTicket();
    }

    void Init_tutorialTickets()
    {
        // Tutorial schedule entries use RegenType.none, so they never refill by time, only through
        // resets, a month change or AddTicket. Each contest allows one use with no cooldown, and
        // explore allows two uses 60 seconds apart.
        scheduleTicketData = new Dictionary<string, TicketData>();

        scheduleTicketData.Add("explore", new TicketData(2, 60, TicketData.RegenType.none)); // 60 sec
        scheduleTicketData.Add(ContestType.love.ToString(), new TicketData(1, 0, TicketData.RegenType.none));
        scheduleTicketData.Add(ContestType.weight.ToString(), new TicketData(1, 0, TicketData.RegenType.none)); // fixed. 컨테스트 는  1회 
        scheduleTicketData.Add(ContestType.gag.ToString(), new TicketData(1, 0, TicketData.RegenType.none));
        scheduleTicketData.Add(ContestType.invent.ToString(), new TicketData(1, 0, TicketData.RegenType.none));
        scheduleTicketData.Add("moveNextMonth", new TicketData(1, 0, TicketData.RegenType.dailyMorning));

        // The ad entries are identical in the tutorial and normal tables.
        adsTicketData = new Dictionary<string, TicketData>();
        adsTicketData.Add(RewardedAdType.weight.ToString(), new TicketData(3, 60, TicketData.RegenType.dailyMorning));
        adsTicketData.Add(RewardedAdType.gag.ToString(), new TicketData(3, 60, TicketData.RegenType.dailyMorning));
        adsTicketData.Add(RewardedAdType.love.ToString(), new TicketData(3, 60, TicketData.RegenType.dailyMorning));
        adsTicketData.Add(RewardedAdType.invent.ToString(), new TicketData(3, 60, TicketData.RegenType.dailyMorning));
        adsTicketData.Add(RewardedAdType.add_exploreTicket.ToString(), new TicketData(5, 50, TicketData.RegenType.dailyMorning));
        adsTicketData.Add(RewardedAdType.food.ToString(), new TicketData(4, 1, TicketData.RegenType.dailyMorning)); // 각 한번씩으로 제한이므로. 그냥 넉넉하게 줌
        adsTicketData.Add(RewardedAdType.freeCard.ToString(), new TicketData(1, 0, TicketData.RegenType.daily_12h));
        adsTicketData.Add(RewardedAdType.freeCostume.ToString(), new TicketData(1, 0, TicketData.RegenType.after2dayMorning));
        adsTicketData.Add("LetterFromGraduate", new TicketData(1, 0, TicketData.RegenType.daily_18h));
        // Runs UseTicket once on the fresh letter entry. When it succeeds, the single ticket is
        // spent and the entry waits for its 18:00 refill.
        adsTicketData["LetterFromGraduate"].UseTicket();
    }


    void Init_normalScheduleTickets()
    {

        scheduleTicketData = new Dictionary<string, TicketData>();

        // Normal schedule entries refill at 12:00 and 18:00 through twoTimesInSameDay, with a 60
        // second cooldown between uses. moveNextMonth refills each morning instead.
        scheduleTicketData.Add("explore", new TicketData(2, 60, TicketData.RegenType.twoTimesInSameDay)); // 60 sec 12시,18시 
        scheduleTicketData.Add(ContestType.love.ToString(), new TicketData(1, 60, TicketData.RegenType.twoTimesInSameDay));
        scheduleTicketData.Add(ContestType.weight.ToString(), new TicketData(1, 60, TicketData.RegenType.twoTimesInSameDay)); // fixed. 컨테스트 는  1회 
        scheduleTicketData.Add(ContestType.gag.ToString(), new TicketData(1, 60, TicketData.RegenType.twoTimesInSameDay));
        scheduleTicketData.Add(ContestType.invent.ToString(), new TicketData(1, 60, TicketData.RegenType.twoTimesInSameDay));
        scheduleTicketData.Add("moveNextMonth", new TicketData(1, 0, TicketData.RegenType.dailyMorning));

        adsTicketData = new Dictionary<string, TicketData>();
        adsTicketData.Add(RewardedAdType.weight.ToString(), new TicketData(3, 60, TicketData.RegenType.dailyMorning));
        adsTicketData.Add(RewardedAdType.gag.ToString(), new TicketData(3, 60, TicketData.RegenType.dailyMorning));
        adsTicketData.Add(RewardedAdType.love.ToString(), new TicketData(3, 60, TicketData.RegenType.dailyMorning));
        adsTicketData.Add(RewardedAdType.invent.ToString(), new TicketData(3, 60, TicketData.RegenType.dailyMorning));
        adsTicketData.Add(RewardedAdType.add_exploreTicket.ToString(), new TicketData(5, 50, TicketData.RegenType.dailyMorning));
        adsTicketData.Add(RewardedAdType.food.ToString(), new TicketData(4, 1, TicketData.RegenType.dailyMorning)); // 각 한번씩으로 제한이므로. 그냥 넉넉하게 줌
        adsTicketData.Add(RewardedAdType.freeCard.ToString(), new TicketData(1, 0, TicketData.RegenType.daily_12h));
        adsTicketData.Add(RewardedAdType.freeCostume.ToString(), new TicketData(1, 0, TicketData.RegenType.after2dayMorning));
        adsTicketData.Add("LetterFromGraduate", new TicketData(1, 0, TicketData.RegenType.daily_18h));
        adsTicketData["LetterFromGraduate"].UseTicket();
    }


    void OnEnable()
    {
        ScheduleManager.monthChanged += OnMonthChanged;
    }

    void OnDisable()
    {
        ScheduleManager.monthChanged -= OnMonthChanged;
    }

    public void OnMonthChanged(int month)
    {
        ResetNormalTicket();
    }
    /// <summary>
    /// Refills every schedule entry except moveNextMonth to its maximum and sets a new regeneration
    /// time, the same work as ResetScheduleTicket.
    /// </summary>
    public void ResetNormalTicket()
    {
        foreach (KeyValuePair<string, TicketData> ticketData in scheduleTicketData)
        {
            if (ticketData.Key != "moveNextMonth")
            {
                ticketData.Value.ResetTicket();

            }
        }
    }

    public void ResetScheduleTicket()
    {
        foreach (KeyValuePair<string, TicketData> ticketData in scheduleTicketData)
        {
            if (ticketData.Key != "moveNextMonth")
            {
                ticketData.Value.ResetTicket();
            }
        }
    }

    /// <summary>
    /// Adds tickets without a cap. If the count reaches five or more, it logs an error with the
    /// shop selection and the selected ad, but the tickets are kept either way. A contest key
    /// missing from the dictionary makes the indexer throw KeyNotFoundException.
    /// </summary>
    public void Add_ContestTickets(ContestType contestType, int num)
    {
        bool isError = false;

        scheduleTicketData[contestType.ToString()].AddTicket(num);

        if (scheduleTicketData[contestType.ToString()].currentRemainTicket >= 5)
        {
            isError = true;
        }

        if (isError)
        {
            string selectedShopItem_str;
            // A null selection is written as the text null so the log line can still be built.
            if (ShopUIController.instance.selectedShopItem == null)
            {
                selectedShopItem_str = "null";
            }
            else
            {
                selectedShopItem_str = ShopUIController.instance.selectedShopItem.ToString();
            }

            string debugText = "Add_ContestTickets:Too ManyContestTicketsTicket!!!   ShopUIController.instance.selectedShopItem:" + selectedShopItem_str + "currentSelectedAds: " + ShopUIController.instance.currentSelectedAds.ToString();
            Debug.LogError(debugText);
        }
    }


    public void Add_ExploreTickets(int num)
    {
        scheduleTicketData["explore"].AddTicket(num);
    }


    /// <summary>
    /// Covers every ad entry, including LetterFromGraduate, with no exclusion.
    /// </summary>
    public void ResetAdsTicket()
    {
        foreach (KeyValuePair<string, TicketData> ticketData in adsTicketData)
        {
            ticketData.Value.ResetTicket();
        }
    }

    /// <summary>
    /// Empties every schedule entry except moveNextMonth and starts each one's cooldown.
    /// </summary>
    public void UseAllTicket_schedule()
    {
        foreach (KeyValuePair<string, TicketData> ticketData in scheduleTicketData)
        {
            if (ticketData.Key != "moveNextMonth")
            {
                ticketData.Value.UseAllTicket();
            }
        }
    }

    public void UseAllTicket_ads()
    {
        foreach (KeyValuePair<string, TicketData> ticketData in adsTicketData)
        {
            ticketData.Value.UseAllTicket();
        }
    }


    public void CheckEnalbleTickets()
    {

        foreach (KeyValuePair<string, TicketData> ticketData in scheduleTicketData)
        {
            ticketData.Value.CheckEnableTicket();
        }

        foreach (KeyValuePair<string, TicketData> ticketData in adsTicketData)
        {
            ticketData.Value.CheckEnableTicket();
        }
    }


    /// <summary>
    /// Runs CheckEnalbleTickets at once and then every second, so refills and the ends of cooldowns
    /// show up within about a second.
    /// </summary>
    IEnumerator CheckTime()
    {
        while (true)
        {
            CheckEnalbleTickets();
            yield return new WaitForSeconds(1f);
        }
    }
}

[System.Serializable]
public class TicketData
{
    /// <summary>
    /// Labels the next refill moment and is set by SetNextRegenTime alongside nextTicketRegenTime.
    /// The value none marks an entry with no upcoming timed refill.
    /// </summary>
    public enum RegenTimeDescription
    {
        am6,
        am12,
        pm6,
        none,
        after2DayAm6
    }

    /// <summary>
    /// The refill rule read by SetNextRegenTime and CheckEnableTicket. The rules are: twice a day
    /// at 12:00 and 18:00, daily at 06:00, never, at the second 06:00 from now, daily at 18:00, or
    /// daily at 12:00.
    /// </summary>
    public enum RegenType {
        twoTimesInSameDay,
        dailyMorning, //매일 6시
        none,
        after2dayMorning,
        daily_18h,
        daily_12h
    }

    public ScInt maxTicket; 
    public ScInt currentRemainTicket;
    /// <summary>
    /// The cooldown in seconds between two uses; each use moves nextTicketOpenTime this far ahead.
    /// </summary>
    public ScInt ticketIntervalWaitTime;
    /// <summary>
    /// CheckEnableTicket recomputes this from the remaining count and the open time; true needs
    /// both a remaining ticket and a passed open time.
    /// </summary>
    public bool isEnable = false;
    /// <summary>
    /// The earliest moment the next use is allowed; each use pushes it forward by the cooldown.
    /// </summary>
    public System.DateTime nextTicketOpenTime;
    /// <summary>
    /// The moment at which CheckEnableTicket next refills the count.
    /// </summary>
    public System.DateTime nextTicketRegenTime;

    public RegenType regenType;
    public RegenTimeDescription nextRegenTimeDesc;


    public TicketData() {

    }

    /// <summary>
    /// The entry starts full, with the remaining count equal to the maximum. The regeneration time
    /// stays unset until a reset or refill calls SetNextRegenTime.
    /// </summary>
    public TicketData(int maxTicketnum, int ticketWaitTime, RegenType regenType)
    {
        maxTicket = maxTicketnum;
        ticketIntervalWaitTime = ticketWaitTime;
        currentRemainTicket = maxTicketnum;
        this.regenType = regenType;
    }

    //티켓 리셋
    public void ResetTicket()
    {
        // Unlike RegenTicket, this sets the count to the maximum even when more were stored, and
        // it opens the entry immediately.
        currentRemainTicket = maxTicket;
        isEnable = true;
        nextTicketOpenTime = System.DateTime.Now;

        SetNextRegenTime();
    }

    public void RegenTicket()
    {
        // Max keeps any surplus from AddTicket. For example, 5 remaining with a maximum of 2 stays
        // 5, while 0 remaining becomes 2.
        currentRemainTicket = Mathf.Max(currentRemainTicket, maxTicket);
        isEnable = true;
        nextTicketOpenTime = System.DateTime.Now;

        SetNextRegenTime();
    }

    //남은 티켓사용
    public void UseAllTicket()
    {
        // Empties the entry and starts the cooldown. The regeneration time is left unchanged, so
        // the next refill still follows its schedule.
        currentRemainTicket = 0;
        isEnable = false;
        nextTicketOpenTime = System.DateTime.Now.AddSeconds(ticketIntervalWaitTime);
    }


    //티켓 생성 시간 남은 시간
    public int GetRemainIntervalTime()
    {
        // The result is negative once the open time has passed; an open time 20 seconds ago gives
        // -20.
        int result = (int)((nextTicketOpenTime - System.DateTime.Now).TotalSeconds);
        return result;
    }


    public int GetRemainRegenTime()
    {
        int result = (int)((nextTicketRegenTime - System.DateTime.Now).TotalSeconds);
        return result;
    }

    /// <summary>
    /// Each branch builds the time from a date at a fixed hour, moving one or more days forward
    /// when that hour has passed. For example, dailyMorning at 05:00 gives 06:00 today, and at
    /// 07:00 it gives 06:00 tomorrow.
    /// </summary>
    public void SetNextRegenTime()
    {
        if (regenType == RegenType.dailyMorning)
        {
            if (System.DateTime.Now.Hour < 6)
            {
                nextTicketRegenTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 6, 0, 0);
                nextRegenTimeDesc = RegenTimeDescription.am6;
            }
            else
            {
                nextTicketRegenTime = System.DateTime.Now.AddDays(1);
                nextTicketRegenTime = new System.DateTime(nextTicketRegenTime.Year, nextTicketRegenTime.Month, nextTicketRegenTime.Day, 6, 0, 0);
            }
            nextRegenTimeDesc = RegenTimeDescription.am6;
        }
        else if (regenType == RegenType.after2dayMorning)
        {
            if (System.DateTime.Now.Hour < 6)
            {
                nextTicketRegenTime = System.DateTime.Now.AddDays(1);
                nextTicketRegenTime = new System.DateTime(nextTicketRegenTime.Year, nextTicketRegenTime.Month, nextTicketRegenTime.Day, 6, 0, 0);
            }
            else
            {
                // From 06:00 on, the refill lands two days ahead: a reset at 09:00 refills at
                // 06:00 on the morning after next. Before 06:00, the refill is the next day's
                // 06:00.
                nextTicketRegenTime = System.DateTime.Now.AddDays(2);
                nextTicketRegenTime = new System.DateTime(nextTicketRegenTime.Year, nextTicketRegenTime.Month, nextTicketRegenTime.Day, 6, 0, 0);
            }
            nextRegenTimeDesc = RegenTimeDescription.after2DayAm6;

        }
        else if (regenType == RegenType.twoTimesInSameDay)
        {
            // Before noon the refill is at 12:00, and before 18:00 it is at 18:00. Later in the
            // evening, no timed refill is scheduled for today.
            if (System.DateTime.Now.Hour < 12)
            {
                nextTicketRegenTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 12, 0, 0);
                nextRegenTimeDesc = RegenTimeDescription.am12;
            }
            else if (System.DateTime.Now.Hour < 18)
            {
                nextTicketRegenTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 18, 0, 0);
                nextRegenTimeDesc = RegenTimeDescription.pm6;
            }
            else
            {
                // After 18:00 the time is pushed far ahead with the description none.
                // CheckEnableTicket then does not refill this entry until a reset sets a new time.
                nextTicketRegenTime = System.DateTime.Now.AddDays(1000);
                nextTicketRegenTime = new System.DateTime(nextTicketRegenTime.Year, nextTicketRegenTime.Month, nextTicketRegenTime.Day, 6, 0, 0);
                nextRegenTimeDesc = RegenTimeDescription.none;
            }
        }
        else if (regenType == RegenType.daily_12h)
        {
            if (System.DateTime.Now.Hour < 12)
            {
                nextTicketRegenTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 12, 0, 0);
                nextRegenTimeDesc = RegenTimeDescription.am12;
            }
            else
            {
                nextTicketRegenTime = System.DateTime.Now.AddDays(1);
                nextTicketRegenTime = new System.DateTime(nextTicketRegenTime.Year, nextTicketRegenTime.Month, nextTicketRegenTime.Day, 12, 0, 0);
            }
            nextRegenTimeDesc = RegenTimeDescription.am12;
        }
        else if (regenType == RegenType.daily_18h)
        {
            if (System.DateTime.Now.Hour < 18)
            {
                nextTicketRegenTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 18, 0, 0);
                nextRegenTimeDesc = RegenTimeDescription.pm6;
            }
            else
            {
                nextTicketRegenTime = System.DateTime.Now.AddDays(1);
                nextTicketRegenTime = new System.DateTime(nextTicketRegenTime.Year, nextTicketRegenTime.Month, nextTicketRegenTime.Day, 18, 0, 0);
            }
            nextRegenTimeDesc = RegenTimeDescription.pm6;

        }
        else if (regenType == RegenType.none)
        {
            nextTicketRegenTime = new System.DateTime(3000, 1, 1, 0, 0, 0);
            nextRegenTimeDesc = RegenTimeDescription.none;
        }



    }

    //티켓의 충전비율 
    public float GetGaugeRatio()
    {
        // Shows how far the cooldown has run: 1 minus the remaining seconds over the cooldown. A
        // cooldown of 60 with 15 seconds left gives 0.75, and an entry with no tickets left gives
        // 0.
        float jaugeRatio = 0;
        if (currentRemainTicket > 0)
        {
            //같은 쿨타임안에 여러번 사용했을때 체크 한다.
            jaugeRatio = 1f - (float)GetRemainIntervalTime() / ticketIntervalWaitTime;
        }
        else
        {
            jaugeRatio = 0f;
        }

        return jaugeRatio;
    }

    public bool CheckEnableTicket()
    {
        // Each timed rule refills once its regeneration time is reached. RegenTicket then sets the
        // next time, so one check refills at most once.
        if (regenType == RegenType.dailyMorning)
        {
            if (GetRemainRegenTime() <= 0)
            {
                RegenTicket();
            }
        }
        else if (regenType == RegenType.after2dayMorning)
        {
            if (GetRemainRegenTime() <= 0)
            {
                RegenTicket();
            }
        }
        else if (regenType == RegenType.twoTimesInSameDay)
        {
            if (GetRemainRegenTime() <= 0)
            {
                // Regenerates only if the missed regen time fell today, or on the previous day
                // while the hour is 6 or earlier.
                if (nextTicketRegenTime.Date == System.DateTime.Now.Date)
                {
                    RegenTicket();
                }
                else if (nextTicketRegenTime.Date.AddDays(1) == System.DateTime.Now.Date) // 날짜만 다르다,,,
                {
                    // For example, if the 18:00 refill was missed and the check runs at 05:30 the
                    // next day, the entry refills; at 09:00 that day it does not.
                    if (System.DateTime.Now.Hour <= 6)
                    {
                        RegenTicket();
                    }
                }
            }
        }
        else if (regenType == RegenType.daily_18h)
        {
            if (GetRemainRegenTime() <= 0)
            {
                RegenTicket();
            }
        }
        else if (regenType == RegenType.daily_12h)
        {
            if (GetRemainRegenTime() <= 0)
            {
                RegenTicket();
            }
        }

        // The entry is usable only when the cooldown has ended and a ticket remains, whatever the
        // refill above did.
        if(System.DateTime.Now >= nextTicketOpenTime && currentRemainTicket > 0)
        {
            isEnable = true;
        }
        else
        {
            isEnable = false;
        }

        //isEnable 는 쿨타임에 의존,
        return isEnable;
    }

    public bool UseTicket()
    {
        // Checking first applies any due refill, so a use made just after the refill time spends
        // one of the new tickets.
        if (CheckEnableTicket())
        {
            currentRemainTicket--;
            isEnable = false;
            // Each use restarts the cooldown; with a zero cooldown, the next use is allowed at
            // once.
            nextTicketOpenTime = System.DateTime.Now.AddSeconds(ticketIntervalWaitTime);
            return true;
        }

        return false;
    }

    public void AddTicket(int num)
    {
        // There is no upper bound, so the count may exceed maxTicket, and RegenTicket keeps such a
        // surplus.
        currentRemainTicket += num;
    }
}

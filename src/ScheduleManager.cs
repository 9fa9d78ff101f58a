/*
 * Keeps the in-game calendar and answers questions about meal times on the real clock. The
 * singleton holds a year and a 0-based month index. Start fills the twelve-entry month table with
 * the tutorial or the normal layout, depending on TutorialManager. Reset rewinds to year 1, index
 * 2, with the tutorial layout. MoveToNextMonth advances the month, raises monthChanged and starts
 * ScreenEffectManager's fade, whose fade-in later calls OnSeasonChanged so season listeners hear
 * the new season. The meal methods map the hour of a DateTime to MealTime bands and to the 11:00,
 * 15:00 and 21:00 cutoffs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ScheduleManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; ScreenEffectManager reaches the calendar through it.
    /// </summary>
    public static ScheduleManager instance = null;

    [HideInInspector] public ScInt currentYear;
    /// <summary>
    /// 0-based month index, kept in 0..11 by MoveToNextMonth; GetCurrentSeason adds 1 before
    /// mapping it to a season.
    /// </summary>
    [HideInInspector] public ScInt currentMonthIndex;
    /// <summary>
    /// Cleared on every month change and by Reset.
    /// </summary>
    public bool currentMonthGraduationFinished = false;

    /// <summary>
    /// Twelve entries, indices 0 to 11. Each Init method replaces every entry with a fresh
    /// ScheduleData before configuring it.
    /// </summary>
    public ScheduleData[] monthlyScheduleData = new ScheduleData[12];

    /// <summary>
    /// Raised with the new 0-based month index, after the index and year have been updated.
    /// </summary>
    public static event System.Action<int> monthChanged;
    /// <summary>
    /// Listeners get the season and a fade time: DEFAULT_SEASON_FADETIME from OnSeasonChanged,
    /// float.Epsilon from SetSeason.
    /// </summary>
    public static event System.Action<SeasonType, float> seasonChangeEvent;

    static float DEFAULT_SEASON_FADETIME = 3;

    void Awake()
    {
        //////singleton ..

        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // A second copy removes only this component, not its GameObject, and instance keeps
            // pointing at the first.
            Destroy(this);
        }
    }

    private void Start()
    {
        // Start runs after every Awake, so TutorialManager.instance must already be assigned here;
        // this choice decides which month layout is loaded.
        if (TutorialManager.instance.finished_wholeTutorial == false)
        {
            Init_TutorialSchedule();
        }
        else
        {
            Init_NormalSchedule();
        }
    }

    public MealTime GetCurrentMealTime()
    {
        return GetMealTime(System.DateTime.Now);
    }

    /// <summary>
    /// Bands by hour only, ignoring minutes: 0-7 before_breakfast, 8-10 breakfast, 11
    /// after_breakfast, 12-14 lunch, 15-17 after_lunch, 18-20 dinner, 21-23 after_dinner. Branches
    /// are tested in order, so hour 14 matches the lunch test first and returns lunch.
    /// </summary>
    public MealTime GetMealTime(System.DateTime dateTime)
    {
        int time = dateTime.Hour;
        if (0 <= time && time < 8)
        {
            return MealTime.before_breakfast;
        }
        else if (8 <= time && time < 11)
        {
            return MealTime.breakfast;
        }
        else if (11 <= time && time < 12)
        {
            return MealTime.after_breakfast;
        }
        else if (12 <= time && time < 15)
        {
            return MealTime.lunch;
        }
        else if (14 <= time && time < 18)
        {
            return MealTime.after_lunch;
        }
        else if (18 <= time && time < 21)
        {
            return MealTime.dinner;
        }
        else
        {
            return MealTime.after_dinner;
        }
    }

    /// <summary>
    /// Counts the meals still ahead today by hour: 0-10 gives 3, 11-14 gives 2, 15-20 gives 1,
    /// 21-23 gives 0. These are the same 11, 15 and 21 cutoffs the next-meal methods return.
    /// Example: 13:40 has hour 13, so the result is 2.
    /// </summary>
    public int GetTodayLeftMealTime(System.DateTime dateTime)
    {
        int time = dateTime.Hour;

        if (0 <= time && time < 11)
        {
            return 3;
        }
        else if (11 <= time && time < 15)
        {
            return 2;
        }
        else if (14 <= time && time < 21)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Reads the device clock; the evening and early-morning bands both point to breakfast.
    /// </summary>
    public MealTime GetNextMealTime()
    {
        MealTime mealTime = GetCurrentMealTime();

        if (mealTime == MealTime.dinner || mealTime == MealTime.after_dinner || mealTime == MealTime.before_breakfast)
        {
            return MealTime.breakfast;
        }
        else if (mealTime == MealTime.breakfast || mealTime == MealTime.after_breakfast)
        {
            return MealTime.lunch;
        }
        else if (mealTime == MealTime.lunch || mealTime == MealTime.after_lunch)
        {
            return MealTime.dinner;
        }
        else
        {
            // Reached only for a MealTime value outside the seven handled above; breakfast is
            // returned so callers still get a value.
            Debug.LogError("GetNextMealTime에서 if에 없는 형태의 MealType이 있습니다. ");
            return MealTime.breakfast;
        }
    }

    /// <summary>
    /// Returns the cutoff after the band of the last meal. A meal at 18:00 or later points to 11:00
    /// the next day, one before 8:00 to 11:00 the same day, 8-11 to 15:00, and 12-17 to 21:00.
    /// Example: a meal at 19:30 gives 11:00 the following day.
    /// </summary>
    public System.DateTime GetNextMealTime(System.DateTime lastmealTime)
    {
        MealTime mealTime = GetMealTime(lastmealTime);

        if (mealTime == MealTime.dinner || mealTime == MealTime.after_dinner)
        {
            // AddDays(1) carries month and year rollover, so a meal on 31 December yields 11:00 on
            // 1 January.
            return new System.DateTime(lastmealTime.AddDays(1).Year, lastmealTime.AddDays(1).Month, lastmealTime.AddDays(1).Day, 11, 00, 0);
        }
        else if (mealTime == MealTime.before_breakfast)
        {
            return new System.DateTime(lastmealTime.Year, lastmealTime.Month, lastmealTime.Day, 11, 00, 0);
        }
        else if (mealTime == MealTime.breakfast || mealTime == MealTime.after_breakfast)
        {
            return new System.DateTime(lastmealTime.Year, lastmealTime.Month, lastmealTime.Day, 15, 00, 0);
        }
        else if (mealTime == MealTime.lunch || mealTime == MealTime.after_lunch)
        {
            return new System.DateTime(lastmealTime.Year, lastmealTime.Month, lastmealTime.Day, 21, 00, 0);
        }
        else
        {
            Debug.LogError("GetNextMealTime에서 if에 없는 형태의 MealType이 있습니다. ");
            // Fallback is 22:00 on the same day, logged as an error.
            return new System.DateTime(lastmealTime.Year, lastmealTime.Month, lastmealTime.Day, 22, 00, 0);
        }
    }

    /// <summary>
    /// Unlike GetNextMealTime(DateTime), this returns the end of the band the save time falls in:
    /// hours 0-10 give 11:00, 11-14 give 15:00, 15-20 give 21:00, and 21-23 give 11:00 the next
    /// day. Example: a save at 19:00 gives 21:00 the same day, where GetNextMealTime would give
    /// 11:00 tomorrow.
    /// </summary>
    public System.DateTime GetNextMealTimeFromLastSaveTime(System.DateTime lastSaveTime)
    {
        MealTime mealTime = GetMealTime(lastSaveTime);

        if (mealTime == MealTime.before_breakfast || mealTime == MealTime.breakfast)
        {
            return new System.DateTime(lastSaveTime.Year, lastSaveTime.Month, lastSaveTime.Day, 11, 00, 0);
        }
        else if (mealTime == MealTime.after_breakfast || mealTime == MealTime.lunch)
        {
            return new System.DateTime(lastSaveTime.Year, lastSaveTime.Month, lastSaveTime.Day, 15, 00, 0);
        }
        else if (mealTime == MealTime.after_lunch || mealTime == MealTime.dinner)
        {
            return new System.DateTime(lastSaveTime.Year, lastSaveTime.Month, lastSaveTime.Day, 21, 00, 0);
        }
        else if (mealTime == MealTime.after_dinner)
        {
            return new System.DateTime(lastSaveTime.AddDays(1).Year, lastSaveTime.AddDays(1).Month, lastSaveTime.AddDays(1).Day, 11, 00, 0);
        }
        else
        {
            Debug.LogError("GetNextMealTime에서 if에 없는 형태의 MealType이 있습니다. ");
            return new System.DateTime(lastSaveTime.Year, lastSaveTime.Month, lastSaveTime.Day, 22, 00, 0);
        }
    }

    /// <summary>
    /// Rewinds to year 1 and month index 2, which GetCurrentSeason maps to month 3, spring, then
    /// loads the tutorial layout.
    /// </summary>
    public void Reset()
    {
        currentYear = 1;
        currentMonthGraduationFinished = false;

        currentMonthIndex = 2;

        for (int i = 0; i < monthlyScheduleData.Length; i++)
        {
            monthlyScheduleData[i] = new ScheduleData();
        }

        // Init_TutorialSchedule again replaces every entry created above with a fresh one before
        // configuring it.
        Init_TutorialSchedule();
    }

    /// <summary>
    /// Tutorial layout: indices 0, 1 and 8-11 get empty contest arrays. Indices 2 and 6 get one
    /// slot holding the enum's default value. Indices 3, 4, 5 and 7 each name a single contest.
    /// Only index 7 is a graduation month.
    /// </summary>
    public void Init_TutorialSchedule()
    {
        for (int i = 0; i < monthlyScheduleData.Length; i++)
        {
            monthlyScheduleData[i] = new ScheduleData();
        }

        monthlyScheduleData[0].contestArray = new ContestType[0];
        monthlyScheduleData[1].contestArray = new ContestType[0];

        // new ContestType[1] holds one element at ContestType's zero value; it is not an empty
        // array.
        monthlyScheduleData[2].contestArray = new ContestType[1];
        monthlyScheduleData[3].contestArray = new ContestType[] { ContestType.love };
        monthlyScheduleData[4].contestArray = new ContestType[] { ContestType.gag };
        monthlyScheduleData[5].contestArray = new ContestType[] { ContestType.invent };
        monthlyScheduleData[6].contestArray = new ContestType[1];
        monthlyScheduleData[7].contestArray = new ContestType[] { ContestType.love };
        monthlyScheduleData[7].graduation = true;

        monthlyScheduleData[8].contestArray = new ContestType[0];
        monthlyScheduleData[9].contestArray = new ContestType[0];
        monthlyScheduleData[10].contestArray = new ContestType[0];
        monthlyScheduleData[11].contestArray = new ContestType[0];
    }

    /// <summary>
    /// Normal layout alternates contest pairs: weight and love on even indices, gag and invent on
    /// odd ones. Graduation falls every third month, at indices 1, 4, 7 and 10.
    /// </summary>
    public void Init_NormalSchedule()
    {
        for (int i = 0; i < monthlyScheduleData.Length; i++)
        {
            monthlyScheduleData[i] = new ScheduleData();
        }

        monthlyScheduleData[0].contestArray = new ContestType[] { ContestType.weight, ContestType.love };
        monthlyScheduleData[1].contestArray = new ContestType[] { ContestType.gag, ContestType.invent};
        monthlyScheduleData[1].graduation = true;

        monthlyScheduleData[2].contestArray = new ContestType[] { ContestType.weight, ContestType.love };
        monthlyScheduleData[3].contestArray = new ContestType[] { ContestType.gag, ContestType.invent };
        monthlyScheduleData[4].contestArray = new ContestType[] { ContestType.weight, ContestType.love };
        monthlyScheduleData[4].graduation = true;
        monthlyScheduleData[5].contestArray = new ContestType[] { ContestType.gag, ContestType.invent };

        monthlyScheduleData[6].contestArray = new ContestType[] { ContestType.weight, ContestType.love };
        monthlyScheduleData[7].contestArray = new ContestType[] { ContestType.gag, ContestType.invent };
        monthlyScheduleData[7].graduation = true;
        monthlyScheduleData[8].contestArray = new ContestType[] { ContestType.weight, ContestType.love };
        monthlyScheduleData[9].contestArray = new ContestType[] { ContestType.gag,  ContestType.invent };

        monthlyScheduleData[10].contestArray = new ContestType[] { ContestType.weight, ContestType.love };
        monthlyScheduleData[10].graduation = true;
        monthlyScheduleData[11].contestArray = new ContestType[] { ContestType.gag, ContestType.invent };
    }

    /// <summary>
    /// Order matters here. The index and year change before monthChanged fires and before the fade
    /// starts, so the season raised at the end of the fade-in already reflects the new month.
    /// </summary>
    public void MoveToNextMonth()
    {
        currentMonthIndex++;
        // Example: from index 11 the increment gives 12, which wraps to 0 and adds a year.
        if (currentMonthIndex > 11)
        {
            currentMonthIndex = 0;
            currentYear++;
        }

        currentMonthGraduationFinished = false;

        if (monthChanged != null)
        {
            monthChanged((int)currentMonthIndex);
        }

        ScreenEffectManager.instance.PlayMonthChangeFadeOut();

        // The background effect waits through the whole fade-out and fade-in plus two seconds: 3 +
        // 2 + 2 = 7 seconds with the current constants. It runs as a coroutine on this component.
        IEnumerator showingEffect_coroutine = BG_FX_Manager.instance.WaitAndPlayTemporaryFX(ScreenEffectManager.MONTHCHANGE_FADEOUT_TIME + ScreenEffectManager.MONTHCHANGE_FADEIN_TIME + 2);
        StartCoroutine(showingEffect_coroutine);
    }

    /// <summary>
    /// Takes a 1-based month: 3-5 is spring, 6-8 summer, 9-11 autumn, and 12 or anything 2 or below
    /// is winter, so 0 and negatives count as winter. Only values above 12 reach the error log, and
    /// they get spring.
    /// </summary>
    public static SeasonType GetSeasonType(int monthNum)
    {
        if (monthNum >= 3 && monthNum <= 5)
        {
            return SeasonType.spring;
        }
        else if (monthNum >= 6 && monthNum <= 8)
        {
            return SeasonType.summer;
        }
        else if (monthNum >= 9 && monthNum <= 11)
        {
            return SeasonType.autumn;
        }
        else if (monthNum == 12 || monthNum <= 2)
        {
            return SeasonType.winter;
        }

        Debug.LogError("GetSeasonType: 알수 없는 달 번호입니다. monthNum:" + monthNum);
        return SeasonType.spring;
    }

    public void OnSeasonChanged(SeasonType season)
    {
        if (seasonChangeEvent != null)
        {
            seasonChangeEvent(season, DEFAULT_SEASON_FADETIME);
        }
    }

    public void SetSeason(SeasonType season)
    {
        if (seasonChangeEvent != null)
        {
            // float.Epsilon, the smallest positive float, is passed in place of
            // DEFAULT_SEASON_FADETIME.
            seasonChangeEvent(season, float.Epsilon);
        }
    }

    public SeasonType GetCurrentSeason()
    {
        // Adds 1 to convert the 0-based index: index 2 becomes month 3, spring; index 11 becomes
        // 12, winter.
        return ScheduleManager.GetSeasonType(instance.currentMonthIndex + 1);
    }
}

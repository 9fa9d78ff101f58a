/*
 * Holds one garden animal's saved state in data and derives its level, stats, experience rewards,
 * meal and snack status and smile points from that state and from the base-stat table in
 * GameDataManager. Once started, a coroutine ticks once a second. It counts down the pet, snack,
 * buff, experience and invite timers, turns the summed smile points into experience and dance
 * happy points, and opens or closes emoticons on the shared FX holder. Awake must run first so the
 * sibling components and the coroutine exist, and data.animalType must be set before Start, which
 * looks up baseStat from it. Feeding, snacks, petting and level-ups change data directly and raise
 * the static events so other systems can react.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class AnimalStat : MonoBehaviour {

    /// <summary>
    /// Base-stat table row for data.animalType. It is assigned in Start and in the non-teacher
    /// branch of firstInit, so members that read it need one of those to have run.
    /// </summary>
    public AnimalBaseStat baseStat{ get; private set; }
    private AnimalMovement animalMovement;
    private AnimalFXrender animalFxrender;
    private AnimalController animalController;
    private AnimalEventMaker animalEventMaker;
    [HideInInspector]
    public AnimalQuest currentAnimalQuest;
    /// <summary>
    /// Persisted per-animal state. Awake and firstInit each replace it with a fresh instance,
    /// discarding any earlier values.
    /// </summary>
    public AnimalSaveData data;

    /// <summary>
    /// Number of one-second simulation ticks between experience awards. Start and firstInit add a
    /// random integer offset; integer Random.Range excludes its upper bound, so the offset is -3 to
    /// 2 and the first award comes after 12 to 17 ticks.
    /// </summary>
    [HideInInspector]
    public static ScInt EXP_GETHER_TIME = 15;

    /// <summary>
    /// Chance used by TryInteraction: with 0.2, a uniform roll below 0.2 succeeds about one time in
    /// five.
    /// </summary>
    public static ScFloat interactionSuccessRatio = 0.2f;
    public static ScFloat animalQuestEventRatio = 0.2f;
    /// <summary>
    /// Chance, for in-garden animals at each experience award, of calling AnimalAdviseTalk.
    /// </summary>
    public static float ANIMAL_ADVISE_RATIO = 0.3f;
    /// <summary>
    /// Effect objects for the happy and unhappy buffs. Null means no effect is shown, which
    /// StartHappyBuf, StartUnHappyBuf and the simulation check before spawning one.
    /// </summary>
    [HideInInspector]
    private GameObject happybufFX;
    private GameObject unhappybufFX;
    /// <summary>
    /// Chooses which parts of the simulation run. Teachers skip the snack, buff and experience
    /// steps, graduated invites count down remainInviteTime, and only in-garden animals gain
    /// experience or show meal and level-up emoticons.
    /// </summary>
    public AnimalInviteType animalInviteType;

    /// <summary>
    /// Seconds of snack cooldown started when a snack set is completed. It is counted down once per
    /// simulation tick and by checkElapsedTime.
    /// </summary>
    private static ScFloat SNACKSET_EAT_COOLTIME = 3600.0f;
    public static ScInt GIFT_EXPBASE_CARD = 100;
    public static int teacher_add_HappyPoint = 2;
    public static float teacher_add_ration = 0.2f;
    /// <summary>
    /// Used by GetGraduationGemAmount: the base of 23 is multiplied by 1.08 once per tier above 1.
    /// </summary>
    public static ScFloat GRADUATIOM_GEM_EXP_PER_TIER = 1.08f;
    public static ScFloat GRADUATIOM_GEM_BASE = 23.0f;

    /// <summary>
    /// Fractions of the main-skill base stat granted by a full costume set and by a single costume
    /// part.
    /// </summary>
    public static float costumeSetBonus = 0.4f;
    public static float costumePartBonus = 0.05f;

    /// <summary>
    /// Static events shared by all animals. Each passes the animal that raised it, and the string
    /// versions also pass the meal, snack or snack-set key.
    /// </summary>
    public static event Action<AnimalStat> AnimalPetAdd;
    public static event Action<AnimalStat, string> AnimalEatAdd;
    public static event Action<AnimalStat, string> AnimalEatSnackAdd;
    public static event Action<AnimalStat, string> AnimalEatSnackSet;
    public static event Action<AnimalStat> AnimalLevelUp;
    public static event Action WriteLetterEvent;

    /// <summary>
    /// Single enumerator created in Awake; StartSimulateStat and StopSimulateStat both act on this
    /// same instance.
    /// </summary>
    private IEnumerator statSimulateCoroutine;

    public enum SimulateMode
    {
        normal,
        UI,
        graduatedInvite,
        teacher,
    }

    /// <summary>
    /// Only stores the invite type. It does not start or stop the simulation; Start makes that
    /// decision once.
    /// </summary>
    public void SetSimulateMode(AnimalInviteType inviteType)
    {
        this.animalInviteType = inviteType;
    }

    /// <summary>
    /// Fraction of the pet cooldown left. It is 1 right after PetSuccess or SetFullyPet set
    /// petRemainTime to petTime and falls to 0 when petting is allowed again; with petTime 60 and
    /// 15 seconds left it returns 0.25.
    /// </summary>
    public float GetCurrentPetGauge()
    {
        return (float)data.petRemainTime / (int)baseStat.petTime;
    }

    /// <summary>
    /// Counts the entry month as the first month and caches the result in animalRecord.
    /// entered_month is stored one-based and currentMonthIndex is zero-based, which is why 1 is
    /// added. Entering in month 3 of year 2 and asking at month index 2 of year 2 gives 0 + (2 + 1
    /// - 3 + 1) = 1.
    /// </summary>
    public int GetInGardenDuation()
    {
        int duation = 0;
        duation += (int)((ScheduleManager.instance.currentYear - data.animalRecord.entered_year) * 12);
        duation += (int)(ScheduleManager.instance.currentMonthIndex + 1 - data.animalRecord.entered_month + 1);
        data.animalRecord.inGardenDuarion = duation;
        return duation;
    }

    public float GetRemainHappyTime()
    {
        return data.remainHappyTime;
    }

    public float GetRemainUnHappyTime()
    {
        return data.remainUnHappyTime;
    }

    public void SetRemainUnHappyTime(int time)
    {
        data.remainUnHappyTime = time;
    }

    /// <summary>
    /// Marks the current meal period as eaten by recording the real clock time that
    /// GetMealCondition compares against.
    /// </summary>
    public void SetMeal_Ate()
    {
        data.lastMealTime = DateTime.Now;
    }

    /// <summary>
    /// Prepares an animal that arrives as an invite: fed now, snacks available, a 10 second pet
    /// cooldown, no buffs, letter available again, and 600 ticks before the graduated-invite
    /// countdown sends it away. A value of -1 works as "not running" because the timer checks test
    /// for &gt; 0 or &lt;= float.Epsilon.
    /// </summary>
    public void Set_InviteCondition()
    {
        data.lastMealTime = DateTime.Now;
        data.remainSnackTime = -1.0f;
        data.petRemainTime = 10.0f;
        data.petGuageAmount = 0.0f;
        data.getLetterToday = false;
        data.remainHappyTime = -1.0f;
        data.remainUnHappyTime = -1.0f;
        data.remainInviteTime = 600.0f;
    }

    /// <summary>
    /// A date this far back makes the day difference in GetMealCondition greater than 1, so no ate
    /// or wait branch matches and the animal reads as hungry.
    /// </summary>
    public void SetMeal_Hungry()
    {

        data.lastMealTime = new DateTime(1980, 1, 1); ;

    }

    /// <summary>
    /// Advances to the next snack set as if both snacks had been eaten, and starts the full
    /// cooldown.
    /// </summary>
    public void SetSnack_Ate()
    {
        MoveToNextSnackSet();
        data.remainSnackTime = SNACKSET_EAT_COOLTIME;
    }

    /// <summary>
    /// A negative remaining time makes IsEatSnackEnable true at once; the simulation only counts
    /// down while it is false.
    /// </summary>
    public void SetSnack_Eatable()
    {
        data.remainSnackTime = -1.0f;

    }

    /// <summary>
    /// Sets the pet cooldown to its maximum without the experience, record or event updates that
    /// PetSuccess performs. It also clears the pet emoticon and tutorial when the FX holder exists.
    /// </summary>
    public void SetFullyPet()
    {
        data.petRemainTime = (int)baseStat.petTime;
        if (animalFxrender.animalCommonObjectHolder != null)
        {
            animalFxrender.animalCommonObjectHolder.emoticonUI.close(Emoticon.pet);
            animalFxrender.animalCommonObjectHolder.petTutorial.EndTutorial();
        }
           
    }

    /// <summary>
    /// Replaces data with an empty record and caches the sibling components. The coroutine object
    /// is created only here, so StartSimulateStat must not run before Awake.
    /// </summary>
    void Awake()
    {
        data = new AnimalSaveData();
        animalMovement = this.GetComponent<AnimalMovement>();
        animalFxrender = this.GetComponent<AnimalFXrender>();
        animalEventMaker = this.GetComponent<AnimalEventMaker>();
        animalController = this.GetComponent<AnimalController>();
        statSimulateCoroutine = simulateStatByTime();
    }

    /// <summary>
    /// Subscribes to static time events while enabled. The 6 am event and month changes both clear
    /// the daily letter flag, and elapsed-time reports shorten the snack and pet timers. OnDisable
    /// removes the same handlers, so disabled animals stop receiving them.
    /// </summary>
    void OnEnable()
    {
        TimeChecker.am6Event += resetDay;
        TimeChecker.elaspedTimeEvent += checkElapsedTime;
        ScheduleManager.monthChanged += resetDayWrapper;
    }

    void OnDisable()
    {
        TimeChecker.am6Event -= resetDay;
        TimeChecker.elaspedTimeEvent -= checkElapsedTime;
        ScheduleManager.monthChanged -= resetDayWrapper;
    }

    /// <summary>
    /// Requires data.animalType to be set already. The random offset gives 12 to 17 ticks until the
    /// first experience award. The simulation starts only in the scene named main, only for
    /// in-garden, graduated-invite and teacher animals, and not on an object carrying the
    /// loaded-component name checked here. If both snack flags were already set, they are resolved
    /// into the next set here.
    /// </summary>
    void Start()
    {
        baseStat = GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType];
        data.remainExpTime = EXP_GETHER_TIME + UnityEngine.Random.Range(-3, 3);
        if (this.gameObject.name != "Easy Save 2 Loaded Component")
        {
            if (SceneManager.GetActiveScene().name == "main")
            {
                if (animalInviteType == AnimalInviteType.inGarden || animalInviteType == AnimalInviteType.graduatedAnimalInvite || animalInviteType == AnimalInviteType.teacher)
                {
                    StartSimulateStat();
                }
            }
        }
        if (data.bSnackEat[0] && data.bSnackEat[1])
        {
            MoveToNextSnackSet();
        }



    }

    public void StartSimulateStat()
    {
        StartCoroutine(statSimulateCoroutine);
    }

    /// <summary>
    /// Pauses the loop started by StartSimulateStat; the timers stop counting until it is started
    /// again.
    /// </summary>
    public void StopSimulateStat()
    {
        StopCoroutine(statSimulateCoroutine);
    }

    /// <summary>
    /// Creates fresh saved state for a new animal, draws a name from AnimalName and records the
    /// entry year and one-based entry month. The teacher branch leaves baseStat and the weight and
    /// skill scores unset and uses an experience timer of 100 ticks. Other animals copy the four
    /// scores from the table and get the usual 12 to 17 tick timer. Both branches mark the current
    /// meal period as eaten.
    /// </summary>
    public void firstInit(AnimalType animaltype, AnimalInviteType animalInviteType)
    {
        if (animalInviteType == AnimalInviteType.teacher)
        {
            data = new AnimalSaveData();
            data.animalType = animaltype;
            data.animalName = AnimalName.Instance.GetAndRemoveAnimalName();
            data.animalRecord.entered_year = ScheduleManager.instance.currentYear;
            data.animalRecord.entered_month = ScheduleManager.instance.currentMonthIndex + 1;
            data.currentSnackSetIndex = 0;
            data.totalSmilePoint = 0;
            data.remainExpTime = 100;
            SetMeal_Ate();
        }
        else
        {
            data = new AnimalSaveData();
            baseStat = GameDataManager.Instance.gameData.animalBaseStatTable[animaltype];
            data.animalType = animaltype;
            data.weight = GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].weight;
            data.gagScore = GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].gagScore;
            data.loveScore = GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].loveScore;
            data.inventScore = GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].inventScore;
            data.animalName = AnimalName.Instance.GetAndRemoveAnimalName();
            data.animalRecord.entered_year = ScheduleManager.instance.currentYear;
            data.animalRecord.entered_month = ScheduleManager.instance.currentMonthIndex + 1;
            data.currentSnackSetIndex = 0;
            data.totalSmilePoint = 0;
            data.remainExpTime = EXP_GETHER_TIME + UnityEngine.Random.Range(-3, 3);
            SetMeal_Ate();
        }
    }

    /// <summary>
    /// Rebuilds the stats from the table values by replaying the per-level growth for levels 1
    /// through level, then sets the level. Experience is left unchanged.
    /// </summary>
    public void SetLevelAndStat(int level)
    {
        data.weight = GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].weight;
        data.gagScore = GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].gagScore;
        data.loveScore = GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].loveScore;
        data.inventScore = GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].inventScore;

        for (int i = 1; i <= level; i++)
        {
            AddLevelUpStat(i);
        }

        data.animalLevel = level;
    }

    /// <summary>
    /// Works like SetLevelAndStat, except that gag, love and invent all start from, and grow by,
    /// the table value of the animal's main skill, so the three end equal. Weight grows from its
    /// own table value.
    /// </summary>
    public void SetNPCLevelAndStatWithMainSkill(int level)
    {
        ScFloat mainStat;
        if (GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].skillType == SkillType.gag)
            mainStat = GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].gagScore;
        else if (GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].skillType == SkillType.invent)
            mainStat = GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].inventScore;
        else
            mainStat = GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].loveScore;

        data.weight = GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].weight;
        data.gagScore = mainStat;
        data.loveScore = mainStat;
        data.inventScore = mainStat;



        for (int i = 1; i <= level; i++)
        {
            data.weight += calcScorePerLevel(GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].weight, i);
            data.gagScore += calcScorePerLevel((float)mainStat, i);
            data.loveScore += calcScorePerLevel((float)mainStat, i);
            data.inventScore += calcScorePerLevel((float)mainStat, i);
        }

        data.animalLevel = level;
    }

    /// <summary>
    /// Adds one level's growth to each stat. The growth is always computed from the table base
    /// values rather than the current scores, so it does not compound.
    /// </summary>
    public void AddLevelUpStat(int level)
    {
        data.weight += calcScorePerLevel(GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].weight, level);
        data.gagScore += calcScorePerLevel(GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].gagScore, level);
        data.loveScore += calcScorePerLevel(GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].loveScore, level);
        data.inventScore += calcScorePerLevel(GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].inventScore, level);

    }

    private void AddLevelUpStat()
    {
        AddLevelUpStat(data.animalLevel);
    }

    /// <summary>
    /// Spends the experience needed for the current level before incrementing, so any leftover
    /// experience carries over. The growth is then added for the new level.
    /// </summary>
    public bool LevelUp()
    {
        if (IsLevelUpEnable() == true)
        {
            AddAnimalExp(-getCurrentLevelExp(data.animalLevel));
            data.animalLevel++;
            AddLevelUpStat();
            if (AnimalLevelUp != null)
                AnimalLevelUp(this);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Ignored unless the animal is in the garden. Negative amounts, including negative smile
    /// totals from the simulation, are clamped so experience never goes below 0.
    /// </summary>
    public void AddAnimalExp(int exp)
    {
        if(animalInviteType == AnimalInviteType.inGarden)
        {
            data.animalExp += exp;
            if (data.animalExp < 0)
            {
                data.animalExp = 0;
            }
        }
    }

    /// <summary>
    /// Adds to the score that matches the table's main skill; any other skill type adds nothing.
    /// </summary>
    public void GiveMainSkillBonus(float bonus)
    {
        SkillType mainSkill = GetMainSkillType();
        if(mainSkill == SkillType.gag)
        {
            data.gagScore += bonus;
        }
        else if(mainSkill == SkillType.invent)
        {
            data.inventScore += bonus;
        }
        else if(mainSkill == SkillType.love)
        {
            data.loveScore += bonus;
        }
    }

    /// <summary>
    /// 1.2 raised to the tier, times GIFT_EXPBASE_CARD: tier 2 with a base of 100 gives 1.44 * 100
    /// = 144.
    /// </summary>
    public int GetCardEXP()
    { return Mathf.RoundToInt(Mathf.Pow(1.2f, (int)baseStat.tier) * (int)GIFT_EXPBASE_CARD); }

    /// <summary>
    /// Experience needed to leave a level, growing 20% per level: expBase 100 at level 3 gives 100
    /// * 1.44 = 144. The Min caps the value at int.MaxValue before rounding.
    /// </summary>
    public int getCurrentLevelExp(int level)
    {
        int exp = (int)Mathf.RoundToInt(Mathf.Min((int)baseStat.expBase * Mathf.Pow(1.2f, level - 1), int.MaxValue));
        return exp;
    }

    /// <summary>
    /// Returns ceil(score * 0.01 + 10): a score of 250 gives ceil(12.5) = 13.
    /// </summary>
    public int calcEnvPointPerLevel(int score, int level)
    {
        int envMax = Mathf.CeilToInt(score * 0.01f + 10f);
        return envMax;
    }


    /// <summary>
    /// Environment bounds scaled by level through GetEnvPoint, starting from the table's envMin and
    /// envMax.
    /// </summary>
    public float GetCurrentEnvMin()
    {
        return GetEnvPoint((int)GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].envMin, data.animalLevel);
    }

    public float GetCurrentEnvMax()
    {
        return GetEnvPoint((int)GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].envMax, data.animalLevel);
    }

    /// <summary>
    /// Adds start * 0.01 + 10 once for each level above 1, with the level taken from
    /// data.animalLevel. A start of 100 at level 3 gives 100 + 2 * 11 = 122. The step is fixed from
    /// the starting value, so growth is linear.
    /// </summary>
    public float GetEnvPoint(float envPoint, int level)
    {
        float envMin = envPoint;
        for (int i = 0; i < data.animalLevel - 1; i++)
        {
            envPoint += envMin * 0.01f + 10;
        }
        return envPoint;
    }

    /// <summary>
    /// The growth rate starts at 3% of the base score and rises by 0.2 points per level: score 100
    /// at level 5 gives 100 * 0.038 = 3.8.
    /// </summary>
    public float calcScorePerLevel(float score, int level)
    {
        float scorePerLevel = score * (0.03f + 0.002f * (level - 1));
        return scorePerLevel;
    }

    /// <summary>
    /// Returns main-skill base * 0.004 + 0.4: a base of 200 gives 1.2.
    /// </summary>
    public float GetCandyStatScore()
    {
        float e = 0.004f;
        float a = 0.4f;
        return GetMainSkillBaseStat() * e + a;
    }

    /// <summary>
    /// Reads the base table row, so bonuses built on this value do not grow with level or with
    /// earlier bonuses. Any skill type other than gag or invent uses loveScore.
    /// </summary>
    public float GetMainSkillBaseStat()
    {
        float score;
        if (baseStat.skillType == SkillType.gag)
            score = baseStat.gagScore;
        else if (baseStat.skillType == SkillType.invent)
            score = baseStat.inventScore;
        else
            score = baseStat.loveScore;
        return score;
    }

    public int GetSimpleTouchExp()
    {
        return 1;
    }
    /// <summary>
    /// 30 at level 1, growing 5% per level and rounded up: level 11 gives ceil(1.6289 * 30) = 49.
    /// </summary>
    public int GetEatSnackSetAnimalExp()
    {
        return Mathf.CeilToInt(Mathf.Pow(1.05f, (data.animalLevel - 1)) * 30);
    }
    public int GetPetSuccessPoint()
    {
        return 5;
    }
    /// <summary>
    /// 10 at level 1, growing 5% per level and capped at 20; level 15 already reaches ceil(19.8) =
    /// 20.
    /// </summary>
    public int GetFavoriteEnvObjectPoint()
    {
        return Math.Min((Mathf.CeilToInt(Mathf.Pow(1.05f, (data.animalLevel - 1)) * 10)), 20);
    }

    /// <summary>
    /// Divides 10 * 1.1^(level - 1) by the success ratio of the skill type, so rarer successes pay
    /// more. Love events aimed at another animal pay three times as much. With a ratio of 0.5 at
    /// level 1, a gag success gives 20. Other skill types get the base value unchanged.
    /// </summary>
    public int GetEventSuccessExp(SkillType skillType, bool selfTarget)
    {
        ScFloat exp = Mathf.Pow(1.1f, (data.animalLevel - 1)) * 10;
        if(skillType == SkillType.gag)
        {
            exp /= AnimalEventMaker.gagSucessRatio;
        }
        else if(skillType == SkillType.invent)
        {
            exp /= AnimalEventMaker.inventSucessRatio;
        }
        else if(skillType == SkillType.love)
        {         
            if(selfTarget == true)
            {
                exp /= AnimalEventMaker.loveSucessRatio;
            }
            else
            {
                exp = exp * 3f / AnimalEventMaker.loveSucessRatio;
            }
        }
        return Mathf.CeilToInt(exp);
    }
    /// <summary>
    /// Flat player experience by level bracket: 10 below level 10, 20 below level 20, otherwise 30.
    /// </summary>
    public int GetEatSnackSetUserExp()
    {
        int exp = 0;
        if (data.animalLevel < 10)
        {
            exp = 10;
        }
        else if (data.animalLevel < 20)
        {
            exp = 20;
        }
        else
        {
            exp = 30;
        }
        return exp;
    }
    /// <summary>
    /// 30 * 1.05^(level - 1), rounded up, with the exponent capped at 50 so growth stops at level
    /// 51. Level 1 gives 30 and level 11 gives 49.
    /// </summary>
    public int GetLevelUpSuccessUserEXP()
    {
        float initialValue = 30.0f;
        float increaseAmount = 1.05f;
        int maxLevel = 50;

        int pow_level = Mathf.Min(maxLevel, data.animalLevel - 1);
        int exp = Mathf.CeilToInt(Mathf.Pow(increaseAmount, pow_level) * initialValue);

        return exp;
    }

    /// <summary>
    /// Sums the requirements of every level below level, then adds the animal's current experience.
    /// At level 3 with 10 experience and expBase 100 this gives 100 + 120 + 10 = 230.
    /// </summary>
    public int GetTotalExpbyLevel(int level)
    {
        int totalExp = 0;
        for (int i = 1; i < level; i++)
        {
            totalExp += getCurrentLevelExp(i);
        }
        totalExp += data.animalExp;

        return totalExp;
    }

    public int GetGraduationGemAmount()
    {
        // Multiplies 23 by 1.08 once per tier above 1, then scales by level / 20. Tier 3 at level
        // 10 gives 23 * 1.1664 * 10 / 20 = 13.4, rounded to 13; a level-20 animal gets the full
        // tier amount.
        float amount = GRADUATIOM_GEM_BASE;
        //기본
        for (int i = 1; i < (int)GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].tier; i++)
        {
            amount *= GRADUATIOM_GEM_EXP_PER_TIER;
        }
        float multiply = (int)data.animalLevel;
        amount = (amount * multiply) / 20;
        return Mathf.RoundToInt(amount);
    }

    public SkillType GetMainSkillType()
    {
        return GameDataManager.Instance.gameData.animalBaseStatTable[data.animalType].skillType;
    }

    /// <summary>
    /// Each costume part gives 5% of the main-skill base stat; a full set gives 40%.
    /// </summary>
    public float GetCostumePartStatBonus()
    {
        return GetMainSkillBaseStat() * costumePartBonus;
    }

    public float GetCostumeSetStatBonus()
    {
        return GetMainSkillBaseStat() * costumeSetBonus;
    }

    /// <summary>
    /// Stores the letter in the animal's record and notifies WriteLetterEvent listeners.
    /// </summary>
    public void GetLetter(string letter)
    {
        data.animalRecord.letters.Add(letter);
        if (WriteLetterEvent != null)
            WriteLetterEvent();
    }

    /// <summary>
    /// Applies the elapsed time reported by TimeChecker to the snack and pet timers in one step.
    /// Both are clamped at 0, which counts as ready for IsEatSnackEnable and IsPetEnable.
    /// </summary>
    public void checkElapsedTime()
    {
        data.remainSnackTime -= TimeChecker.instance.elapsedTime;
        if (data.remainSnackTime < 0)
        {
            data.remainSnackTime = 0;
        }
        data.petRemainTime -= TimeChecker.instance.elapsedTime;
        if (data.petRemainTime < 0)
        {
            data.petRemainTime = 0;
        }

    }

    /// <summary>
    /// Adapter so that the month-change event, which passes an int, clears the daily flag the same
    /// way as the 6 am event.
    /// </summary>
    public void resetDayWrapper(int num)
    {
        resetDay();
    }
    public void resetDay()
    {
        data.getLetterToday = false;
    }

    public MealCondition GetCurrentMealCondition()
    {
        return GetMealCondition(DateTime.Now);
    }

    /// <summary>
    /// Judges feeding by meal period rather than by elapsed hours. Days are counted from the same
    /// fixed reference date for both times, so timeMinus is the calendar-day gap. The result is ate
    /// when the current period is covered and wait when a meal period has opened after a meal in
    /// the preceding period. Everything else is hungry, including periods not listed and gaps of
    /// more than a day.
    /// </summary>
    public MealCondition GetMealCondition(DateTime currentTime)
    {
        MealCondition mealCondition = MealCondition.hungry;
        DateTime gameEpsilonTime = new DateTime(2017, 5, 18);
        MealTime currentMealTime = ScheduleManager.instance.GetMealTime(currentTime);
        MealTime lastMealTime = ScheduleManager.instance.GetMealTime(data.lastMealTime);
        int currentTimeDay = (currentTime - gameEpsilonTime).Days;
        int lastMealTimeDay = (data.lastMealTime - gameEpsilonTime).Days;
        int timeMinus = currentTimeDay - lastMealTimeDay;

        // Before breakfast, a meal at dinner or after dinner on the previous day still counts:
        // eating at dinner yesterday and checking before breakfast today gives timeMinus 1, so
        // ate.
        if (currentMealTime == MealTime.before_breakfast)
        {
            if (lastMealTime == currentMealTime && timeMinus == 0)          //정상
            {
                mealCondition = MealCondition.ate;
            }
            else if (lastMealTime == MealTime.after_dinner && timeMinus == 1)     //정상
            {
                mealCondition = MealCondition.ate;
            }
            else if (lastMealTime == MealTime.dinner && timeMinus == 1)           //정상
            {
                mealCondition = MealCondition.ate;
            }
            else
            {
                mealCondition = MealCondition.hungry;
            }
        }
        else if (currentMealTime == MealTime.breakfast)
        {
            // At breakfast, the same previous-evening meal only yields wait, so the animal asks to
            // be fed.
            if (lastMealTime == currentMealTime && timeMinus == 0)
            {
                mealCondition = MealCondition.ate;
            }
            else if (lastMealTime == MealTime.before_breakfast && timeMinus == 0)
            {
                mealCondition = MealCondition.wait;
            }
            else if (lastMealTime == MealTime.after_dinner && timeMinus == 1)     //정상
            {
                mealCondition = MealCondition.wait;
            }
            else if (lastMealTime == MealTime.dinner && timeMinus == 1)
            {
                mealCondition = MealCondition.wait;
            }
            else
            {
                mealCondition = MealCondition.hungry;
            }
        }
        else if (currentMealTime == MealTime.after_breakfast)
        {
            // Once breakfast has passed, only a meal at breakfast or later today counts; missing
            // breakfast leaves the animal hungry.
            if (lastMealTime == currentMealTime && timeMinus == 0)
            {
                mealCondition = MealCondition.ate;
            }
            else if (lastMealTime == MealTime.breakfast && timeMinus == 0)
            {
                mealCondition = MealCondition.ate;
            }
            else if (lastMealTime == MealTime.before_breakfast && timeMinus == 0)
            {
                mealCondition = MealCondition.hungry;
            }
            else
            {
                mealCondition = MealCondition.hungry;
            }
        }

        else if (currentMealTime == MealTime.lunch)
        {
            // Lunch follows the breakfast pattern: a meal earlier today gives wait until the
            // animal is fed in this period.
            if (lastMealTime == currentMealTime && timeMinus == 0)          //정상
            {
                mealCondition = MealCondition.ate;
            }
            else if (lastMealTime == MealTime.breakfast && timeMinus == 0)
            {
                mealCondition = MealCondition.wait;
            }
            else if (lastMealTime == MealTime.after_breakfast && timeMinus == 0)     //정상
            {
                mealCondition = MealCondition.wait;
            }
            else
            {
                mealCondition = MealCondition.hungry;
            }
        }
        else if (currentMealTime == MealTime.after_lunch)
        {
            // After lunch, only a meal at lunch or later today counts.
            if (lastMealTime == currentMealTime && timeMinus == 0)
            {
                mealCondition = MealCondition.ate;
            }
            else if (lastMealTime == MealTime.lunch && timeMinus == 0)
            {
                mealCondition = MealCondition.ate;
            }
            else if (lastMealTime == MealTime.after_breakfast && timeMinus == 0)
            {
                mealCondition = MealCondition.hungry;
            }
            else
            {
                mealCondition = MealCondition.hungry;
            }
        }
        else if (currentMealTime == MealTime.dinner)
        {
            // At dinner, a meal at lunch or after lunch today gives wait.
            if (lastMealTime == currentMealTime && timeMinus == 0)
            {
                mealCondition = MealCondition.ate;
            }
            else if (lastMealTime == MealTime.after_lunch && timeMinus == 0)
            {
                mealCondition = MealCondition.wait;
            }
            else if (lastMealTime == MealTime.lunch && timeMinus == 0)
            {
                mealCondition = MealCondition.wait;
            }
            else
            {
                mealCondition = MealCondition.hungry;
            }
        }
        else if (currentMealTime == MealTime.after_dinner)
        {
            // After dinner, eating at dinner or after dinner today counts as ate.
            if (lastMealTime == currentMealTime && timeMinus == 0)
            {
                mealCondition = MealCondition.ate;
            }
            else if (lastMealTime == MealTime.dinner && timeMinus == 0)
            {
                mealCondition = MealCondition.ate;
            }
            else if (lastMealTime == MealTime.after_lunch && timeMinus == 0)
            {
                mealCondition = MealCondition.hungry;
            }
            else
            {
                mealCondition = MealCondition.hungry;
            }
        }
        return mealCondition;
    }

    /// <summary>
    /// Returns -1 below min, 0 below a third of min plus max, otherwise 1. GetMaxSmilePoint calls
    /// it with (0, 1, 1), which always yields 1.
    /// </summary>
    public int GetSimpleSmilePoint(float min, float max, float current)
    {
        if (current < min)
        {
            return -1;
        }
        else if (min <= current && current < (min + max) / 3)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Returns 1 while the pet cooldown is still running, so recently petted animals score higher.
    /// </summary>
    public int GetPetSmilePoint()
    {
        if (data.petRemainTime > 0)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// ate gives +1, hungry gives -2 and wait gives 0.
    /// </summary>
    public int GetMealSmilePoint()
    {
        MealCondition mealCondition = GetCurrentMealCondition();
        if (mealCondition == MealCondition.ate)
        {
            return 1;
        }
        else if (mealCondition == MealCondition.hungry)
        {
            return -2;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Splits min..max into thirds with Lerp. With min 100 and max 400 the bounds are 200 and 300,
    /// so 250 scores 2; below min scores 0, and max or above scores 3.
    /// </summary>
    public int GetEvnSmilePoint(float min, float max, float current)
    {
        if (current < min)
        {
            return 0;
        }
        else if (min <= current && current < Mathf.Lerp(min, max, 0.33333334f))
        {
            return 1;
        }
        else if (Mathf.Lerp(min, max, 0.33333334f) <= current && current < Mathf.Lerp(min, max, 0.6666667f))
        {
            return 2;
        }
        else
        {
            return 3;
        }
    }

    /// <summary>
    /// Returns 1 if any env object in the parent cage has the key of the favourite at index. A Cage
    /// must exist as a parent.
    /// </summary>
    public int GetFavoriteEnvSmilePoint(int index)
    {
        Cage cage = transform.GetComponentInParent<Cage>();
        EnvObject[] envObjs = cage.GetAllEnvObjects();
        foreach (EnvObject envObj in envObjs)
        {
            if (envObj.data.key == baseStat.envObject[index])
            {
                return 1;
            }
        }
        return 0;
    }

    public int GetHappyBufSmilePoint()
    {
        return 2;
    }
    public int GetUnHappyBufSmilePoint()
    {
        return -2;
    }



    /// <summary>
    /// For non-teacher animals, sums env, meal, pet, favourite-object and teacher points; teachers
    /// always score 0 here. Example: env 2, ate +1, pet cooldown running +1, one of three
    /// favourites present +1 and one teacher in the cage +2 gives 7.
    /// </summary>
    public int GetTotalSmilePointWithOutBuff()
    {
        int total = 0;

        if (animalInviteType != AnimalInviteType.teacher)
        {
            total += GetEvnSmilePoint(GetCurrentEnvMin(), GetCurrentEnvMax(), (int)gameObject.GetComponentInParent<Cage>().envPoint);      // min : 0~ max : 3
            total += GetMealSmilePoint();                       // min : -2 ~ max : 1
            total += GetPetSmilePoint();                        //(0~1)
          

            for (int i = 0; i < baseStat.envObject.Length; i++)
            {
                total += GetFavoriteEnvSmilePoint(i);     // min : 0 ~ max : 1*3
            }

            total += GetTeacherHappyPoint();

        }



        return total;
    }

    /// <summary>
    /// Each teacher animal in the parent cage adds teacher_add_HappyPoint, which is 2 by default.
    /// </summary>
    public int GetTeacherHappyPoint()
    {
        return gameObject.GetComponentInParent<Cage>().GetTeacherAnimalNum() * teacher_add_HappyPoint;
    }



    /// <summary>
    /// Adds +2 while the happy buff runs and -2 while the unhappy buff runs; both can apply at
    /// once.
    /// </summary>
    public int GetTotalSmilePoint()
    {
        int total = 0;
        total += GetTotalSmilePointWithOutBuff();

        if (IsHappyBufTime())
        {
            total += GetHappyBufSmilePoint();
        }

        if (IsUnHappyBufTime())
        {
            total += GetUnHappyBufSmilePoint();
        }

        return total;
    }

    /// <summary>
    /// Upper bound for display: the current env points plus 1 for meal, 1 for pet and 1 per
    /// favourite object. It uses the present env score rather than the top score of 3.
    /// </summary>
    public int GetMaxSmilePoint()
    {
        int total = 0;
        total += GetEvnSmilePoint(GetCurrentEnvMin(), GetCurrentEnvMax(), (int)gameObject.GetComponentInParent<Cage>().envPoint);      // min : 0~ max : 3
        total += GetSimpleSmilePoint(0, 1, 1);
        total += GetSimpleSmilePoint(0, 1, 1);

        for (int i = 0; i < baseStat.envObject.Length; i++)
        {
            total += 1;
        }
        return total;
    }

    /// <summary>
    /// Caches the current total; the simulation calls this just before awarding the total as
    /// experience.
    /// </summary>
    public void updateTotalSmilePoint()
    {
        data.totalSmilePoint = GetTotalSmilePoint();
    }

    /// <summary>
    /// Records the meal time that GetMealCondition reads. When the item-give tutorial is at step 2,
    /// feeding advances it and hides the touch hint.
    /// </summary>
    public void eat(string mealKey)
    {
        data.lastMealTime = DateTime.Now;

        if (AnimalEatAdd != null)
            AnimalEatAdd(this, mealKey);

        if (TutorialManager.instance.itemGiveStep == 2)
        {
            TutorialManager.instance.itemGiveTutorialNum++;
            TutorialManager.instance.itemGiveStep = 0;
            animalFxrender.animalCommonObjectHolder.TouchTutorial.SetActive(false);
        }
    }

    /// <summary>
    /// Applies the meal bonus directly, as experience or weight. It does not update lastMealTime or
    /// raise AnimalEatAdd.
    /// </summary>
    public void EatMealByTeacher(string mealKey)
    {
        MealData mealData = GameDataManager.Instance.gameData.mealTable[mealKey];
        if(mealData.animalStatBonusType == AnimalStatBonusType.animalExp)
        {
            AddAnimalExp((int)mealData.bonus_amount);
        }
        else if(mealData.animalStatBonusType == AnimalStatBonusType.weight)
        {
            data.weight += mealData.bonus_amount;
        }
        
    }

    /// <summary>
    /// Applies the snack's bonus, marks whichever of the two wanted snacks it matches, and moves to
    /// the next set once both are marked. A snack that matches neither slot still gives its bonus.
    /// The event fires after any set change, so listeners see the new set index.
    /// </summary>
    public void eatSnack(string snackKey)
    {
        SnackData snackData = GameDataManager.Instance.gameData.snackTable[snackKey];
        string[] currentSnackName = GetCurrentSnackName();

        switch (snackData.animalStatBonusType)
        {
            case AnimalStatBonusType.all:
                data.gagScore += snackData.bonus_amount;
                data.loveScore += snackData.bonus_amount;
                data.inventScore += snackData.bonus_amount;
                break;
            case AnimalStatBonusType.weight:
                data.weight += snackData.bonus_amount;
                break;
            default:
                UnityEngine.Debug.Log("snackData의 타입이 이상합니다. " + snackData.animalStatBonusType);
                break;
        }


        // If both wanted slots carry the same key, one snack marks only the first slot.
        if (currentSnackName[0] == snackData.key)
        {
            data.bSnackEat[0] = true;
        }
        else if (currentSnackName[1] == snackData.key)
        {
            data.bSnackEat[1] = true;
        }
        

        if (data.bSnackEat[0] && data.bSnackEat[1])
        {
            MoveToNextSnackSet();
        }

        if (AnimalEatSnackAdd != null)
            AnimalEatSnackAdd(this, snackKey);

        if (TutorialManager.instance.itemGiveStep == 2)
        {
            TutorialManager.instance.itemGiveTutorialNum++;
            TutorialManager.instance.itemGiveStep = 0;
            animalFxrender.animalCommonObjectHolder.TouchTutorial.SetActive(false);
        }
    }

    /// <summary>
    /// Raises AnimalEatSnackSet with the key of the finished set before the index moves, then wraps
    /// to 0 after the last set; with three sets, index 2 goes back to 0. It also counts the set in
    /// the record, clears both eaten flags and starts the cooldown.
    /// </summary>
    public void MoveToNextSnackSet()
    {
        if (AnimalEatSnackSet != null)
            AnimalEatSnackSet(this, (string)baseStat.snack[data.currentSnackSetIndex]);

        if (data.currentSnackSetIndex >= baseStat.snack.Length - 1)
        {
            data.currentSnackSetIndex = 0;
        }
        else
        {
            data.currentSnackSetIndex++;
        }

        data.animalRecord.snackSetEatNum++;
        data.bSnackEat[0] = false;
        data.bSnackEat[1] = false;
        data.remainSnackTime = SNACKSET_EAT_COOLTIME;
    }

    /// <summary>
    /// Picks the grade column of the current set: 0 below level 10 or before the whole tutorial is
    /// finished, 1 below level 20, otherwise 2. It then steps down one grade at a time while the
    /// first snack of that grade needs a higher kitchen level than the current one. The loop stops
    /// early if the kitchen can already level up by user level, and grade 0 is kept whatever its
    /// kitchen level. Example: at level 25, with a grade-2 snack needing kitchen level 3 and the
    /// kitchen at level 1, grade 1 is checked next. Both names come from the same grade.
    /// </summary>
    public string[] GetCurrentSnackName()
    {
        SnackSetData snackset = GameDataManager.Instance.gameData.snackSetTable[baseStat.snack[data.currentSnackSetIndex]];

        string[] currentSetName = new string[2];                

        int gradeN=0;
        if (data.animalLevel < 10 || !TutorialManager.instance.finished_wholeTutorial)
        {
            gradeN = 0;
        }
        else if (data.animalLevel < 20)
        {
            gradeN = 1;
        }
        else
        {
            gradeN = 2;
        }
        int snackKitchenLevel = (int)(GameDataManager.Instance.gameData.snackTable[snackset.snack1[gradeN]].kitchenLevel);
        while (snackKitchenLevel > KitchenManager.instance.kitchenLevel && gradeN >= 1)
        {
            if (KitchenManager.instance.IsLevelUpEnable_userLevel())
                break;

            gradeN--;
            snackKitchenLevel = (int)(GameDataManager.Instance.gameData.snackTable[snackset.snack1[gradeN]].kitchenLevel);

        }
        currentSetName[0] = snackset.snack1[gradeN];
        currentSetName[1] = snackset.snack2[gradeN];

        return currentSetName;
    }

    /// <summary>
    /// True only if key is a wanted snack of the current set whose slot has not been eaten yet.
    /// </summary>
    public bool CheckWantedSnack(string key)
    {
        string[] currentSnackName = GetCurrentSnackName();
        bool found = false;
        
        if (currentSnackName[0] == key)
        {
            if(data.bSnackEat[0] != true)
                found = true;
        }
        if (currentSnackName[1] == key)
        {
            if(data.bSnackEat[1] != true)
                found = true;
        }

        return found;
    }
    /// <summary>
    /// Petting requires the cooldown to be at or near 0 and no controller sequence to be running.
    /// </summary>
    public bool IsPetEnable()
    {
        if (data.petRemainTime <= float.Epsilon && animalController.OnGoingSequence == false)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Snacks are allowed once remainSnackTime is at or below float.Epsilon, which includes the -1
    /// set by SetSnack_Eatable.
    /// </summary>
    public bool IsEatSnackEnable()
    {
        if (data.remainSnackTime <= float.Epsilon)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IsGiftEnable()
    {
        if(animalInviteType == AnimalInviteType.inGarden)
        {
            return true;
        }
        return false;
    }
    public bool IsGiveLetterEnable()
    {
        if (!data.getLetterToday)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// True once experience covers the requirement of the current level from getCurrentLevelExp.
    /// </summary>
    public bool IsLevelUpEnable()
    {

        if (data.animalExp >= getCurrentLevelExp(data.animalLevel))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Low means the cage env point is at or below a third of envMin plus envMax from the saved
    /// data.
    /// </summary>
    public bool IsEnvGaugeLow()
    {
        Cage cage = transform.GetComponentInParent<Cage>();
        if ((int)cage.envPoint <= (int)(data.envMin + data.envMax) / 3.0f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IsHappyBufTime()
    {
        if(data.remainHappyTime > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IsUnHappyBufTime()
    {
        if (data.remainUnHappyTime > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// A quest is offered only to an animal that is fed, has its pet cooldown running, has no quest
    /// assigned and no happy or unhappy buff, and is not a graduated invite.
    /// </summary>
    public bool IsAnimalQuestEnable()
    {
        if (GetCurrentMealCondition() != MealCondition.ate)
            return false;
        if (IsPetEnable() == true)
            return false;
        if (currentAnimalQuest != null)
            return false;
        if (IsHappyBufTime() == true)
            return false;
        if (IsUnHappyBufTime() == true)
            return false;

        if (animalInviteType == AnimalInviteType.graduatedAnimalInvite)
            return false;

        return true;
    }

    public void SetAnimalQuest(AnimalQuest animalQuest)
    {
        currentAnimalQuest = animalQuest;
    }

    public void RemoveAnimalQuest()
    {
        currentAnimalQuest = null;
    }

    /// <summary>
    /// Sets or refreshes the buff time; the effect is spawned only if none is shown.
    /// </summary>
    public void StartHappyBuf(float time)
    {
        data.remainHappyTime = time;
        if(happybufFX == null)
            happybufFX = animalFxrender.animalCommonObjectHolder.RenderFx_top("HappyBuf");
    }

    /// <summary>
    /// Forces the sulk face on every call, even when the effect already exists.
    /// </summary>
    public void StartUnHappyBuf(float time)
    {
        data.remainUnHappyTime = time;
        animalFxrender.faceRenderer.SetFace(FaceType.sulk, true);
        if (unhappybufFX == null)
            unhappybufFX = animalFxrender.animalCommonObjectHolder.RenderFx_top("UnHappyBuf");
    }

    /// <summary>
    /// Setting the time to zero ends the buff at the next check, where the simulation clears the
    /// face.
    /// </summary>
    public void RemoveUnhappyBuf()
    {
        data.remainUnHappyTime = 0;
    }

    /// <summary>
    /// Succeeds only when petting is enabled and no animal event is running. Experience is
    /// 1.1^(level - 1) rounded up: 1 at level 1 and 3 at level 10. It resets the pet gauge,
    /// restarts the cooldown at petTime, hides the pet prompts, raises AnimalPetAdd and counts the
    /// pet in the record and the tutorial.
    /// </summary>
    public bool PetSuccess()
    {
        if ( IsPetEnable() == true && animalEventMaker.animalEventState == AnimalEventMaker.AnimalEventState.none)
        {
            //petpoint
            int exp = Mathf.CeilToInt(Mathf.Pow(1.1f, (data.animalLevel - 1)));
            AddAnimalExp(exp);
            animalFxrender.RenderAnimalExpPoint(exp);
            data.petGuageAmount = 0;
            animalFxrender.animalCommonObjectHolder.emoticonUI.close(Emoticon.pet);
            animalFxrender.animalCommonObjectHolder.petTutorial.EndTutorial();
            data.petRemainTime = (int)baseStat.petTime;

            if (AnimalPetAdd != null)
                AnimalPetAdd(this);

            // Mission
            if(TutorialManager.instance != null)
            {
                TutorialManager.instance.petTutorialNum++;
            }

            data.animalRecord.petCount++;
            return true;
        }

        return false;
    }



    /// <summary>
    /// Random.Range for floats is inclusive at both ends; a roll below interactionSuccessRatio
    /// succeeds.
    /// </summary>
    public bool TryInteraction()
    {
        float random = UnityEngine.Random.Range(0f, 1f);
        if (random < interactionSuccessRatio)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// Runs only after the whole tutorial is finished. The animal speaks when its env score is 0 or
    /// less, which with GetEvnSmilePoint means the cage env point is below the level's min.
    /// </summary>
    public void AnimalAdviseTalk()
    {
        if (TutorialManager.instance.finished_wholeTutorial == true)
        {
            
            if (GetEvnSmilePoint(GetCurrentEnvMin(), GetCurrentEnvMax(), (int)gameObject.GetComponentInParent<Cage>().envPoint)<=0)
            {
                animalFxrender.animalCommonObjectHolder.talkBalloonUI.Open(TextHelper.GetText("AnimalAdvise_Env_notEnough")); 
                return;
            }
        }
    }

    /// <summary>
    /// Updates the reward display only when the info panel is open and showing this animal.
    /// </summary>
    public void renderAnimalExpAtUI(ResourceType rewardType, int num)
    {
        // 현재 UI창에 있는 동물 성장치 update
        if (AnimalInfoUIController.instance.animalInfoUI.activeInHierarchy == true
            && AnimalInfoUIController.instance.animalstat == this)
        {
            AnimalInfoUIController.instance.renderRewardUI(rewardType, num);
        }
    }


    /// <summary>
    /// Ticks once per second of scaled time until stopped. Each tick lowers the pet cooldown. For
    /// non-teachers it also counts down snacks and buffs and awards the smile total every
    /// EXP_GETHER_TIME ticks. It then counts down the stay of graduated invites and refreshes
    /// emoticons when no event or sequence is running.
    /// </summary>
    IEnumerator simulateStatByTime()
    {
         
        while (true)
        {
            // Decrements only while above Epsilon and clamps at 0, so a pet-ready animal stays at
            // 0.
            if (data.petRemainTime > float.Epsilon)
            {
                data.petRemainTime -= 1f;
                if (data.petRemainTime < 0)
                {
                    data.petRemainTime = 0;
                }
            }
            if (animalInviteType != AnimalInviteType.teacher)
            {
                // Counts down only while the cooldown is active. The value can drop below 0 here,
                // which still reads as ready.
                if (IsEatSnackEnable() == false)
                {
                    data.remainSnackTime -= 1f;
                }
               

                // If the buff is active but no effect is shown, StartHappyBuf spawns one using the
                // remaining time.
                if (IsHappyBufTime() == true)
                {
                    data.remainHappyTime -= 1f;
                    if(happybufFX == null)
                    {
                        StartHappyBuf(data.remainHappyTime);
                    }
                    
                }
                else
                {
                    // When the buff ends, the face is reset and the effect is destroyed.
                    if(happybufFX != null)
                    {
                        animalFxrender.faceRenderer.clearFace();
                        Destroy(happybufFX);
                        happybufFX = null;
                    }
                }
                // Same handling for the unhappy buff; StartUnHappyBuf also sets the sulk face.
                if (IsUnHappyBufTime() == true)
                {
                    data.remainUnHappyTime -= 1f;
                    if (unhappybufFX == null)
                    {
                        StartUnHappyBuf(data.remainUnHappyTime);
                    }
                }
                else
                {
                    if (unhappybufFX != null)
                    {
                        animalFxrender.faceRenderer.clearFace();
                        Destroy(unhappybufFX);
                    }
                }

                // At each award, the cached smile total is added as experience for in-garden
                // animals; it may be negative and is clamped by AddAnimalExp. For every
                // non-teacher type the total is also passed to DanceTimeManager and shown on the
                // UI and as a floating number. The countdown then restarts at EXP_GETHER_TIME
                // without the random offset.
                data.remainExpTime--;
                if (data.remainExpTime <= 0)
                {
                    updateTotalSmilePoint();
                    if (animalInviteType == AnimalInviteType.inGarden)
                    {
                        AddAnimalExp(data.totalSmilePoint);
                        if (UnityEngine.Random.Range(0f, 1f) < ANIMAL_ADVISE_RATIO)
                        {
                            AnimalAdviseTalk();
                        }
                    }
                    DanceTimeManager.instance.AddHappyPoint(data.totalSmilePoint);

                    renderAnimalExpAtUI(ResourceType.animalExp, data.totalSmilePoint);
                    animalFxrender.RenderAnimalExpPoint(data.totalSmilePoint);

                    data.remainExpTime = EXP_GETHER_TIME;
                }
            }           //교사 추가된  조건 = 스탯만 오르지 않으면됨

            // Graduated invites count down their stay by one each tick. At 0, the goodbye sequence
            // starts whenever no controller sequence is running.
            if (animalInviteType == AnimalInviteType.graduatedAnimalInvite)
            {
                data.remainInviteTime--;
                if (data.remainInviteTime <= 0f)
                {
                    data.remainInviteTime = 0f;
                    AnimalController animalController = this.GetComponent<AnimalController>();
                    if(animalController.OnGoingSequence == false)
                    {
                        StartCoroutine(animalController.InvitedAnimalGoodByeSequence());
                    }
                }
            }

            // Emoticons are changed only when the FX holder exists and no animal event or
            // controller sequence is running.
            if (animalFxrender.animalCommonObjectHolder != null && animalEventMaker.animalEventState == AnimalEventMaker.AnimalEventState.none
                && animalController.OnGoingSequence == false) 
            {
                //Emoticon UI 출력
                if(animalInviteType == AnimalInviteType.inGarden)
                {
                    // Both wait and hungry show the eat emoticon. Hungry also sets the sulk face
                    // and starts a 60 second unhappy buff unless its effect is already shown.
                    if (GetCurrentMealCondition() == MealCondition.wait)
                    {
                        animalFxrender.animalCommonObjectHolder.emoticonUI.open(Emoticon.eat);
                    }
                    else if (GetCurrentMealCondition() == MealCondition.hungry)
                    {
                        animalFxrender.animalCommonObjectHolder.emoticonUI.open(Emoticon.eat);

                        if (animalFxrender.faceRenderer.currentFace != FaceType.sulk)
                        {
                            animalFxrender.faceRenderer.SetFace(FaceType.sulk, true);
                        }
                        if(unhappybufFX == null)
                        {
                            StartUnHappyBuf(60.0f);
                        }
                    }
                    else
                    {
                        animalFxrender.animalCommonObjectHolder.emoticonUI.close(Emoticon.eat);
                    }

                    if (IsLevelUpEnable())
                    {
                        animalFxrender.animalCommonObjectHolder.emoticonUI.open(Emoticon.levelup);
                    }
                }


                // Applies to every invite type: an animal ready for petting shows the pet emoticon
                // and the pet tutorial.
                if (IsPetEnable())
                {
                    animalFxrender.animalCommonObjectHolder.emoticonUI.open(Emoticon.pet);
                    animalFxrender.animalCommonObjectHolder.petTutorial.StartTutorial();
                }
               
            }

            yield return new WaitForSeconds(1f);
        }
    }
}

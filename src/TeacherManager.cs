/*
 * Lets teacher animals feed the other animals in their cage, both as a catch-up when the player
 * returns and continuously during play. check_elapsedTimeAndGiveMeal runs whenever TimeChecker
 * raises elaspedTimeEvent. It counts the meal times that passed since the last saved time, spends
 * meal stock on each normal animal in every cage that has a teacher, and opens a popup with the
 * count and whether stock ran out. CheckAndGiveMealOnPlay polls every three seconds while the
 * play-feeding setting is on and sends an idle teacher to each hungry idle animal. Both paths draw
 * from the same ResourceManager meal stock, and one static instance is kept.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class TeacherManager : MonoBehaviour {

	public static TeacherManager instance;

	/// <summary>
	/// This is the upper bound on catch-up meals for one return. elapsedMealTimes is clamped to it,
	/// so at three meal times a day at most seven days of feeding are replayed.
	/// </summary>
	public static int MAX_MEALTIME = 21;

	/// <summary>
	/// The catch-up check sets this when meals were due and some cage has a teacher; it decides
	/// whether the report popup opens.
	/// </summary>
	public bool bOpenPopupUI;
	/// <summary>
	/// This stays true unless some catch-up feeding found no meal in stock, and it picks between
	/// the two popup texts.
	/// </summary>
	public bool bMealComplete;
	public int elapsedMealTimes;
	public int totalConsumedMeal;

    private bool onTeacherMealAction = false;
    public float mealCheckWaitTime = 3.0f;

	void Awake() {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			// Destroy(this) removes only this duplicate component, leaving the GameObject and the
			// first instance in place.
			Destroy (this);
		}

        onTeacherMealAction = false;
	} 

    void OnEnable()
    {
        // The subscription lasts while this component is enabled. TimeChecker raises the event
        // after its Start when a save time exists and on each resume, so catch-up feeding runs at
        // those moments.
        TimeChecker.elaspedTimeEvent += new TimeChecker.TimeAlarm(check_elapsedTimeAndGiveMeal);
    }

    void OnDisable()
    {
        TimeChecker.elaspedTimeEvent -= new TimeChecker.TimeAlarm(check_elapsedTimeAndGiveMeal);
    }

    void Start() {
        StartCoroutine(CheckAndGiveMealOnPlay());
    }


	/// <summary>
	/// Adds teacher_add_ration once for each teacher in the cage whose skill type matches. For
	/// example, two matching teachers and one other give twice the ration, and a cage with no
	/// matching teacher gives 0.
	/// </summary>
	public float GetCurrentCageTeacerCandyBonusFactor(SkillType skilltype, Cage cage) {
		AnimalStat[] teacherList = cage.GetTeacherAnimalStats ();
		float candyBonus = 0;
		foreach (AnimalStat anim in teacherList) {
			if (anim.baseStat.skillType == skilltype) {
				candyBonus += AnimalStat.teacher_add_ration;
			}
		}
		return candyBonus;
	}

    /// <summary>
    /// Teacher status comes from the base-stat tier alone: any tier of 1000 or more counts as a
    /// teacher.
    /// </summary>
    public bool isTeacherAnimal(AnimalType animalType)
    {
        if (GameDataManager.Instance.gameData.animalBaseStatTable[animalType].tier >= 1000)
            return true;
        else
            return false;
    }


    void check_elapsedTimeAndGiveMeal()
    {
        bOpenPopupUI = false;
        System.DateTime gameStartTime = new System.DateTime(2017, 5, 18);
        System.DateTime compareTime = TimeChecker.instance.GetLastSavedTime();

        elapsedMealTimes = 0;
        totalConsumedMeal = 0;

        // Both times are measured in whole days from the same midnight reference, so the
        // difference counts the calendar-day boundaries crossed. For example, saving at 23:00 and
        // checking at 01:00 the next day gives 1, even though only two hours passed.
        int elaspedDay =System.DateTime.Now.Subtract(gameStartTime).Days - compareTime.Subtract(gameStartTime).Days;
        if (elaspedDay >= 1)
        {
            elapsedMealTimes = elaspedDay * 3;
            compareTime.AddDays(elaspedDay);
        }

        // Adds the meals still left on the saved day and subtracts those still left today. For
        // example, one day later with 2 left at saving and 1 left now gives 3 + 2 - 1 = 4 meal
        // times.
        int lastLeftMealTime = ScheduleManager.instance.GetTodayLeftMealTime(compareTime);
        int currentLeftMealTime = ScheduleManager.instance.GetTodayLeftMealTime(System.DateTime.Now);
        elapsedMealTimes += lastLeftMealTime;
        elapsedMealTimes -= currentLeftMealTime;

        // Clamping keeps a clock set backwards from producing a negative count, and it caps long
        // absences at MAX_MEALTIME.
        elapsedMealTimes = Mathf.Clamp(elapsedMealTimes, 0, MAX_MEALTIME);


		if (elapsedMealTimes > 0) {
			bMealComplete = true;
			foreach (Cage cage in CageManager.instance.CageArray) {
				if (cage.GetTeacherAnimalNum () > 0) {
					bOpenPopupUI = true;

					AnimalStat[] animalControllers = cage.GetNormalAnimalStats ();
					bool[] completeGiveMealByAnimal = new bool[animalControllers.Length];

					// Each pass of this loop is one missed meal time, and every normal animal in
					// the cage is offered one meal per pass. Stock therefore drops by up to the
					// number of animals times elapsedMealTimes per cage.
					for (int i = 0; i < elapsedMealTimes; i++) {
						foreach (AnimalStat animalStat in animalControllers) {
                            System.DateTime nextMealTime;


                            //처음 ....무조건 줘야 한다. -> 이미 먹고 돌아왔을수 있신수 있다 그것을 방지
                            if (i == 0) {
                                // On the first pass the meal slot comes from the save time rather
                                // than from the animal, so each animal's last meal is compared
                                // against the same slot. With a slot at 12:00, a last meal at
                                // 10:30 skips the animal and a last meal at 08:00 feeds it.
                                nextMealTime = ScheduleManager.instance.GetNextMealTimeFromLastSaveTime(TimeChecker.instance.GetLastSavedTime());
                                //3시간 이내일때만번 체크 준다.
                                if ((nextMealTime - animalStat.data.lastMealTime).TotalSeconds < 3 * 60 * 60)
                                {
                                }
                                else {
                                    string selectedMeal = ResourceManager.instance.SelectOneMeal();

                                    if (selectedMeal != null)
                                    {
                                        //선생님이 준다
                                        ResourceManager.instance.MinusMeal(selectedMeal, 1);
                                        animalStat.EatMealByTeacher(selectedMeal);

                                        // Recording the slot as the last meal time lets the later
                                        // passes step forward from it through GetNextMealTime.
                                        animalStat.data.lastMealTime = nextMealTime;
                                        totalConsumedMeal++;
                                    }
                                    else {
                                        // Empty stock ends feeding for the current pass and marks
                                        // the report as run out. Meals already given stay counted
                                        // in totalConsumedMeal.
                                        bMealComplete = false;
                                        break;
                                    }
                                }
                            }
                            else {
                                // Later passes advance each animal's own schedule by one meal time
                                // from its recorded last meal.
                                nextMealTime = ScheduleManager.instance.GetNextMealTime(animalStat.data.lastMealTime);

                                //각 동물에게 식사시간을 넣어 먹을게 있는지 체크 
                                string selectedMeal = ResourceManager.instance.SelectOneMeal();

                                if (selectedMeal != null)
                                {
                                    //선생님이 준다
                                    ResourceManager.instance.MinusMeal(selectedMeal, 1);
                                    animalStat.EatMealByTeacher(selectedMeal);

                                    animalStat.data.lastMealTime = nextMealTime;
                                    totalConsumedMeal++;
                                }
                                else {
                                    bMealComplete = false;
                                    break;
                                }
                            }
						}
					}
				}
			}
		}

		// On return the player is told what the teachers fed while away, and when the meals ran out.
		if (bOpenPopupUI) {
			msgPopupUIController.instance.open(TextHelper.GetText(bMealComplete ? "teacherMeal_complete" : "teacherMeal_noMeal", elapsedMealTimes.ToString()));
		}
	}

    /// <summary>
    /// This endless poll is started from Start. Each cycle waits three seconds, then walks every
    /// cage with a teacher if the play-feeding setting is on and no dance time is running.
    /// </summary>
    IEnumerator CheckAndGiveMealOnPlay()
    {
        while (true)
        {
                yield return new WaitForSeconds(3f);

                if (SettingMenuUIController.instance.giveMealOnPlay == true
                    && DanceTimeManager.instance.GetCurrentDanceState() != DanceTimeManager.danceState.danceTime)
                {
                    foreach (Cage currentCage in CageManager.instance.CageArray)
                    {
                        if (currentCage.GetTeacherAnimalNum() > 0)
                        {
                            AnimalStat[] animalStats = currentCage.GetNormalAnimalStats();

                            foreach (AnimalStat animalStat in animalStats)
                            {
                                if (animalStat.GetCurrentMealCondition() != MealCondition.ate)
                                {
                                    // Animals already in a sequence are skipped this cycle and
                                    // reconsidered on the next poll.
                                    AnimalController selectedAnimalController = animalStat.GetComponent<AnimalController>();
                                    if (selectedAnimalController.OnGoingSequence == true)
                                        continue;

                                        AnimalController[] teacherControllers = currentCage.GetTeacherAnimalControllers();

                                        // Only teachers that are not in a sequence may feed. One
                                        // is picked with the integer Random.Range, whose upper
                                        // bound is exclusive, so every idle teacher can be chosen.
                                        var NoneOnGoingSequenceTeacherControllers = teacherControllers.Where(controller =>
                                                                                                        controller.OnGoingSequence == false);
                                        int controllerCount = NoneOnGoingSequenceTeacherControllers.Count();
                                        if (controllerCount > 0)
                                        {
                                            AnimalController selectedTeacherCotroller = NoneOnGoingSequenceTeacherControllers.ElementAt(Random.Range(0, controllerCount));

                                            string selectedMeal = ResourceManager.instance.SelectOneMeal();

                                            if (selectedMeal != null)
                                            {
                                                // Stock is spent before the feeding coroutine
                                                // starts. The three-second wait spaces out
                                                // consecutive feedings within one cage walk.
                                                ResourceManager.instance.MinusMeal(selectedMeal, 1);
                                                StartCoroutine(selectedTeacherCotroller.GiveMealToAnimal(selectedAnimalController, selectedMeal));
                                                yield return new WaitForSeconds(3f);
                                            }
                                            else
                                            {
                                                // With no stock, the teacher says so in a speech
                                                // balloon and the loop pauses ten seconds before
                                                // moving on to the next animal.
                                                selectedTeacherCotroller.GetComponent<AnimalFXrender>().animalCommonObjectHolder.talkBalloonUI.Open(TextHelper.GetText("cantGiveMeal_noMeal"));
                                                yield return new WaitForSeconds(10f);
                                            }
                                        }
                                }
                            }
                        }
                    }
                }
        }
    }

}

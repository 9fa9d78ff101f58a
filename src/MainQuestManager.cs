/*
 * Runs one main quest at a time through the phases ready, open, achievedGoal, wait and close,
 * taking quest definitions from GameDataManager's quest dictionary. OnEnable subscribes handlers
 * to many static game events. A handler adds to goalCount1 only when the current quest's goal type
 * matches and the phase is open, and checkQuestGoal moves the quest to achievedGoal once
 * goalCount1 reaches goalCount. ToWaitOrClose picks the next quest: it follows nextId during the
 * tutorial and draws random daily quests afterwards. A coroutine ticking once a second counts down
 * the wait and then calls ToReady. Quest data names after-actions as strings, and CheckAfterAction
 * maps these to local methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Singleton component. The phase, counter and once-only flags below make up the whole quest state,
/// and each phase change also pushes that state to the MainQuestSlotUI and
/// MainQuestPopUpUIController singletons.
/// </summary>
public class MainQuestManager : MonoBehaviour{

	/// <summary>
	/// Assigned by the first instance to run Awake; any later instance removes itself.
	/// </summary>
	public static MainQuestManager Instance = null;
	/// <summary>
	/// Key of the current quest in questDictionary; it is cast to int whenever it is passed to
	/// ToReady.
	/// </summary>
	public ScInt currentQuestIndex = 0;
	/// <summary>
	/// Progress toward currentQuestData.goalCount. Some handlers add to it, while others overwrite
	/// it with a recomputed total (object count, env point, snack stock). ToReady and ToWaitOrClose
	/// reset it to 0.
	/// </summary>
	public int goalCount1 = 0;
	/// <summary>
	/// Seconds left in the wait phase, decremented by checkQuestTime; set to -1 when the quest
	/// chain closes.
	/// </summary>
	public int remainTime = 0;
	public MainQuestPhase questPhase;
	public QuestData currentQuestData;
	/// <summary>
	/// True after Reset and ToWaitOrClose, cleared at the end of ToOpen; ToOpen uses it so the
	/// tutorial snack reset happens only on a quest's first opening.
	/// </summary>
	public bool isFirstOpen = true;
	/// <summary>
	/// These played flags make the open dialog, the achieved dialog and openAfterFunc run at most
	/// once per quest; ToReady clears them all.
	/// </summary>
	public bool playedOpenAfterFunc = false;
	public bool playedAchievedAfterFunc = false;
	public bool playedOpenEventDialog = false;
	bool playedAchieveEventDialog = false;
	[HideInInspector]
	public System.Action openAfterFunc;
	/// <summary>
	/// Built from repeatableOpenAfterAction and invoked on every CheckAndTryEventDialogAndAfterFunc
	/// call made while the quest is open.
	/// </summary>
	public System.Action repeatableOpenAfterFunc;
	/// <summary>
	/// Holds the countdown coroutine started once in Start; it loops for the life of the component.
	/// </summary>
	IEnumerator checkTimeCoroutine;

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		}

		else if (Instance != this) {
			// Destroy(this) removes only this component, not its GameObject.
			Destroy (this);
		}
	}
	/// <summary>
	/// Reloads currentQuestData for the current key without changing the phase, counters or flags.
	/// </summary>
	public void loadcurrentQuest()
	{
		currentQuestData = GameDataManager.Instance.gameData.questDictionary[currentQuestIndex];
	}
	/// <summary>
	/// Re-enters whatever phase questPhase already holds so the slot UI matches it. Ready and open
	/// rerun their transition methods (ToReady clears goalCount1, and ToOpen re-evaluates goals
	/// based on current state), while wait and close only set the slot UI.
	/// </summary>
	void Start()
	{
		Debug.Log("MainQuestManager start()");
		if(this.questPhase == MainQuestPhase.ready)
		{
			ToReady((int)this.currentQuestIndex);
		}
		else if(this.questPhase == MainQuestPhase.open)
		{
			ToOpen();
		}
		else if(this.questPhase == MainQuestPhase.achievedGoal)
		{
			ToAchievedGoal();
		}
		else if(this.questPhase == MainQuestPhase.wait)
		{
			MainQuestSlotUI.instance.SetWait();
		}
		else if(this.questPhase == MainQuestPhase.close)
		{
			MainQuestSlotUI.instance.SetClose();
		}

		// Started after the phase is restored so the first tick sees the final phase.
		checkTimeCoroutine = checkQuestTime();
		StartCoroutine(checkTimeCoroutine);

		MainQuestPopUpUIController.instance.UpdateUIInfo();
	}

	/// <summary>
	/// Restarts from scratch at the given quest; ToReady repeats the flag clearing and also sets
	/// the phase and UI.
	/// </summary>
	public void Reset(int questIndex)
	{
		this.isFirstOpen = true;

		currentQuestData = GameDataManager.Instance.gameData.questDictionary[questIndex];

		// Only logs; execution continues with a null currentQuestData.
		if(currentQuestData == null){
				Debug.LogError("currentQuestData==null   questIndex: " + questIndex);
		}
		currentQuestIndex = questIndex;
		goalCount1 = 0;
		playedOpenAfterFunc = false;
		playedAchievedAfterFunc = false;
		playedOpenEventDialog = false;

		playedAchieveEventDialog = false;
		ToReady(questIndex);
	}
	/// <summary>
	/// Every subscription here is mirrored in OnDisable. Several events get two handlers, and each
	/// handler filters by its own goal type, so at most one of them counts for the current quest.
	/// </summary>
	void OnEnable()
	{

		// Subscribed before CheckNewMonth, and multicast delegates run in subscription order. So
		// on a month change the daily reset runs first, and if it moves the quest to ready,
		// CheckNewMonth no longer sees the open phase.
		ScheduleManager.monthChanged += this.ResetDailyQuest;

		AnimalStat.AnimalEatAdd += this.AnimalEat;
		AnimalStat.AnimalPetAdd += this.AnimalPet;
		AnimalStat.AnimalEatSnackSet += this.Check_EatSnackSet;

		Cage.InvitedAnimal += this.AnimalInvited;
		Cage.InvitedAnimal += this.CheckAnimalTypeAndLevel;

		Cage.BuyEnvObjectEvent += this.Got_EnvObject;
		Cage.BuyEnvObjectEvent += this.Check_EnvPoint;

		CageManager.OutEnvObjectEvent += this.Check_EnvPoint;

		AnimalStat.AnimalLevelUp += this.CheckAnimalTypeAndLevel;

		ContestManager.ContestFinished += this.CheckEnterContest;
		ExplorePopupUIController.Entered_explore += this.Entered_Explore;
		ContestManager.ContestFinished += this.CheckWinContest;
		ScheduleManager.monthChanged += this.CheckNewMonth;

		AnimalController.EatActivitiesCandyEvent += this.Check_EatActivitiesCandy;
		EnvObject.HarvestFoodEvent += this.Check_HarvestFoodType;


		// InventoryAmountChanged feeds both the snack check and the meal check.
		ResourceManager.InventoryAmountChanged += this.Check_GotSnack;
		ResourceManager.InventoryAmountChanged += this.Check_BuyMeal;

		AnimalQuest.AnimalQeustSusscessEvent += this.Check_success_animalQuest;

		DanceTimeManager.dancetimeStartEvent += this.Check_danceTimeEvent;

		AnimalController.AnimalSimpleTouchEvent += this.Check_simpleTouch;
		DanceTimeManager.getHappypointEvent += this.Check_danceTimeHappyPoint;
		ResourceUIController.gardenNameChanged += this.Check_gardenNameChange;

		PlatformScreenshot.screenShotEvent += this.Check_screenShot;

		AnimalInfoUIController.Edit_AnimalNameEvent += this.Check_EditAnimalName;
		AnimalStat.WriteLetterEvent += this.Check_writeLetter;

		ScheduleYearUIController.ScheduleYearUIOpen += this.Check_ScheduleYearUIOpen;

		CageManager.buySlotEvent += this.Check_CageSlot;
	}

	/// <summary>
	/// Removes each handler added in OnEnable; otherwise the static events would keep calling this
	/// disabled component.
	/// </summary>
	void OnDisable()
	{
		ScheduleManager.monthChanged -= this.ResetDailyQuest;

		AnimalStat.AnimalEatAdd -= this.AnimalEat;
		AnimalStat.AnimalPetAdd -= this.AnimalPet;
		AnimalStat.AnimalEatSnackSet -= this.Check_EatSnackSet;

		Cage.InvitedAnimal -= this.AnimalInvited;
		Cage.InvitedAnimal -= this.CheckAnimalTypeAndLevel;
		Cage.BuyEnvObjectEvent -= this.Got_EnvObject;
		Cage.BuyEnvObjectEvent -= this.Check_EnvPoint;

		CageManager.OutEnvObjectEvent -= this.Check_EnvPoint;

		AnimalStat.AnimalLevelUp -= this.CheckAnimalTypeAndLevel;

		ContestManager.ContestFinished -= this.CheckEnterContest;
		ExplorePopupUIController.Entered_explore -= this.Entered_Explore;
		ContestManager.ContestFinished -= this.CheckWinContest;
		ScheduleManager.monthChanged -= this.CheckNewMonth;

		AnimalController.EatActivitiesCandyEvent -= this.Check_EatActivitiesCandy;
		EnvObject.HarvestFoodEvent -= this.Check_HarvestFoodType;


		ResourceManager.InventoryAmountChanged -= this.Check_GotSnack;
		ResourceManager.InventoryAmountChanged -= this.Check_BuyMeal;

		AnimalQuest.AnimalQeustSusscessEvent -= this.Check_success_animalQuest;

		DanceTimeManager.dancetimeStartEvent -= this.Check_danceTimeEvent;

		AnimalController.AnimalSimpleTouchEvent -= this.Check_simpleTouch;

		DanceTimeManager.getHappypointEvent -= this.Check_danceTimeHappyPoint;

		ResourceUIController.gardenNameChanged -= this.Check_gardenNameChange;

		PlatformScreenshot.screenShotEvent -= this.Check_screenShot;

		AnimalInfoUIController.Edit_AnimalNameEvent -= this.Check_EditAnimalName;
		AnimalStat.WriteLetterEvent -= this.Check_writeLetter;

		ScheduleYearUIController.ScheduleYearUIOpen -= this.Check_ScheduleYearUIOpen;

		CageManager.buySlotEvent -= this.Check_CageSlot;
	}


	/// <summary>
	/// Clears progress and once-only flags, loads the quest's data, then enters ready. If the key
	/// is missing, only an error is logged and currentQuestData keeps its previous value.
	/// </summary>
	public void ToReady(int questIndex)
	{
		this.goalCount1 = 0;
		playedOpenAfterFunc = false;
		playedAchievedAfterFunc = false;
		playedOpenEventDialog = false;

		playedAchieveEventDialog = false;
		if(GameDataManager.Instance.gameData.questDictionary.ContainsKey(questIndex))
		{
			this.currentQuestData = GameDataManager.Instance.gameData.questDictionary[questIndex];
		}
		else
		{
			Debug.LogError("GameDataManager.Instance.gameData.questDictionary에 questIndex가 없습니다. questIndex:" + questIndex);
		}
		if(currentQuestData == null){
				Debug.LogError("currentQuestData==null   questIndex: " + questIndex);
		}
		// The phase is set even when loading failed.
		this.questPhase = MainQuestPhase.ready;
		MainQuestSlotUI.instance.SetReady();
	}

	/// <summary>
	/// Returns true after writing the next quest's key into currentQuestIndex, or false when the
	/// chain ends (after a tutorialEnd or a dailyQuest02 quest). It does not load the new data;
	/// callers do that through ToReady. The checks run in this order: tutorialEnd stops,
	/// tutorialAfter follows nextId, an unfinished tutorial follows nextId, and otherwise a daily
	/// quest is drawn.
	/// </summary>
	bool DeciedNextQuestIndex()
	{
		if(this.currentQuestData != null && this.currentQuestData.questType == QuestType.tutorialEnd)//끝 퀘스트면
		{
			return false;
		}

		if(this.currentQuestData != null && this.currentQuestData.questType == QuestType.tutorialAfter)//튜토리얼 후 퀘스트면
		{
			this.currentQuestIndex = this.currentQuestData.nextId;
			return true;
		}

		if(TutorialManager.instance.finished_wholeTutorial == false)
		{
			this.currentQuestIndex = this.currentQuestData.nextId;
			return true;
		}

		// Daily selection: a null currentQuestData (as ResetDailyQuest leaves it) picks
		// dailyQuest01, and dailyQuest01 leads to dailyQuest02. Any other quest type keeps this
		// dailyQuest01 default.
		QuestType nextQuestType = QuestType.dailyQuest01;

		if(currentQuestData == null)
		{
			nextQuestType = QuestType.dailyQuest01;
			
		}
		else if(currentQuestData.questType == QuestType.dailyQuest01)//지난 퀘스트가 일일 퀘스트일1이면
		{
			nextQuestType = QuestType.dailyQuest02;

		}
		else if(currentQuestData.questType == QuestType.dailyQuest02)//지난 퀘스트가 일일 퀘스트2이면
		{
			return false;

		}
		string nextQuestThunmnail;
		IEnumerable<KeyValuePair<ScInt, QuestData>> selectedDailtQuest;
		// The candidate pool holds quests of the chosen type with id of 1000 or more; in a
		// graduation month it is limited to thumbnail "naru", otherwise that thumbnail is
		// excluded. Both branches assign the same string, and only the comparison differs.
		if(ScheduleManager.instance.monthlyScheduleData[ScheduleManager.instance.currentMonthIndex].graduation == true)
		{
			nextQuestThunmnail = "naru";
			selectedDailtQuest = GameDataManager.Instance.gameData.questDictionary.Where(questData => questData.Value.thumbnail == nextQuestThunmnail && questData.Value.questType == nextQuestType && questData.Value.id >= 1000);
		}
		else
		{
			nextQuestThunmnail = "naru";
			selectedDailtQuest = GameDataManager.Instance.gameData.questDictionary.Where(questData => questData.Value.thumbnail != nextQuestThunmnail && questData.Value.questType == nextQuestType && questData.Value.id >= 1000);
		}

		Debug.Log("selectedDailtQuest.Count() :" + selectedDailtQuest.Count());

		// Random.Range with int bounds excludes the maximum, so 4 candidates give an index from 0
		// to 3. The deferred Where query is re-enumerated for each Count and for ElementAt. An
		// empty pool makes ElementAt throw, so the table needs a match for every type and month
		// kind.
		KeyValuePair<ScInt, QuestData> nextQuest = selectedDailtQuest.ElementAt(Random.Range(0, selectedDailtQuest.Count()));

		this.currentQuestIndex = nextQuest.Value.id;

		return true;

	}

	/// <summary>
	/// Runs on every month change once the whole tutorial is finished. A tutorialEnd quest restarts
	/// only if it is closed, a tutorialAfter quest never restarts, and any other quest restarts
	/// whatever its phase, which discards progress.
	/// </summary>
	void ResetDailyQuest(int num)
	{
		bool reset = false;
		if(TutorialManager.instance.finished_wholeTutorial == true && currentQuestData != null)
		{
			if(currentQuestData.questType == QuestType.tutorialEnd)
			{
				if(questPhase == MainQuestPhase.close)
				{
					reset = true;
				}
			}
			else if(currentQuestData.questType == QuestType.tutorialAfter)
			{
				reset = false;
			}
			else
			{
				reset = true;
			}
		}
		if(reset == true)
		{
			// Nulling the data makes DeciedNextQuestIndex start a fresh daily cycle at
			// dailyQuest01; with null data it always reaches the random draw, so its return value
			// is not needed.
			this.currentQuestData = null;
			DeciedNextQuestIndex();
			this.ToReady((int)this.currentQuestIndex);
		}
	}

	/// <summary>
	/// The phase is set to open first because every goal handler counts only in the open phase.
	/// </summary>
	public void ToOpen()
	{
		this.questPhase = MainQuestPhase.open;

		if(currentQuestData.questGoalType == QuestGoalType.eat_animal)
		{
			
		}
		else if(currentQuestData.questGoalType == QuestGoalType.pet_animal)
		{
			// During the tutorial, zeroing every animal's pet timer makes them pettable at once.
			if(TutorialManager.instance.finished_wholeTutorial == false)
			{
				ResetPetRemainTime();
			}
		}
		else if(currentQuestData.questGoalType == QuestGoalType.got_animal)
		{
			// Goals that depend on existing state (animals owned, env objects, env point, cage
			// slots) are evaluated immediately with a null or default argument, so a goal already
			// met when the quest opens counts at once.
			CheckAnimalTypeAndLevel(null);
		}
		else if(currentQuestData.questGoalType == QuestGoalType.got_envobj)
		{
			Got_EnvObject(null);
		}
		else if(currentQuestData.questGoalType == QuestGoalType.got_snack)
		{
			
		}
		else if(currentQuestData.questGoalType == QuestGoalType.buy_meal)
		{
			
		}
		else if(currentQuestData.questGoalType == QuestGoalType.enter_contest)
		{
			if(TutorialManager.instance.finished_wholeTutorial == false)
			{
				// goalValue[0] is the contest type, and ResetContestTicket uses it as a ticket
				// key.
				ResetContestTicket(currentQuestData.goalValue[0]);
			}
		}
		else if(currentQuestData.questGoalType == QuestGoalType.win_contest)
		{
			
		}
		else if(currentQuestData.questGoalType == QuestGoalType.check_envPoint)
		{
			Check_EnvPoint(null);
		}
		else if(currentQuestData.questGoalType == QuestGoalType.startNewMonth)
		{
			
		}
		else if(currentQuestData.questGoalType == QuestGoalType.eat_activitiesCandy)
		{
			
		}
		else if(currentQuestData.questGoalType == QuestGoalType.harvest_food)
		{
			
		}
		else if(currentQuestData.questGoalType == QuestGoalType.eat_snackset)
		{
			// goalValue[0] is an animal type name here. Snacks are reset only on the quest's first
			// opening, so reopening after a reload does not refill them.
			if((TutorialManager.instance.finished_wholeTutorial == false) && (this.isFirstOpen == true))
			{
				ResetSnack(currentQuestData.goalValue[0]);
			}
		}
		else if(currentQuestData.questGoalType == QuestGoalType.free)
		{
			
		}
		else if(currentQuestData.questGoalType == QuestGoalType.CageSlotNum)
		{
			Check_CageSlot(SlotType.AnimalSlot);
		}



		MainQuestSlotUI.instance.SetOpen();
		MainQuestPopUpUIController.instance.UpdateUIInfo();		
		// Cleared after the UI update, so a later ToOpen call for this same quest skips the
		// first-open-only steps.
		this.isFirstOpen = false;

		// The actions are only built here; CheckAndTryEventDialogAndAfterFunc invokes them. An
		// unknown action string yields null.
		openAfterFunc = CheckAfterAction((string)currentQuestData.openAfterAction);
		repeatableOpenAfterFunc = CheckAfterAction((string)currentQuestData.repeatableOpenAfterAction);
	}

	/// <summary>
	/// Changes only the phase and the UI; the reward and closing action wait for ToWaitOrClose.
	/// </summary>
	public void ToAchievedGoal()
	{
		this.questPhase = MainQuestPhase.achievedGoal;
		MainQuestSlotUI.instance.SetAchievedGoal();
		MainQuestPopUpUIController.instance.UpdateUIInfo();
	}

	/// <summary>
	/// Ends the finished quest. DeciedNextQuestIndex changes only currentQuestIndex, so the wait
	/// time, close action and reward read below still come from the finished quest's
	/// currentQuestData.
	/// </summary>
	public void ToWaitOrClose()
	{
		this.goalCount1 = 0;

		if(DeciedNextQuestIndex())
		{
			this.questPhase = MainQuestPhase.wait;
			// For example, a nextQuestWaitTime of 60 gives about 60 one-second ticks before
			// ToReady loads the next quest.
			this.remainTime = currentQuestData.nextQuestWaitTime;
			MainQuestSlotUI.instance.SetWait();
		}
		else
		{
			this.questPhase = MainQuestPhase.close;
			// The value -1 marks the closed phase; checkQuestTime counts down only in wait, so it
			// stays at -1.
			this.remainTime = -1;
			MainQuestSlotUI.instance.SetClose();
		}

		this.isFirstOpen = true;


		// Unlike the open actions, the close action runs immediately and is not stored.
		System.Action repeatableGoalAchievedAction = CheckAfterAction((string)currentQuestData.closeAfterAction);
		if(repeatableGoalAchievedAction != null)
			repeatableGoalAchievedAction();


		// The string "n" means no reward, the same marker CheckAfterAction maps to doNothing.
		if(currentQuestData.rewardKey != "n")
		{
			RewardBox rewardBox = GameDataManager.Instance.gameData.rewardBoxTable[currentQuestData.rewardKey];
			RewardBoxRenderUIController.instance.StartRenderReward(rewardBox, null);
		}

		// Runs last so the locks reflect anything the close action unlocked.
		TutorialManager.instance.UpdateTutorialLocks();
	}

	/// <summary>
	/// Plays the quest's open or achieved event dialog once, when its event id is above 0, and
	/// passes OpenQuestPopup as the dialog's callback; otherwise the popup opens directly.
	/// Afterwards, in the open phase, the repeatable action runs on every call and the one-off
	/// action only on the first. playedOpenAfterFunc is set even when openAfterFunc is null.
	/// </summary>
	public void CheckAndTryEventDialogAndAfterFunc()
	{

		if(this.questPhase == MainQuestPhase.open && this.currentQuestData.questOpenEvent > 0 && playedOpenEventDialog == false)
		{
			EventDialogManager.instance.StartEvent(currentQuestData.questOpenEvent, OpenQuestPopup);
			playedOpenEventDialog = true;
		}
		else if(this.questPhase == MainQuestPhase.achievedGoal && this.currentQuestData.questAchievedEvent > 0 && playedAchieveEventDialog == false)
		{
			EventDialogManager.instance.StartEvent(currentQuestData.questAchievedEvent, OpenQuestPopup);
			playedAchieveEventDialog = true;
		}
		else
		{
			MainQuestPopUpUIController.instance.open();
		}

		if(this.questPhase == MainQuestPhase.open)
		{
			if(Instance.repeatableOpenAfterFunc != null)
			{
				Instance.repeatableOpenAfterFunc.Invoke();
				Debug.Log("repeatableOpenAfterFunc excuted: " + repeatableOpenAfterFunc.Method.ToString());
			}

			if(playedOpenAfterFunc == false)
			{
				if(Instance.openAfterFunc != null)
				{
					Instance.openAfterFunc.Invoke();
					Debug.Log("openAfterFunc excuted: " + openAfterFunc.Method.ToString());
				}
				playedOpenAfterFunc = true;
			}



		}
	}

	/// <summary>
	/// Callback handed to EventDialogManager so the popup opens after the dialog.
	/// </summary>
	void OpenQuestPopup()
	{
		MainQuestPopUpUIController.instance.open();
	}


	/// <summary>
	/// Uses &gt;= so overshooting counts, such as FinishQuest's 100. It does not check the phase
	/// itself, because the event handlers guard on open before calling it, and the popup is
	/// refreshed either way.
	/// </summary>
	public void checkQuestGoal()
	{
		if((ScInt)this.goalCount1 >= currentQuestData.goalCount)
		{
			ToAchievedGoal();
		}

		MainQuestPopUpUIController.instance.UpdateUIInfo();
	}

	/// <summary>
	/// Ticks once per WaitForSeconds(1), which uses scaled game time. The decrement comes before
	/// the wait, so with remainTime 3 the checks read 2, 1, 0 and the third one calls ToReady,
	/// which leaves wait and stops the countdown. A wait time of 0 drops to -1 on the first check.
	/// </summary>
	IEnumerator checkQuestTime()
	{
		while (true)
		{
			if(this.questPhase == MainQuestPhase.wait)
			{
				this.remainTime--;
				if(this.remainTime <= 0)
				{
					this.ToReady((int)this.currentQuestIndex);
				}
			}
			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// Maps an after-action name from quest data to a local method by exact, case-sensitive match.
	/// "n" returns doNothing, which is not null, and an unknown name returns null, which callers
	/// treat as no action. A new action needs both a method and a branch here.
	/// </summary>
	System.Action CheckAfterAction(string actionStr)
	{
		if(actionStr == "inviteRabbit")
		{
			return inviteRabbit;
		}
		else if(actionStr == "remove_unhappyBuf")
		{
			return remove_unhappyBuf;
		}
		else if(actionStr == "unlock_submenu_meal")
		{
			return unlock_submenu_meal;
		}
		else if(actionStr == "unlock_exploreSlot")
		{
			return unlock_exploreSlot;
		}
		else if(actionStr == "unlock_envObjectBookMenu")
		{
			return unlock_envObjectBookMenu;
		}
		else if(actionStr == "unlock_InventoryMenu")
		{
			return unlock_InventoryMenu;
		}
		else if(actionStr == "unlock_GardenManageMenu")
		{
			return unlock_GardenManageMenu;
		}
		else if(actionStr == "unlock_GardenManageMenuAndRemoveEnvObjectBookTutorialNotice")
		{
			return unlock_GardenManageMenuAndRemoveEnvObjectBookTutorialNotice;
		}
		else if(actionStr == "removeStrawBerry5")
		{
			return removeStrawBerry5;
		}
		else if(actionStr == "unlock_contestSlot_weight")
		{
			return unlock_contestSlot_weight;
		}
		else if(actionStr == "unlock_animalBookMenu")
		{
			return unlock_animalBookMenu;
		}
		else if(actionStr == "unlock_contestSlot_love")
		{
			return unlock_contestSlot_love;
		}
		else if(actionStr == "unlock_contestSlot_gag")
		{
			return unlock_contestSlot_gag;
		}
		else if(actionStr == "unlock_contestSlot_invent")
		{
			return unlock_contestSlot_invent;
		}
		else if(actionStr == "temporarilyUnlock_moveNextMonthBtn")
		{
			return temporarilyUnlock_moveNextMonthBtn;
		}
		else if (actionStr == "unlock_activitiesSlot")
		{
			return unlock_activitiesSlot;
		}
		else if(actionStr == "unlock_graduationSlot")
		{
			return unlock_graduationSlot;
		}
		else if(actionStr == "unlock_kitchenMenu")
		{
			return unlock_kitchenMenu;
		}
		else if(actionStr == "unlock_submenu_snack")
		{
			return unlock_submenu_snack;
		}
		else if(actionStr == "free_achievedGoal")
		{
			return free_achievedGoal;
		}
		else if(actionStr == "endmoveNextMonth_tutorialmode")
		{
			return endmoveNextMonth_tutorialmode;
		}
		else if(actionStr == "give_1sandglass")
		{
			return give_1sandglass;
		}
		else if(actionStr == "unlock_graduationBookMenu")
		{
			return unlock_graduationBookMenu;
		}
		else if(actionStr == "EndTutorial")
		{
			return EndTutorial;
		}
		else if(actionStr == "removeStrawBerryCookie2")
		{
			return removeStrawBerryCookie2;
		}
		else if(actionStr == "Check_GotSnack")
		{
			// The method group binds to the parameterless Check_GotSnack overload, because that
			// one matches System.Action.
			return Check_GotSnack;
		}
		else if(actionStr == "unlock_musicBoxAndFreeGoal")
		{
			return unlock_musicBoxAndFreeGoal;
		}
		else if (actionStr == "setDanceTime")
		{
			return setDanceTime;
		}
		else if (actionStr == "give_strawberry")
		{
			return give_strawberry;
		}
		else if (actionStr == "give_carrot")
		{
			return give_carrot;
		}
		else if (actionStr == "unlock_editGardenName")
		{
			return unlock_editGardenName;
		}
		else if(actionStr == "n")
		{
			return doNothing;
		}
		else if (actionStr == "Add_strawberry")
		{
			return Add_strawberry;
		}
		else if (actionStr == "Add_activitiesCandy")
		{
			return Add_activitiesCandy;
		}
		else if (actionStr == "OpenReviewMsgPopup")
		{
			return OpenReviewMsgPopup;
		}
		else if (actionStr == "StartCostumeShopCount")
		{
			return StartCostumeShopCount;
		}
		else if (actionStr == "removecarrot_cookie1")
		{
			return removecarrot_cookie1;
		}
		else if (actionStr == "unlock_screenshotMenu")
		{
			return unlock_screenshotMenu;
		}
		else if (actionStr == "unlock_yearScheduleAlam")
		{
			return unlock_yearScheduleAlam;
		}
		else if (actionStr == "finish_yearScheduleAlam")
		{
			return finish_yearScheduleAlam;
		}
		else if (actionStr == "buyEnvObjSlotAlam_on")
		{
			return buyEnvObjSlotAlam_on;
		}
		else if (actionStr == "buyEnvObjSlotAlam_off")
		{
			return buyEnvObjSlotAlam_off;
		}

		return null;
	}


	/// <summary>
	/// Gives the "n" marker a real, empty delegate instead of null.
	/// </summary>
	void doNothing()
	{

	}
	/// <summary>
	/// Applies to the normal animals of every cage.
	/// </summary>
	void remove_unhappyBuf()
	{
		AnimalStat[] animalArray = CageManager.instance.GetAllCageNormalAnimalStats();

		foreach(AnimalStat animal in animalArray)
		{
			animal.RemoveUnhappyBuf();
		}
	}

	void inviteRabbit()
	{
		// Invoke finds the method by its name string after a 0.5 second delay, so renaming
		// inviteRabbitStart breaks this call.
		Invoke("inviteRabbitStart", 0.5f);
	}
	void inviteRabbitStart()
	{
		// Always spawns into cage index 0.
		CageManager.instance.SpawnAnimalAndStartSpawnEventWithCageIndex(0, AnimalType.rabbit, AnimalInviteType.normal);
	}



	/// <summary>
	/// Each unlock helper below clears isLocked on one or more MenuOpenDataDictionary entries and
	/// then calls UpdateTutorialLocks so the UI reflects the change; every key used must exist in
	/// that dictionary.
	/// </summary>
	void unlock_submenu_meal()
	{
		TutorialManager.instance.MenuOpenDataDictionary["submenu_meal"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
		//식사 터치 튜토리얼 실행
		AnimalFXrender[] animalFXrenders = CageManager.instance.CageArray[0].GetAllAnimalFXrenders();
		// Assumes cage 0 holds at least one animal, since it uses index 0 of its FX renders.
		animalFXrenders[0].animalCommonObjectHolder.TouchTutorial.SetActive(true);
	}

	void unlock_envObjectBookMenu()
	{
		TutorialManager.instance.MenuOpenDataDictionary["envObjectBookMenu"].isLocked = false;
		TutorialManager.instance.MenuOpenDataDictionary["editmode"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	void unlock_InventoryMenu()
	{
		TutorialManager.instance.MenuOpenDataDictionary["InventoryMenu"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

		/// <summary>
		/// Adds food on every object keyed "strawberry_tree" across all cages, not just one.
		/// </summary>
		void Add_strawberry()
		{
			EnvObject[] envObjArray = CageManager.instance.GetAllCageEnvObjects();

			foreach(EnvObject envObj in envObjArray)
			{
				if(envObj.data.key == "strawberry_tree")
				{
					envObj.AddFood();
				}
			}

		}

		void unlock_GardenManageMenu()
		{
			TutorialManager.instance.MenuOpenDataDictionary["GardenManageMenu"].isLocked = false;
			TutorialManager.instance.UpdateTutorialLocks();
			// Shows the env object book notice, which the companion method below hides again.
			EnvObjectBookUIController.instance.tutorialNotice.SetActive(true);
		}


		void unlock_GardenManageMenuAndRemoveEnvObjectBookTutorialNotice()
		{
			TutorialManager.instance.MenuOpenDataDictionary["GardenManageMenu"].isLocked = false;
			EnvObjectBookUIController.instance.tutorialNotice.SetActive(false);
			TutorialManager.instance.UpdateTutorialLocks();
		}

		void unlock_animalBookMenu()
		{
			TutorialManager.instance.MenuOpenDataDictionary["animalBookMenu"].isLocked = false;
			TutorialManager.instance.UpdateTutorialLocks();
		}


	void unlock_exploreSlot()
	{
		TutorialManager.instance.MenuOpenDataDictionary["scheduleMenu"].isLocked = false;
		TutorialManager.instance.MenuOpenDataDictionary["exploreSlot"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}


	/// <summary>
	/// Setting 100 achieves any quest whose goalCount is 100 or less; a larger goalCount would not
	/// be reached.
	/// </summary>
	public void FinishQuest()
	{
		this.goalCount1 = 100;
		checkQuestGoal();
	}

	void removeStrawBerry5()
	{
		ResourceManager.instance.MinusFood("strawberry", 5);
	}

	void give_strawberry()
	{
		ResourceManager.instance.AddFood("strawberry", 9);
	}

	void give_carrot()
	{
		ResourceManager.instance.AddFood("carrot", 7);
	}

	void removeCarrotCookie2()
	{
		ResourceManager.instance.MinusSnack("carrot_cookie", 2);
	}


	void unlock_contestSlot_weight()
	{
		TutorialManager.instance.MenuOpenDataDictionary["scheduleMenu"].isLocked = false;
		TutorialManager.instance.MenuOpenDataDictionary["contestSlot_weight"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	void unlock_contestSlot_love()
	{
		TutorialManager.instance.MenuOpenDataDictionary["contestSlot_love"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	void unlock_contestSlot_gag()
	{
		TutorialManager.instance.MenuOpenDataDictionary["contestSlot_gag"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	void unlock_contestSlot_invent()
	{
		TutorialManager.instance.MenuOpenDataDictionary["contestSlot_invent"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	void unlock_activitiesSlot()
	{
		TutorialManager.instance.MenuOpenDataDictionary["activitiesSlot"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	void Add_activitiesCandy()
	{
		ResourceManager.instance.AddETC_Item(ResourceManager.etc_item_type.activitiesCandy, 2);
	}

	void unlock_graduationSlot()
	{
		TutorialManager.instance.MenuOpenDataDictionary["graduationSlot"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	/// <summary>
	/// Works through ScheduleUI's own tutorial lock instead of a dictionary entry.
	/// </summary>
	void temporarilyUnlock_moveNextMonthBtn()
	{
		ScheduleUI.instance.SetTutorialLock(false);
		TutorialManager.instance.UpdateTutorialLocks();
	}

	void unlock_kitchenMenu()
	{
		TutorialManager.instance.MenuOpenDataDictionary["kitchenMenu"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	void unlock_submenu_snack()
	{
		TutorialManager.instance.MenuOpenDataDictionary["submenu_snack"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	void unlock_graduationBookMenu()
	{
		TutorialManager.instance.MenuOpenDataDictionary["graduationBookMenu"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	void unlock_editGardenName()
	{
		TutorialManager.instance.MenuOpenDataDictionary["editGardenName"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	/// <summary>
	/// After unlocking the music box, it sets goalCount1 to goalCount so checkQuestGoal moves the
	/// quest to achievedGoal immediately.
	/// </summary>
	void unlock_musicBoxAndFreeGoal()
	{
		TutorialManager.instance.MenuOpenDataDictionary["musicBox"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();

		this.goalCount1 = (int)currentQuestData.goalCount;
		this.checkQuestGoal();
	}

	void unlock_screenshotMenu()
	{
		TutorialManager.instance.MenuOpenDataDictionary["screenshotMenu"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	void setDanceTime()
	{
		DanceTimeManager.instance.SetMaxPoint();
	}

	/// <summary>
	/// Completes the quest outright. Used as an open action, the quest reaches achievedGoal the
	/// first time its popup is opened.
	/// </summary>
	void free_achievedGoal()
	{
		this.goalCount1 = currentQuestData.goalCount;
		this.checkQuestGoal();
	}
	/// <summary>
	/// Marks the schedule tutorial finished and uses one moveNextMonth ticket.
	/// </summary>
	void endmoveNextMonth_tutorialmode()
	{
		TutorialManager.instance.finished_scheduleTutorial = true;
		TicketManager.instance.scheduleTicketData["moveNextMonth"].UseTicket();
	}

	void give_1sandglass()
	{
		ResourceManager.instance.AddETC_Item(ResourceManager.etc_item_type.sandglass, 1);
	}

	void unlock_yearScheduleAlam()
	{
		TutorialManager.instance.MenuOpenDataDictionary["yearScheduleAlam"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	void finish_yearScheduleAlam()
	{
		// Clears the entry's isFirstOpen flag rather than its lock.
		TutorialManager.instance.MenuOpenDataDictionary["yearScheduleAlam"].isFirstOpen = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	void buyEnvObjSlotAlam_on()
	{
		CageInfoPopupUIController.instance.SetBuyEnvObjSlotAlam(true);
	}
	void buyEnvObjSlotAlam_off()
	{
		CageInfoPopupUIController.instance.SetBuyEnvObjSlotAlam(false);
	}



	/// <summary>
	/// Starts the closing dialog with EndTutorial2 as its callback, then switches the game to
	/// normal play. Because finished_wholeTutorial becomes true, DeciedNextQuestIndex and
	/// ResetDailyQuest use daily-quest logic from then on.
	/// </summary>
	void EndTutorial()
	{
		EventDialogManager.instance.StartEvent(9000, EndTutorial2);
		SoundManager.instance.StopMusic(1f);
		TutorialManager.instance.finished_scheduleTutorial = true;
		TutorialManager.instance.finished_wholeTutorial = true;
		AchievementManager.instance.Check_finishTutorial();
		TicketManager.instance.ResetToNormalSchedule();
		ScheduleManager.instance.Init_NormalSchedule();
		TicketManager.instance.scheduleTicketData["moveNextMonth"].UseTicket();
		TicketManager.instance.adsTicketData["LetterFromGraduate"].UseTicket();
		TutorialManager.instance.MenuOpenDataDictionary["envObj_levelup"].isLocked = false;
		TutorialManager.instance.MenuOpenDataDictionary["shopMenu"].isLocked = false;
		TutorialManager.instance.MenuOpenDataDictionary["submenu_gift"].isLocked = false;
		TutorialManager.instance.MenuOpenDataDictionary["submenu_letter"].isLocked = false;
		TutorialManager.instance.MenuOpenDataDictionary["submenu_inven"].isLocked = false;
		TutorialManager.instance.MenuOpenDataDictionary["achievement"].isLocked = false;
		TutorialManager.instance.MenuOpenDataDictionary["guideBookMenu"].isLocked = false;
		TutorialManager.instance.MenuOpenDataDictionary["dailyRewardMenu"].isLocked = false;
		TutorialManager.instance.UpdateTutorialLocks();
	}

	/// <summary>
	/// Resumes background music after the fade-out started in EndTutorial, and queues three closing
	/// messages.
	/// </summary>
	void EndTutorial2()
	{
		MusicBoxManager.instance.PlayBGM();
		CentralSystemMessageUIcontroller.instance.InsertMessage(TextHelper.GetText("TUTORIAL_END1"), true);
		CentralSystemMessageUIcontroller.instance.InsertMessage(TextHelper.GetText("TUTORIAL_END2"), true);
		CentralSystemMessageUIcontroller.instance.InsertMessage(TextHelper.GetText("TUTORIAL_END3"), true);
	}

	void removeStrawBerryCookie2() {
		ResourceManager.instance.MinusSnack("strawberry_cookie", 2);
	}


	/// <summary>
	/// Parameterless wrapper so the snack check can serve as an after-action. The two-argument
	/// version reads the inventory directly, so these placeholder arguments do not matter.
	/// </summary>
	void Check_GotSnack() {
		this.Check_GotSnack(string.Empty, 0);
	}

	void OpenReviewMsgPopup() {
		// The yes/no review popup appears only after this dialog, through its callback; answering
		// no passes null, so nothing happens.
		EventDialogManager.instance.StartEvent(9201, WaitAndOpenReviewPopup);
	}

	public void WaitAndOpenReviewPopup() {
		msgPopupUIController.instance.openYesNoPopup(TextHelper.GetText("requestReview"), MoveToReview, null);
	}

	void MoveToReview() {
		SettingMenuUIController.instance.OnClick_reviewBtn();
	}

	void StartCostumeShopCount() {
		// Records the local clock time when the costume quest starts.
		TutorialManager.instance.costumeOpenQuestStartTime = System.DateTime.Now;
		TutorialManager.instance.finished_costumeOpenQuest = true;
	}

	void removecarrot_cookie1()
	{
		ResourceManager.instance.MinusSnack("carrot_cookie", 1);
	}

	/// <summary>
	/// Like most handlers below, it returns unless the goal type matches and the phase is open,
	/// then adds one and rechecks. Every handler reads currentQuestData without a null check, so it
	/// must be loaded while the component is enabled.
	/// </summary>
	void Check_EatActivitiesCandy(AnimalStat animalStat)
	{
		if(currentQuestData.questGoalType == QuestGoalType.eat_activitiesCandy)
		{
			if(questPhase == MainQuestPhase.open)
			{
				this.goalCount1++;
				checkQuestGoal();
			}
		}
	}



	void AnimalPet(AnimalStat animalStat)
	{
		if(currentQuestData.questGoalType == QuestGoalType.pet_animal)
		{
			if(questPhase == MainQuestPhase.open)
			{
				this.goalCount1++;
				checkQuestGoal();
			}
		}
	}

	/// <summary>
	/// goalValue[0] is the food key and goalValue[1] the animal type name, and "any" matches
	/// everything; for example ["any","rabbit"] counts any food eaten by a rabbit.
	/// </summary>
	void AnimalEat(AnimalStat stat, string key)
	{
		if(currentQuestData.questGoalType == QuestGoalType.eat_animal)
		{
			if(questPhase == MainQuestPhase.open)
			{
				if(currentQuestData.goalValue[0] == "any" || key == currentQuestData.goalValue[0])
				{
					if(currentQuestData.goalValue[1] == "any" || stat.data.animalType.ToString() == currentQuestData.goalValue[1])
					{
						this.goalCount1++;
						checkQuestGoal();
					}
				}
			}
		}
	}

	void AnimalInvited(AnimalStat stat)
	{
		if(currentQuestData.questGoalType == QuestGoalType.invite_animal)
		{
			if(questPhase == MainQuestPhase.open)
			{
				// Enum.Parse ignores case here, so "Rabbit" matches AnimalType.rabbit; a name that
				// is not in AnimalType throws.
				if(stat.data.animalType == (AnimalType)System.Enum.Parse(typeof(AnimalType), currentQuestData.goalValue[0], true))
				{					
					this.goalCount1++;
					checkQuestGoal();
				}
			}
		}
	}

	void Entered_Explore(FieldData field)
	{
		if(currentQuestData.questGoalType == QuestGoalType.enter_explore)
		{
			if(questPhase == MainQuestPhase.open)
			{
				if(currentQuestData.goalValue[0] == "any" || field.key == currentQuestData.goalValue[0])
				{
					this.goalCount1++;
					checkQuestGoal();
				}
			}
		}
	}


	/// <summary>
	/// Recounts instead of incrementing: goalCount1 becomes the number of objects keyed
	/// goalValue[0] across all cages, so removing one lowers progress. Because it reads the cages
	/// directly, ToOpen can pass null.
	/// </summary>
	void Got_EnvObject(EnvObject envObjectComponent)
	{
		if(currentQuestData.questGoalType == QuestGoalType.got_envobj)
		{
			if(questPhase == MainQuestPhase.open)
			{
				EnvObject[] envObjectArray = CageManager.instance.GetAllCageEnvObjects();

				IEnumerable<EnvObject> selectedEnvobj = envObjectArray.Where(envObject => envObject.data.key == currentQuestData.goalValue[0]);

				this.goalCount1 = selectedEnvobj.Count();

				checkQuestGoal();
			}


		}		
	}

	void Check_EnvPoint(EnvObject envObjectComponent)
	{
		if(currentQuestData.questGoalType == QuestGoalType.check_envPoint)
		{
			if(questPhase == MainQuestPhase.open)
			{
				// Reads only cage 0's env point.
				this.goalCount1 = (int)CageManager.instance.CageArray[0].envPoint;

				checkQuestGoal();
			}
		}		
	}

	void Check_GotSnack(ScString name, ScInt num)
	{
		//얻은 간식이 목표값이면
		if(currentQuestData.questGoalType == QuestGoalType.got_snack)
		{
			if(this.questPhase == MainQuestPhase.open)
			{
				// Progress is the current stock of snack goalValue[0], not the amount just gained,
				// so the event arguments are not used.
				this.goalCount1 = (int)ResourceManager.instance.SnackInventory[currentQuestData.goalValue[0]];

				checkQuestGoal();
			}
		}
	}

	void Check_BuyMeal(ScString name, ScInt num)
	{
		//얻은 식사가 목표값이면
		if(currentQuestData.questGoalType == QuestGoalType.buy_meal)
		{
			if(this.questPhase == MainQuestPhase.open)
			{
				// Adds the changed amount num when the goal is "any" or the item name matches;
				// checkQuestGoal runs even when nothing was added.
				if(currentQuestData.goalValue[0] == "any")
				{
					this.goalCount1 += num;
				}
				else if(name == currentQuestData.goalValue[0])
				{
					this.goalCount1 += num;
				}


				checkQuestGoal();
			}
		}
	}

	void Check_EatSnackSet(AnimalStat stat, string snackName)
	{
		if(currentQuestData.questGoalType == QuestGoalType.eat_snackset)
		{
			if(questPhase == MainQuestPhase.open)
			{
				// The order is the reverse of AnimalEat: goalValue[0] is the animal type and
				// goalValue[1] the snack name.
				if(currentQuestData.goalValue[0] == "any" || stat.data.animalType.ToString() == currentQuestData.goalValue[0])
				{
					if(currentQuestData.goalValue[1] == "any" || snackName == currentQuestData.goalValue[1])
					{
						this.goalCount1++;
						checkQuestGoal();
					}
				}
			}
		}
	}

	void CheckAnimalTypeAndLevel(AnimalStat stat)
	{
		if(currentQuestData.questGoalType == QuestGoalType.got_animal)
		{
			// CheckCondition decides from goalValue[0] and [1] using current state, and the stat
			// argument is not read. A pass sets goalCount1 to 1, so a goalCount of 1 completes.
			if(questPhase == MainQuestPhase.open && CheckCondition.Check(CheckType.got_animal, currentQuestData.goalValue[0], currentQuestData.goalValue[1]))
			{
				this.goalCount1 = 1;
				checkQuestGoal();
			}
		}
	}

	void CheckEnterContest(ContestType type, int contestLevel, int contestResult)
	{
		if(currentQuestData.questGoalType == QuestGoalType.enter_contest)
		{
			if(questPhase == MainQuestPhase.open)
			{
				// The level is compared as text, so goalValue[1] "2" matches contestLevel 2. Any
				// result counts as entering.
				if(currentQuestData.goalValue[0] == "any" || type.ToString() == currentQuestData.goalValue[0])
				{
					if(currentQuestData.goalValue[1] == "any" || contestLevel.ToString() == currentQuestData.goalValue[1])
					{
						this.goalCount1++;
						checkQuestGoal();
					}
				}
			}
		}
	}

	void CheckWinContest(ContestType type, int contestLevel, int contestResult)
	{
		if(currentQuestData.questGoalType == QuestGoalType.win_contest)
		{
			if(questPhase == MainQuestPhase.open)
			{
				// Graduation contests never count, and only a contestResult of 1 or lower passes.
				// A match sets progress to 1 instead of adding to it.
				if(type != ContestType.graduation)
				{
					if(currentQuestData.goalValue[0] == "any" || currentQuestData.goalValue[0] == type.ToString())
					{
						if(currentQuestData.goalValue[1] == "any" || currentQuestData.goalValue[1] == contestLevel.ToString())
						{
							if(contestResult <= 1)
							{
								this.goalCount1 = 1;
								checkQuestGoal();
							}
						}
					}
				}
			} 
		} 
	}


	void CheckNewMonth(int monthIndex)
	{
		if(currentQuestData.questGoalType == QuestGoalType.startNewMonth)
		{
			if(questPhase == MainQuestPhase.open)
			{
				this.goalCount1++;
				checkQuestGoal();
			} 
		} 
	}

	void Check_HarvestFoodType(string str)
	{
		if(currentQuestData.questGoalType == QuestGoalType.harvest_food)
		{
			if(questPhase == MainQuestPhase.open)
			{
				// Adds one for "any" or a matching food key; the goal is rechecked either way.
				if(currentQuestData.goalValue[0] == "any")
				{
					this.goalCount1++;
				}
				else if(str == currentQuestData.goalValue[0])
				{
					this.goalCount1++;
				}
				checkQuestGoal();
			} 
		} 
	}

	void Check_success_animalQuest(AnimalStat stat)
	{
		if(currentQuestData.questGoalType == QuestGoalType.success_animalQuest)
		{
			if(questPhase == MainQuestPhase.open)
			{
				// "any" is tested first, so Enum.Parse runs only when a specific animal type is
				// named.
				if(currentQuestData.goalValue[0] == "any")
				{
					this.goalCount1++;
					checkQuestGoal();
				}
				else if(stat.data.animalType == (AnimalType)System.Enum.Parse(typeof(AnimalType), currentQuestData.goalValue[0], true))
				{
					this.goalCount1++;
					checkQuestGoal();
				}
			} 
		} 
	}

	void Check_simpleTouch(AnimalStat stat)
	{
		if(currentQuestData.questGoalType == QuestGoalType.simpleTouch)
		{
			if(questPhase == MainQuestPhase.open)
			{
				if(currentQuestData.goalValue[0] == "any")
				{
					this.goalCount1++;
					checkQuestGoal();
				}
				else if(stat.data.animalType == (AnimalType)System.Enum.Parse(typeof(AnimalType), currentQuestData.goalValue[0], true))
				{
					this.goalCount1++;
					checkQuestGoal();
				}
			} 
		} 
	}

	void Check_danceTimeHappyPoint(int num)
	{
		if(currentQuestData.questGoalType == QuestGoalType.getHappyPoint)
		{
			if(questPhase == MainQuestPhase.open)
			{
				// Adds the points gained; for example, a goalCount of 100 with events of 30, 30
				// and 40 completes on the third event.
				this.goalCount1 += num;
				checkQuestGoal();
			} 
		} 
	}

	void Check_gardenNameChange()
	{
		if(currentQuestData.questGoalType == QuestGoalType.editGardenName)
		{
			if(questPhase == MainQuestPhase.open)
			{
				this.goalCount1 ++;
				checkQuestGoal();
			} 
		} 
	}

	void Check_screenShot()
	{
		if(currentQuestData.questGoalType == QuestGoalType.share_screenshot)
		{
			if(questPhase == MainQuestPhase.open)
			{
				this.goalCount1 ++;
				checkQuestGoal();
			} 
		} 
	}

	void Check_danceTimeEvent()
	{
		if(currentQuestData.questGoalType == QuestGoalType.dancetime)
		{
			if(questPhase == MainQuestPhase.open)
			{
				this.goalCount1 ++;
				checkQuestGoal();
			} 
		} 
	}

	void Check_EditAnimalName()
	{
		if(currentQuestData.questGoalType == QuestGoalType.edit_animalName)
		{
			if(questPhase == MainQuestPhase.open)
			{
				this.goalCount1++;
				checkQuestGoal();
			} 
		} 
	}

	void Check_writeLetter()
	{
		if(currentQuestData.questGoalType == QuestGoalType.write_letter)
		{
			if(questPhase == MainQuestPhase.open)
			{
				this.goalCount1++;
				checkQuestGoal();
			} 
		} 
	}

	void Check_ScheduleYearUIOpen()
	{
		if(currentQuestData.questGoalType == QuestGoalType.scheduleYearUIOpen)
		{
			if(questPhase == MainQuestPhase.open)
			{
				this.goalCount1++;
				checkQuestGoal();
			} 
		} 
	}

	void Check_CageSlot(SlotType type)
	{
		if(currentQuestData.questGoalType == QuestGoalType.CageSlotNum)
		{
			if(questPhase == MainQuestPhase.open)
			{
				// The slot type argument is not read; each call that passes the CheckCondition
				// test adds one.
				if(CheckCondition.Check(CheckType.CageSlotNum, currentQuestData.goalValue[0], currentQuestData.goalValue[1]))
				{
					this.goalCount1++;
					checkQuestGoal();
				}

			} 
		} 
	}



	/// <summary>
	/// Makes every normal animal in all cages hungry.
	/// </summary>
	void ResetEatRemainTime()
	{
		AnimalStat[] animalArray = CageManager.instance.GetAllCageNormalAnimalStats();

		foreach(AnimalStat stat in animalArray)
		{
			stat.SetMeal_Hungry();
		}
	}

	/// <summary>
	/// Returns for "any" and "graduation"; any other value must be a key of scheduleTicketData. The
	/// tutorial check repeats the one ToOpen already makes.
	/// </summary>
	void ResetContestTicket(string contestType)
	{
		if(TutorialManager.instance.finished_wholeTutorial == false)
		{
			if(contestType == "any")
			{
				return;
			}
			if(contestType == "graduation")
			{
				return;
			}
			TicketManager.instance.scheduleTicketData[contestType].ResetTicket();
		}

	}


	void ResetSnack(string animalType)
	{
		AnimalStat[] animalArray = CageManager.instance.GetAllCageNormalAnimalStats();

		foreach(AnimalStat stat in animalArray)
		{
			// A case-sensitive enum-name comparison, unlike the case-insensitive Enum.Parse used
			// by the event handlers.
			if(stat.data.animalType.ToString() == animalType)
			{
				stat.SetSnack_Eatable();
			}
		}
	}

	void ResetPetRemainTime()
	{
		AnimalStat[] animalArray = CageManager.instance.GetAllCageNormalAnimalStats();

		foreach(AnimalStat stat in animalArray)
		{
			// Zero lets each normal animal in every cage be petted immediately.
			stat.data.petRemainTime = 0f;
		}
	}

}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The schedule panel: this month's contests, its graduation slot in a graduation month, and the
/// move-next-month ticket. While the tutorial runs the move-next-month button stays locked, except
/// when a quest step unlocks it for one move.
/// </summary>
public class ScheduleUI : MonoBehaviour
{
    public static ScheduleUI instance;

    public GameObject scheduleWindow;
    public Text monthText;
    public Transform contestSlotParent;
    public GameObject contestSlotPrefab;
    public TicketUI moveNextMonthTicketUI;
    public GameObject moveNextMonthLockGO;
    public GameObject graduationSlotGO;

    public bool tutorialLock = true;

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

    public void Reset()
    {
        SetTutorialLock(true);
    }

    public void SetTutorialLock(bool locked)
    {
        tutorialLock = locked;
        moveNextMonthLockGO.SetActive(IsMoveNextMonthLocked());
    }

    /// <summary>
    /// The tutorial lock counts only until the whole tutorial is finished.
    /// </summary>
    bool IsMoveNextMonthLocked()
    {
        return tutorialLock && !TutorialManager.instance.finished_wholeTutorial;
    }

    public void Open()
    {
        if (TutorialManager.instance.IsLocked("scheduleMenu"))
            return;
        scheduleWindow.SetActive(true);

        int monthIndex = ScheduleManager.instance.currentMonthIndex;
        monthText.text = (monthIndex + 1).ToString();

        TransformHelper.RemoveAllChild(contestSlotParent);
        foreach (ContestType type in ScheduleManager.instance.monthlyScheduleData[monthIndex].contestArray)
        {
            GameObject slot = (GameObject)Instantiate(contestSlotPrefab);
            slot.transform.SetParent(contestSlotParent);
            slot.transform.localScale = Vector3.one;
            slot.transform.localPosition = Vector3.zero;
            slot.GetComponent<ContestScheduleSlot>().Set(type);
        }

        graduationSlotGO.SetActive(ScheduleManager.instance.monthlyScheduleData[monthIndex].graduation);

        moveNextMonthTicketUI.Set_scheduleTicket("moveNextMonth", MoveNextMonth);
        moveNextMonthLockGO.SetActive(IsMoveNextMonthLocked());
    }

    /// <summary>
    /// The graduation slot: once in a graduation month, every garden animal at GRADUATION_LEVEL or
    /// above graduates. They go into the graduation book and leave the garden, and their gems are
    /// paid.
    /// </summary>
    public void OnClick_Graduation()
    {
        ScheduleManager schedule = ScheduleManager.instance;
        if (TutorialManager.instance.IsLocked("graduationSlot"))
            return;
        if (schedule.currentMonthGraduationFinished)
        {
            msgPopupUIController.instance.open(TextHelper.GetText("graduation_finished"));
            return;
        }
        AnimalStat[] graduates = System.Array.FindAll(CageManager.instance.GetAllCageNormalAnimalStats(),
            stat => stat.data.animalLevel >= GraduationDataManager.GRADUATION_LEVEL);
        if (graduates.Length == 0)
        {
            msgPopupUIController.instance.open(TextHelper.GetText("graduation_noAnimal", GraduationDataManager.GRADUATION_LEVEL.ToString()));
            return;
        }

        RewardBox reward = new RewardBox();
        reward.key = "graduation";
        AnimalSaveData[] graduateDatas = new AnimalSaveData[graduates.Length];
        for (int i = 0; i < graduates.Length; i++)
        {
            reward.gem += graduates[i].GetGraduationGemAmount();
            graduateDatas[i] = graduates[i].data;
            Destroy(graduates[i].gameObject);
        }
        GraduationDataManager.instance.AddGraduationData(schedule.currentYear, schedule.currentMonthIndex + 1, graduateDatas);
        GraduationDataManager.instance.UpdateGraduatedAnimalDic();
        schedule.currentMonthGraduationFinished = true;
        scheduleWindow.SetActive(false);
        RewardBoxRenderUIController.instance.StartRenderReward(reward);
    }

    /// <summary>
    /// Called by the ticket button when a ticket is usable. In the tutorial one move locks the
    /// button again.
    /// </summary>
    void MoveNextMonth()
    {
        if (IsMoveNextMonthLocked())
        {
            LockConditionUIController.instance.OpenLockMode(TextHelper.GetText("moveNextMonthLocked"));
            return;
        }
        if (!TicketManager.instance.scheduleTicketData["moveNextMonth"].UseTicket())
            return;

        if (!TutorialManager.instance.finished_wholeTutorial)
        {
            SetTutorialLock(true);
        }
        scheduleWindow.SetActive(false);
        ScheduleManager.instance.MoveToNextMonth();
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main-quest detail popup: title, goal, message and portrait of the current quest, its
/// progress, and the reward button once the goal is met.
/// </summary>
public class MainQuestPopUpUIController : MonoBehaviour
{
    public static MainQuestPopUpUIController instance;

    public GameObject questPopup;
    public Text title;
    public Text goalText;
    public Text message;
    public Image thumbnail;
    public ScriptableObjectSpriteList thumbnailSpriteList;
    public Text goalCountText;
    public Image gauge;
    public Button rewardBtn;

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

    public void open()
    {
        questPopup.SetActive(true);
        UpdateUIInfo();
    }

    public void Close()
    {
        questPopup.SetActive(false);
    }

    public void UpdateUIInfo()
    {
        QuestData data = MainQuestManager.Instance.currentQuestData;
        if (data == null)
            return;

        title.text = TextHelper.GetText(data.title);
        goalText.text = TextHelper.GetText(data.goalText);
        message.text = TextHelper.GetText(data.message);
        thumbnail.sprite = thumbnailSpriteList.get(data.thumbnail);

        // The count is capped at the goal: 12 of 10 shows "10/10".
        int goalCount = data.goalCount;
        int count = Mathf.Min(MainQuestManager.Instance.goalCount1, goalCount);
        goalCountText.text = count + "/" + goalCount;
        gauge.fillAmount = goalCount > 0 ? (float)count / goalCount : 1f;

        rewardBtn.interactable = MainQuestManager.Instance.questPhase == MainQuestPhase.achievedGoal;
    }

    /// <summary>
    /// The reward button: claims the reward and moves the quest on to wait or close.
    /// </summary>
    public void OnClick_Reward()
    {
        if (MainQuestManager.Instance.questPhase != MainQuestPhase.achievedGoal)
            return;

        Close();
        MainQuestManager.Instance.ToWaitOrClose();
    }
}

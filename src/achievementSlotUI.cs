/*
 * Fills one achievement row from its data and state, and wires the row button to that state's
 * action. An incomplete row shows gray reward art and is clickable only in the manager's
 * checkMode, where a click raises progress to the goal. A reward-ready row claims the reward when
 * clicked. A claimed row hides the gauge and reward and shows the complete mark. Both actions
 * change manager records and then ask AchievementUIController to render the list again.
 */
using UnityEngine;
using UnityEngine.UI;

public class achievementSlotUI : MonoBehaviour {
    public Button slotBtn;

    public Image icon;
    public ScriptableObjectSpriteList AchievementIconList;

    public Text title;
    public Color title_completeColor;

    public Text description;
    public Color description_completeColor;


    public Image gauge;
    public Text gaugeText;

    public Image resourceIcon;
    public Text rewardAmount;

    public GrayImageUI rewardBtnImage;

    public ScriptableObjectSpriteList resourceIconSpriteList;


    public GameObject gaugeGO;
    public GameObject rewardGroupGO;
    public GameObject completeGO;



    AchievementData achievementData;

    public void Set(AchievementData data, AchievementState state) {
        int gauge_currentValue = AchievementManager.instance.achievementRecord[data.goalType];
        // Off by default; only the two branches that wire a click turn it back on.
        slotBtn.interactable = false;
        achievementData = data;

        if (state == AchievementState.incomplete) {
            //달성안함       
            rewardBtnImage.setGray();

            gaugeGO.SetActive(true);
            rewardGroupGO.SetActive(true);
            completeGO.SetActive(false);

            gauge_currentValue = AchievementManager.instance.achievementRecord[data.goalType];
            if (AchievementManager.instance.checkMode) {
                slotBtn.interactable = true;
                // Listeners are cleared first, so a reused row never keeps the previous state's
                // action.
                slotBtn.onClick.RemoveAllListeners();
                slotBtn.onClick.AddListener(SetToReadyReward);
            }
        }
        else if (state == AchievementState.complete_readyReward) {
            //완료 받기
            rewardBtnImage.setNormal();

            gaugeGO.SetActive(true);
            rewardGroupGO.SetActive(true);
            completeGO.SetActive(false);

            slotBtn.interactable = true;
            slotBtn.onClick.RemoveAllListeners();
            slotBtn.onClick.AddListener(GiveReward);
        }
        else {
            //이미 받음
            title.color = title_completeColor;
            description.color = description_completeColor;

            gaugeGO.SetActive(false);
            rewardGroupGO.SetActive(false);
            completeGO.SetActive(true);
        }


        icon.sprite = AchievementIconList.get(data.goalType.ToString());
        title.text = TextHelper.GetText(data.title);
        description.text = TextHelper.GetText(data.description);

        gaugeText.text = gauge_currentValue + "/" + data.goalCount;
        // The text shows the raw count while the fill is clamped; for example, 15 of 10 shows
        // "15/10" with a full gauge.
        gauge.fillAmount = Mathf.Clamp01((float)gauge_currentValue / (float)data.goalCount);

        resourceIcon.sprite = resourceIconSpriteList.get(data.rewardType.ToString());
        rewardAmount.text = data.rewardAmount;
    }

    void GiveReward() {
        RewardBox rewardBox = new RewardBox();

        // Only gold and gem rewards are placed in the box; other reward types add nothing to it.
        if (achievementData.rewardType == ResourceType.gold) {
            rewardBox.gold = achievementData.rewardAmount;
        }
        if (achievementData.rewardType == ResourceType.gem) {
            rewardBox.gem = achievementData.rewardAmount;
        }

        RewardBoxRenderUIController.instance.StartRenderReward(rewardBox, null);

        // Recorded before the re-render below, so the list reflects the claim.
        AchievementManager.instance.UpdateAchievementRecordToGotReward(achievementData);

        AchievementUIController.instance.RenderAchievementUI();
        AchievementUIController.instance.UpdateAlam();
    }

    void SetToReadyReward() {
        var curCount = AchievementManager.instance.achievementRecord[achievementData.goalType];
        // Passes the shortfall to UpdateRecord; for example, a goal of 10 with 3 recorded passes
        // 7.
        var addCount = achievementData.goalCount - curCount;
        AchievementManager.instance.UpdateRecord(achievementData.goalType, addCount);

        AchievementUIController.instance.RenderAchievementUI();
    }
}

/*
 * Shows one day of a daily-reward grid from its reward data, the day number and four display flags
 * chosen by the caller.
 */
using UnityEngine;
using UnityEngine.UI;


public class DailyRewardSlot :MonoBehaviour
{
    public ScriptableObjectSpriteList dailyRewardIconList;
    public GameObject disableGO;
    public GameObject todayOutlineGO;
    public GameObject recievedRewardGO;
    public GameObject highlightGO;
    public Image iconImage;
    public Text discription;
    public Text title;
    public Text amount;

    void Start()
    {
    }

    public void Set(DailyRewardData data,int dayNum, bool bDisable, bool bTodayOutLine, bool recievedTodayReward, bool highLight)
    {
        disableGO.SetActive(bDisable);
        todayOutlineGO.SetActive(bTodayOutLine);
        recievedRewardGO.SetActive(recievedTodayReward);
        // The highlight is shown only for an unclaimed reward; once today's reward is received it
        // stays off even when highLight is true.
        if (highLight && !recievedTodayReward)
        {
            highlightGO.SetActive(true);
        }
        else
        {
            highlightGO.SetActive(false);
        }

        iconImage.sprite = dailyRewardIconList.get(data.sprite);
        discription.text = TextHelper.GetText(data.rewardBoxKey);
        amount.text = "x " + data.num;
        // The title is the localized "day" text with the day number passed as its argument.
        title.text = TextHelper.GetText("day", dayNum.ToString());


    }
}

/*
 * Fills a contest schedule slot for a contest type: the stat icon, the localized enterContest
 * title and the background sprite. When a TutorialLock is attached, it also sets that lock's menu
 * key from the type and enables it.
 */
using UnityEngine;
using UnityEngine.UI;
using ES2Save.Demo;

public class ContestScheduleSlot : MonoBehaviour
{

    public ScriptableObjectSpriteList statSpriteList;

    public Image contestIconImage;
    public Text title;

    public TutorialLock tutorialLock;
    public ScriptableObjectSpriteList contestBGSprightList;
    public Image ContestBG;

    public void Set(ContestType contestType)
    {
        contestIconImage.sprite = statSpriteList.get("stat_" + contestType.ToString());

        title.text = TextHelper.GetText("enterContest", TextHelper.GetText(contestType.ToString()) + " " + TextHelper.GetText("contest"));

        if (tutorialLock != null)
        {
            // The key is "contestSlot_" plus the enum name, for example contestSlot_weight.
            tutorialLock.menuKey = "contestSlot_" + contestType.ToString();
            tutorialLock.enabled = true;
        }


        ContestBG.sprite = contestBGSprightList.get("Contest_" +contestType.ToString());
    }


}

/*
 * Smaller schedule slot that sets only the contest's stat icon and a title made of the localized
 * type name and the localized word for contest.
 */
using UnityEngine;
using UnityEngine.UI;
using ES2Save.Demo;

public class ContestScheduleSlotSmall : MonoBehaviour {

    public ScriptableObjectSpriteList statSpriteList;

    public Image contestIconImage;
    public Text title;

    

    public void Set(ContestType contestType)
    {
        contestIconImage.sprite = statSpriteList.get("stat_" + contestType.ToString());

        title.text = TextHelper.GetText( contestType.ToString()) + " " + TextHelper.GetText("contest");
    }




}

/*
 * Fills a contest reward panel: a badge picked by the contest result number, then one slot per
 * animal card type with a count above zero, and one each for candy, gold and account experience
 * when those are above zero. Cards and candy use the item prefab, and gold and experience use the
 * resource prefab with its own Set call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RewardViewSlot : MonoBehaviour
{
    public Image badgeImage;
    public ScriptableObjectSpriteList badgeSpriteList;

    public Transform rewardSlotParent;
    public GameObject rewardItemPrefab;
    public ScriptableObjectSpriteList itemIconList;

    public ScriptableObjectSpriteList resourceTypeSpriteList;
    public Sprite activitieCandySprite;
    public GameObject rewardResourcePrefab;
    

    public void Set(int contestResult, RewardBox rewardBox)
    {
        // Old reward slots are cleared first so a reused panel shows only this box.
        TransformHelper.RemoveAllChild(rewardSlotParent);
        // The badge sprite is keyed by the result number as text, for example result 1 uses key
        // "1".
        badgeImage.sprite = badgeSpriteList.get(contestResult.ToString());
        foreach (KeyValuePair<AnimalType, ScInt> item in rewardBox.card)
        {
            // Card types with a zero count in the box get no slot.
            if (item.Value > 0)
            {
                GameObject slot = Instantiate(rewardItemPrefab, rewardSlotParent) as GameObject;
                // The prefab's first child Image and Text are taken as the icon and the "x" count,
                // so the prefab's hierarchy order decides which ones are filled.
                slot.GetComponentInChildren<Image>().sprite = itemIconList.get(item.Key.ToString());
                slot.GetComponentInChildren<Text>().text = "x" + item.Value.ToString();
            }
        }
        if(rewardBox.candy > 0)
        {
            GameObject slot = Instantiate(rewardItemPrefab, rewardSlotParent) as GameObject;
            slot.GetComponentInChildren<Image>().sprite = activitieCandySprite;
            slot.GetComponentInChildren<Text>().text = "x" + rewardBox.candy.ToString();
        }

        if(rewardBox.gold > 0)
        {
            GameObject slot = Instantiate(rewardResourcePrefab, rewardSlotParent) as GameObject;
            // Resource icons are keyed by ResourceType names, gold here and userExp below.
            slot.GetComponent<rewarResourceSlot>().Set(resourceTypeSpriteList.get(ResourceType.gold.ToString()),rewardBox.gold);
        }

        if (rewardBox.accountExp > 0)
        {
            GameObject slot = Instantiate(rewardResourcePrefab, rewardSlotParent) as GameObject;
            slot.GetComponent<rewarResourceSlot>().Set(resourceTypeSpriteList.get(ResourceType.userExp.ToString()), rewardBox.accountExp);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// A gain floating over an animal (AnimalCommonObjectHolder.worldRewardUI): the reward's icon and
/// "+amount", shown for SHOW_TIME seconds.
/// </summary>
public class WorldRewardUI : MonoBehaviour
{
    public GameObject rewardUI;
    public Image rewardIcon;
    public Text amountText;
    /// <summary>
    /// One sprite per RewardSpriteType, named after it.
    /// </summary>
    public ScriptableObjectSpriteList rewardSpriteList;

    static float SHOW_TIME = 1.5f;
    IEnumerator showCoroutine;

    void Awake()
    {
        rewardUI.SetActive(false);
    }

    /// <summary>
    /// A negative amount shows with its minus sign.
    /// </summary>
    public void renderReward(RewardSpriteType type, int amount)
    {
        rewardIcon.sprite = rewardSpriteList.get(type.ToString());
        amountText.text = amount < 0 ? amount.ToString() : "+" + amount;
        if (showCoroutine != null)
            StopCoroutine(showCoroutine);
        showCoroutine = ShowReward();
        StartCoroutine(showCoroutine);
    }

    IEnumerator ShowReward()
    {
        rewardUI.SetActive(false);
        rewardUI.SetActive(true);
        yield return new WaitForSeconds(SHOW_TIME);
        rewardUI.SetActive(false);
    }
}

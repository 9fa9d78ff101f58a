using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Emoticon bubble over an animal or a quest portrait. Several icons may be open at once; the
/// bubble shows the one opened last that is still open, so opening an icon replaces the one
/// showing. A sprite bubble (contest answers) shows apart from it for a few seconds. Over an
/// animal, a tap on the level-up icon levels the animal up.
/// </summary>
public class EmoticonUI : MonoBehaviour
{
    public GameObject emoticonBubble;
    public Image emoticonImage;
    /// <summary>
    /// One sprite per Emoticon, named after it.
    /// </summary>
    public ScriptableObjectSpriteList emoticonSpriteList;

    [Header("SpriteEmoticon")]
    public GameObject spriteBubble;
    public Image spriteImage;
    public Image additionalImage;

    List<Emoticon> openedEmoticons = new List<Emoticon>();
    IEnumerator spriteBubbleCoroutine;

    void Awake()
    {
        emoticonBubble.SetActive(false);
        spriteBubble.SetActive(false);
        additionalImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opening an icon that is already open changes nothing.
    /// </summary>
    public void open(Emoticon emoticon)
    {
        if (openedEmoticons.Contains(emoticon))
            return;

        openedEmoticons.Add(emoticon);
        UpdateBubble();
    }

    public void close(Emoticon emoticon)
    {
        if (openedEmoticons.Remove(emoticon))
        {
            UpdateBubble();
        }
    }

    /// <summary>
    /// The tap on the bubble. A level-up pays the account its level-up experience.
    /// </summary>
    public void OnClick()
    {
        AnimalStat animalStat = GetComponentInParent<AnimalStat>();
        if (!openedEmoticons.Contains(Emoticon.levelup))
            return;

        close(Emoticon.levelup);
        int userExp = animalStat.GetLevelUpSuccessUserEXP();
        if (animalStat.LevelUp())
        {
            ResourceManager.instance.AddAccountExp(userExp);
        }
    }

    void UpdateBubble()
    {
        if (openedEmoticons.Count == 0)
        {
            emoticonBubble.SetActive(false);
            return;
        }
        emoticonImage.sprite = emoticonSpriteList.get(openedEmoticons[openedEmoticons.Count - 1].ToString());
        emoticonBubble.SetActive(true);
    }

    /// <summary>
    /// Shows the sprite for the given seconds, without the additional mark.
    /// </summary>
    public void OpenSpriteEmoticon(Sprite sprite, int showTime)
    {
        spriteImage.sprite = sprite;
        additionalImage.gameObject.SetActive(false);
        if (spriteBubbleCoroutine != null)
            StopCoroutine(spriteBubbleCoroutine);
        spriteBubbleCoroutine = ShowSpriteBubble(showTime);
        StartCoroutine(spriteBubbleCoroutine);
    }

    IEnumerator ShowSpriteBubble(float showTime)
    {
        spriteBubble.SetActive(true);
        yield return new WaitForSeconds(showTime);
        spriteBubble.SetActive(false);
    }

    /// <summary>
    /// Lays a mark (right or wrong) over the sprite bubble until it closes.
    /// </summary>
    public void OpenAdditionalImage(Sprite mark)
    {
        additionalImage.sprite = mark;
        additionalImage.gameObject.SetActive(true);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Contest rank badge. Only badgeGO is hidden, so the component stays findable with
/// GetComponentInChildren while the badge is not shown.
/// </summary>
public class BadgeUI : MonoBehaviour
{
    public GameObject badgeGO;
    public Image badgeImage;
    /// <summary>
    /// Sprites named by rank: "0" for first.
    /// </summary>
    public ScriptableObjectSpriteList badgeSpriteList;
    public int grade;

    void Awake()
    {
        badgeGO.SetActive(false);
    }

    public void SetActive(bool on)
    {
        badgeGO.SetActive(on);
    }

    public void SetBadge(int rank)
    {
        grade = rank;
        badgeImage.sprite = badgeSpriteList.get(rank.ToString());
    }
}

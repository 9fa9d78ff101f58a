using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Badge of one animal achievement in the graduation book. Rank 0 is the best.
/// </summary>
public class AchievementBadgeUI : MonoBehaviour
{
    public Image badgeImage;
    /// <summary>
    /// Sprites named "<AnimalCheckType>_<rank>", e.g. "petNum_0".
    /// </summary>
    public ScriptableObjectSpriteList badgeSpriteList;

    public void Set(AnimalCheckType type, int rank)
    {
        badgeImage.sprite = badgeSpriteList.get(type.ToString() + "_" + rank);
    }
}

/*
 * Shows one animal stat, using the same "stat_" plus enum-name key for both its icon and its
 * localized label.
 */
using UnityEngine;
using UnityEngine.UI;

public class animalStatSlot : MonoBehaviour {
    public Image statImage;
    public Text statName;
    public Text statNumber;
    public ScriptableObjectSpriteList statSprite;
    public void SetSlot(AnimalStatType statType, string numText) {
        statImage.sprite = statSprite.get("stat_" + statType.ToString());
        statName.text = TextHelper.GetText("stat_" + statType.ToString());
        statNumber.text = numText;
    }
}

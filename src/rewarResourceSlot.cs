using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One resource row of a reward view: its icon and amount.
/// </summary>
public class rewarResourceSlot : MonoBehaviour
{
    public Image icon;
    public Text amount;

    public void Set(Sprite iconSprite, int amount)
    {
        icon.sprite = iconSprite;
        this.amount.text = "x" + amount.ToString();
    }
}

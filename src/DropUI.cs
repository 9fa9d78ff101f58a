using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A "+amount" of a resource dropping from the dance-time gauge.
/// </summary>
public class DropUI : MonoBehaviour
{
    public Image resourceIcon;
    public Text amountText;
    /// <summary>
    /// One sprite per ResourceType, named after it.
    /// </summary>
    public ScriptableObjectSpriteList resourceIconList;

    /// <summary>
    /// A negative amount shows with its minus sign.
    /// </summary>
    public void renderReword(ResourceType type, int amount)
    {
        resourceIcon.sprite = resourceIconList.get(type.ToString());
        amountText.text = amount < 0 ? amount.ToString() : "+" + amount;
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A gauge with a "current/max" count, such as the account exp bar and the album card counters.
/// </summary>
public class CounterSliderUI : MonoBehaviour
{
    public Image fillImage;
    public Text countText;

    /// <summary>
    /// The fill is current/max, clamped to 0..1. The count shows both numbers as given, e.g.
    /// "30/100".
    /// </summary>
    public void setSliderCount(int current, int max)
    {
        fillImage.fillAmount = (float)current / max;
        countText.text = current + "/" + max;
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coloured gauge of a condition slot: the fill shows the value from 0 to 1 and turns from
/// lowColor to highColor as it fills.
/// </summary>
public class ColorSliderUI : MonoBehaviour
{
    public Image fillImage;
    public Color lowColor = new Color(1f, 0f, 0f);
    public Color highColor = new Color(0f, 1f, 0f);

    public void SetValue(float value)
    {
        fillImage.fillAmount = value;
        fillImage.color = Color.Lerp(lowColor, highColor, value);
    }
}

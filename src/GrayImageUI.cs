using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws its image (or text) greyed for a disabled look. The colour it had before the first
/// change is kept, so setGray and setNormal may be called in any order and repeatedly.
/// </summary>
public class GrayImageUI : MonoBehaviour
{
    Graphic graphic;
    Color originalColor;
    bool colorSaved;

    void SaveOriginalColor()
    {
        if (!colorSaved)
        {
            graphic = GetComponent<Graphic>();
            originalColor = graphic.color;
            colorSaved = true;
        }
    }

    public void setGray()
    {
        SaveOriginalColor();
        // Luminance of the original colour; alpha is kept.
        float gray = originalColor.r * 0.299f + originalColor.g * 0.587f + originalColor.b * 0.114f;
        graphic.color = new Color(gray, gray, gray, originalColor.a);
    }

    public void setNormal()
    {
        SaveOriginalColor();
        graphic.color = originalColor;
    }
}

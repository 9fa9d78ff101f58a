/*
 * Shows a decoration sprite and resizes the icon to the sprite's native pixel size.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenShotDecoSlot : MonoBehaviour {
    public Image mainIcon;

    public void Set(Sprite sprite) {
        mainIcon.sprite = sprite;
        mainIcon.SetNativeSize();
    }
}

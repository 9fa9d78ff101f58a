/*
 * Dims or restores a set of images for a touch mode. It plays the open or close animation only
 * when the mode actually changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchModeUI : MonoBehaviour {
    public Animator animator;
    public Image[] alphaImages;

    /// <summary>
    /// Starts true, so a first SetMode(true) plays nothing, while a first SetMode(false) plays
    /// "close".
    /// </summary>
    bool isEnable = true;


    Color colorDeactive = new Color(1, 1, 1, 0.3f);
    Color colorEnactive = new Color(1, 1, 1, 1f);

    public void SetMode(bool enable) {
        if (enable) {
            foreach (var alphaImage in alphaImages) {
                alphaImage.color = colorEnactive;
            }
            if (isEnable != enable) {
                animator.Play("open", 0, 0);
            }
        }
        else {
            foreach (var alphaImage in alphaImages) {
                alphaImage.color = colorDeactive;
            }
            if (isEnable != enable) {
                animator.Play("close", 0, 0);
            }
        }

        isEnable = enable;
    }
}

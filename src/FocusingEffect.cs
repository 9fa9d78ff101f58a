/*
 * While this object is enabled, the main UI is hidden and the screen is blurred and darkened over
 * 0.4 seconds; disabling the object reverses all three over 0.1 seconds.
 */
using UnityEngine;
using EnumData;

public class FocusingEffect : MonoBehaviour {

    private static float FADE_IN_TIME = 0.4f;
    private static float FADE_OUT_TIME = 0.1f;

    void OnEnable()
    {
        ScreenEffectManager.instance.SetMainUICanvasGroup(0, FADE_IN_TIME, false, UI_hideMode.hideAll);
        ScreenEffectManager.instance.SetBlurEffect(true, FADE_IN_TIME);
        ScreenEffectManager.instance.SetBlackBackImage(true, 0.3f, FADE_IN_TIME);
    }

    void OnDisable()
    {
        ScreenEffectManager.instance.SetMainUICanvasGroup(1, FADE_OUT_TIME, true, UI_hideMode.hideAll);
        ScreenEffectManager.instance.SetBlurEffect(false, FADE_OUT_TIME);
        ScreenEffectManager.instance.SetBlackBackImage(false, 0, FADE_OUT_TIME);
    }
}

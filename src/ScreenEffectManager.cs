/*
 * Plays screen transitions as coroutines: fades of the black overlay and of the canvas groups'
 * alpha, camera blur, and the month-change and prologue sequences that drive CameraController
 * effects. Each public Set method stops the coroutine held in its field before starting a new one,
 * so each target has one running tween; canvas and black-image fades resume from the current
 * alpha. The month change chains itself. PlayMonthChangeFadeOut runs monthFadeOut, whose end calls
 * PlayMonthChangeFadeIn. That raises monthChangeFadeInStartEvent and runs monthFadeIn, which
 * restores the UI, clears camera effects, asks ScheduleManager to announce the season, then starts
 * BGM and the season text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenEffectManager : MonoBehaviour
{
    /////////////////////싱글톤/////////////
    public static ScreenEffectManager instance = null;
    void Awake()
    {
        //////싱글톤
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }
    }


    public CanvasGroup mainUICanvasGroup;
    public CanvasGroup resourceUICanvasGroup;
    public CanvasGroup danceTimeUICanvasGroup;
    public CanvasGroup screenShotUICanvasGroup;

    public Image blackImage;

    /// <summary>
    /// Handles of running coroutines, kept so the next request can stop the old tween before
    /// starting its own.
    /// </summary>
    IEnumerator SmoothBlackBackImageCoroutine = null;
    IEnumerator SmoothBlurEffectCoroutine = null;

    IEnumerator smoothMainCanvasGroupCoroutine = null;
    IEnumerator smoothResourceCanvasGroupCoroutine = null;
    IEnumerator smoothDanceTimeUICanvasGroupCoroutine = null;
    IEnumerator smooth_ScreenShotUICanvasGroupCoroutine = null;

    /// <summary>
    /// Public because ScheduleManager adds them into its background-effect delay.
    /// </summary>
    public static float MONTHCHANGE_FADEOUT_TIME = 3f;
    public static float MONTHCHANGE_FADEIN_TIME = 2f;

    /// <summary>
    /// Blur size at full strength; SetBlurEffect fades between 0 and this value in either
    /// direction.
    /// </summary>
    static float MAX_BLURSIZE_MONTHCHANGE = 4f;
    /// <summary>
    /// Duration in seconds of each vignette ramp in the month and prologue sequences; the fade-out
    /// ramp runs 0.1 s longer.
    /// </summary>
    float vignettingTime = 1f;

    /// <summary>
    /// Raised at the start of every month-change fade-in, before its coroutine begins.
    /// </summary>
    public static event System.Action monthChangeFadeInStartEvent;

    static float BUYCAGE_LERP_TIME = 2.0f;

    /// <summary>
    /// Receives the raycast and interactable flag passed to SetMainUICanvasGroup, not the alpha.
    /// </summary>
    public static event System.Action<bool> canvasUI_alphaChange_Event;

    public void SetBlackBackImage(bool onBlackImage, float destValue, float fadeTime)
    {
        if (SmoothBlackBackImageCoroutine != null)
        {
            StopCoroutine(SmoothBlackBackImageCoroutine);
        }

        // Enabled before the fade so that a fade-in of a hidden image is visible; the coroutine
        // sets the final enabled state.
        blackImage.enabled = true;
        SmoothBlackBackImageCoroutine = SmoothBlackBackImage(onBlackImage, destValue, fadeTime);
        StartCoroutine(SmoothBlackBackImageCoroutine);
    }

    IEnumerator SmoothBlackBackImage(bool onBlackImage, float destValue, float fadeTime)
    {
        float lerpValue = 0;
        float startValue = blackImage.color.a;

        // Progress grows by deltaTime/fadeTime each frame, so a 2-second fade at 60 fps takes
        // about 120 frames. A fadeTime of 0 makes the step infinite: the loop runs one frame and
        // then snaps.
        while (lerpValue < 1)
        {
            blackImage.color = new Color(blackImage.color.r, blackImage.color.g, blackImage.color.b, Mathf.Lerp(startValue, destValue, lerpValue));
            lerpValue += Time.deltaTime / fadeTime;
            yield return null;
        }

        // Snaps to the exact target because the loop stops before progress lands exactly on 1. The
        // colour is also forced to black here, while the loop kept the image's existing RGB.
        blackImage.color = new Color(0, 0, 0, destValue);

        // Passing false with destValue 0 hides the image once it is transparent.
        blackImage.enabled = onBlackImage;
    }

    public void SetBlurEffect(bool onBlur, float fadeTime)
    {
        if (SmoothBlurEffectCoroutine != null)
        {
            StopCoroutine(SmoothBlurEffectCoroutine);
        }

        SmoothBlurEffectCoroutine = SmoothBlurEffect(onBlur, fadeTime);
        StartCoroutine(SmoothBlurEffectCoroutine);
    }

    IEnumerator SmoothBlurEffect(bool onBlur, float fadeTime)
    {
        float lerpValue = 0;

        float startValue = 0, destValue = 0;
        if (onBlur)
        {
            startValue = 0;
            destValue = MAX_BLURSIZE_MONTHCHANGE;
        }
        else
        {
            startValue = MAX_BLURSIZE_MONTHCHANGE;
            destValue = 0;
        }

        while (lerpValue < 1)
        {
            // The second argument runs from 0 to 1 when blurring and from 1 to 0 when unblurring,
            // alongside the size.
            CameraController.instance.SetBlur(Mathf.Lerp(startValue, destValue, lerpValue), onBlur ? lerpValue : 1 - lerpValue);

            lerpValue += Time.deltaTime / fadeTime;
            yield return null;
        }

        // Turning blur on leaves the last interpolated value in place; turning it off ends with
        // OffBlur.
        if (onBlur == false)
        {
            CameraController.instance.OffBlur();
        }
    }

    /// <summary>
    /// Always fades the main group, and fades the resource, dance-time and screenshot groups unless
    /// mode excludes them. The flag sets raycast blocking and interactability on the main group,
    /// and on the screenshot group when it is faded.
    /// </summary>
    public void SetMainUICanvasGroup(float destValue, float fadeTime, bool blockLaycastAndInterActable, UI_hideMode mode)
    {
        ///main
        if (smoothMainCanvasGroupCoroutine != null)
        {
            StopCoroutine(smoothMainCanvasGroupCoroutine);
        }

        if (mainUICanvasGroup != null)
        {
            mainUICanvasGroup.blocksRaycasts = blockLaycastAndInterActable;
            mainUICanvasGroup.interactable = blockLaycastAndInterActable;

            smoothMainCanvasGroupCoroutine = SmoothCanvasGroup(mainUICanvasGroup, destValue, fadeTime);
            StartCoroutine(smoothMainCanvasGroupCoroutine);
        }

        bool onResourceUI = true;
        bool onDanceTimeUI = true;
        bool on_ScreenShotUI = true;

        // Effect of each mode: showDanceTimeUI skips the dance-time and screenshot groups,
        // showResource skips only resource, showScreenShotUI skips only screenshot, and none or
        // any other value fades all of them.
        if (mode == UI_hideMode.none)
        {
            onResourceUI = true;
            onDanceTimeUI = true;
            on_ScreenShotUI = true;
        }
        else if (mode == UI_hideMode.showDanceTimeUI)
        {
            onResourceUI = true;
            onDanceTimeUI = false;
            on_ScreenShotUI = false;
        }
        else if (mode == UI_hideMode.showResource)
        {
            onResourceUI = false;
            onDanceTimeUI = true;
            on_ScreenShotUI = true;
        }
        else if (mode == UI_hideMode.showScreenShotUI)
        {
            onResourceUI = true;
            onDanceTimeUI = true;
            on_ScreenShotUI = false;
        }

        ///resource
        if (smoothResourceCanvasGroupCoroutine != null)
        {
            StopCoroutine(smoothResourceCanvasGroupCoroutine);
        }

        if (onResourceUI)
        {
            smoothResourceCanvasGroupCoroutine = SmoothCanvasGroup(resourceUICanvasGroup, destValue, fadeTime);
            StartCoroutine(smoothResourceCanvasGroupCoroutine);
        }


        ///danceTime
        if (smoothDanceTimeUICanvasGroupCoroutine != null)
        {
            StopCoroutine(smoothDanceTimeUICanvasGroupCoroutine);
        }

        if (onDanceTimeUI)
        {
            smoothDanceTimeUICanvasGroupCoroutine = SmoothCanvasGroup(danceTimeUICanvasGroup, destValue, fadeTime);
            StartCoroutine(smoothDanceTimeUICanvasGroupCoroutine);
        }


        ///screenShotUI
        if (smooth_ScreenShotUICanvasGroupCoroutine != null)
        {
            StopCoroutine(smooth_ScreenShotUICanvasGroupCoroutine);
        }

        if (on_ScreenShotUI)
        {
            smooth_ScreenShotUICanvasGroupCoroutine = SmoothCanvasGroup(screenShotUICanvasGroup, destValue, fadeTime);

            screenShotUICanvasGroup.blocksRaycasts = blockLaycastAndInterActable;
            screenShotUICanvasGroup.interactable = blockLaycastAndInterActable;

            StartCoroutine(smooth_ScreenShotUICanvasGroupCoroutine);
        }

        if (canvasUI_alphaChange_Event != null)
        {
            canvasUI_alphaChange_Event(blockLaycastAndInterActable);
        }
    }

    /// <summary>
    /// Starts from the group's current alpha and ends with an exact snap to destValue, like
    /// SmoothBlackBackImage.
    /// </summary>
    IEnumerator SmoothCanvasGroup(CanvasGroup canvasGroup, float destValue, float fadeTime)
    {
        float lerpValue = 0;
        float startValue = canvasGroup.alpha;

        while (lerpValue < 1)
        {
            canvasGroup.alpha = Mathf.Lerp(startValue, destValue, lerpValue);
            lerpValue += Time.deltaTime / fadeTime;
            yield return null;
        }

        canvasGroup.alpha = destValue;
    }

    public void PlayMonthChangeFadeOut()
    {
        IEnumerator coroutine = monthFadeOut();
        StartCoroutine(coroutine);
    }

    public void PlayMonthChangeFadeIn(bool useColorCorrection, float textDelaytime)
    {
        if (monthChangeFadeInStartEvent != null)
        {
            monthChangeFadeInStartEvent();
        }

        IEnumerator coroutine = monthFadeIn(useColorCorrection, textDelaytime);
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// Fade-out phases: a 3 s colour ramp with the UI hidden early, a 1.1 s vignette ramp, a 1 s
    /// hold, then the fade-in with colour correction and no text delay.
    /// </summary>
    IEnumerator monthFadeOut()
    {
        SoundManager.instance.StopMusic(1.5f);
        float elapsedTime = 0;

        // Input stays blocked for the whole month change; monthFadeIn sets interactable back to
        // true.
        mainUICanvasGroup.interactable = false;

        float goalDesatuation;

        // The ramp's second value starts at 0 for an active cage and at
        // CageManager.DESATUATION_INACTIVE otherwise, and moves toward 0.7.
        if (CageManager.instance.GetCurrentCage().isActiveCage)
        {
            goalDesatuation = 0f;
        }
        else
        {
            goalDesatuation = CageManager.DESATUATION_INACTIVE;
        }

        while (elapsedTime < MONTHCHANGE_FADEOUT_TIME)
        {
            // UI alpha falls five times faster than the ramp. With a 3 s fade it reaches 0 at 0.6
            // s; at 0.3 s it is 1 - 1.5/3 = 0.5.
            float uiAlphaLerp = Mathf.Clamp01(1 - (elapsedTime * 5.0f) / MONTHCHANGE_FADEOUT_TIME);
            mainUICanvasGroup.alpha = Mathf.Lerp(0f, 1f, uiAlphaLerp);

            CameraController.instance.SetColorCorrectionRamp(Mathf.Lerp(0f, 1f, elapsedTime / MONTHCHANGE_FADEOUT_TIME), Mathf.Lerp(goalDesatuation, 0.7f, elapsedTime / MONTHCHANGE_FADEOUT_TIME));

            elapsedTime += Time.deltaTime;

            yield return null;
        }

        elapsedTime = 0;

        // The extra 0.1 s pushes the fraction past 1; Mathf.Lerp clamps it, so the last frames
        // hold the vignette at full.
        while (elapsedTime <= vignettingTime+0.1f)
        {
            CameraController.instance.SetVignetteAndChromaticAberration(Mathf.Lerp(0f, 1f, elapsedTime / vignettingTime));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        yield return new WaitForSeconds(1f);

        // Chains straight into the fade-in, with colour correction on and no delay before the
        // season text.
        PlayMonthChangeFadeIn(true, 0);
    }

    IEnumerator monthFadeIn(bool useColorCorrection, float textDelaytime)
    {
        float elapsedTime = 0;

        while (elapsedTime < vignettingTime)
        {
            CameraController.instance.SetVignetteAndChromaticAberration(Mathf.Lerp(0f, 1f, 1 - (elapsedTime / vignettingTime)));
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        float startDesatuation;

        // Cage state is read again here, so the fade-in matches the cage that is current at this
        // point.
        if (CageManager.instance.GetCurrentCage().isActiveCage)
        {
            startDesatuation = 0f;
        }
        else
        {
            startDesatuation = CageManager.DESATUATION_INACTIVE;
        }


        elapsedTime = 0;

        while (elapsedTime < MONTHCHANGE_FADEIN_TIME)
        {
            mainUICanvasGroup.alpha = Mathf.Lerp(0f, 1f, elapsedTime / MONTHCHANGE_FADEIN_TIME);

            if (useColorCorrection)
            {
                // Runs the fade-out ramp backwards, ending near 0 and the start desaturation; the
                // ramp is skipped entirely when useColorCorrection is false.
                CameraController.instance.SetColorCorrectionRamp(Mathf.Lerp(0f, 1f, 1 - (elapsedTime / MONTHCHANGE_FADEIN_TIME)), Mathf.Lerp(startDesatuation, 0.7f, 1 - (elapsedTime / MONTHCHANGE_FADEIN_TIME)));
            }

            elapsedTime += Time.deltaTime;

            yield return null;
        }

        ///다 fadein 되었을 때
        mainUICanvasGroup.alpha = 1f;
        // Final state is forced after the loop: full UI, input back on, and blur, colour ramp and
        // vignette turned off.
        mainUICanvasGroup.interactable = true;
        CameraController.instance.OffBlur();
        CameraController.instance.OffColorCorrectionRamp();
        CameraController.instance.OffVignetteAndChromaticAberration();

        // ScheduleManager advanced the month before the fade began, so this announces the new
        // month's season with the default fade time.
        ScheduleManager.instance.OnSeasonChanged(ScheduleManager.instance.GetCurrentSeason());

        // BGM and the season text both wait textDelaytime, which the month change passes as 0.
        yield return new WaitForSeconds(textDelaytime);
        MusicBoxManager.instance.PlayBGM();

        CenterTextUIcontroller.instance.OpenSeasonText();
    }

    public void PlayPrologueFadeIn(bool useColorCorrection, float textDelaytime)
    {
        IEnumerator coroutine = prologueFadeIn(useColorCorrection, textDelaytime);
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// Same camera sequence as monthFadeIn, except the ramp's desaturation starts from 0. UI alpha,
    /// input, the season event and BGM are left alone.
    /// </summary>
    IEnumerator prologueFadeIn(bool useColorCorrection, float textDelaytime)
    {
        float elapsedTime = 0;

        while (elapsedTime < vignettingTime)
        {
            CameraController.instance.SetVignetteAndChromaticAberration(Mathf.Lerp(0f, 1f, 1 - (elapsedTime / vignettingTime)));
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        elapsedTime = 0;

        while (elapsedTime < MONTHCHANGE_FADEIN_TIME)
        {
            if (useColorCorrection)
            {
                CameraController.instance.SetColorCorrectionRamp(Mathf.Lerp(0f, 1f, 1 - (elapsedTime / MONTHCHANGE_FADEIN_TIME)), Mathf.Lerp(0f, 0.7f, 1 - (elapsedTime / MONTHCHANGE_FADEIN_TIME)));
            }

            elapsedTime += Time.deltaTime;

            yield return null;
        }

        ///다 fadein 되었을 때
        CameraController.instance.OffBlur();
        CameraController.instance.OffColorCorrectionRamp();
        CameraController.instance.OffVignetteAndChromaticAberration();

        yield return new WaitForSeconds(textDelaytime);

        CenterTextUIcontroller.instance.OpenSeasonText();
    }

    /// <summary>
    /// Not started here: the caller must run it with StartCoroutine. It hides the UI, ramps
    /// desaturation from 1 to 0 over BUYCAGE_LERP_TIME, then brings the UI back, about 4 s in all.
    /// </summary>
    public IEnumerator BuyCageDesatuarionEffect()
    {
        CameraController.instance.desatuation_Lerp.enabled = true;

        float elapsedTime = 0;

        while (elapsedTime < 1)
        {
            // With BUYCAGE_LERP_TIME at 2, the UI reaches 0 alpha at 0.4 s and stays hidden for
            // the rest of the 1 s phase.
            float uiAlphaLerp = Mathf.Clamp01(1 - (elapsedTime * 5.0f) / BUYCAGE_LERP_TIME);
            mainUICanvasGroup.alpha = Mathf.Lerp(0f, 1f, uiAlphaLerp);

            elapsedTime += Time.deltaTime;

            yield return null;
        }

        elapsedTime = 0;

        while (elapsedTime < BUYCAGE_LERP_TIME)
        {
            CameraController.instance.desatuation_Lerp.Set_desatuationRatio(Mathf.Lerp(1f, 0f, elapsedTime / BUYCAGE_LERP_TIME));

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // The colour ramp is turned off only after desaturation has reached its end value.
        CameraController.instance.OffColorCorrectionRamp();

        elapsedTime = 0;

        while (elapsedTime < 1)
        {
            // Mirror of the first phase: alpha reaches 1 at 0.4 s.
            float uiAlphaLerp = Mathf.Clamp01((elapsedTime * 5.0f) / BUYCAGE_LERP_TIME);
            mainUICanvasGroup.alpha = Mathf.Lerp(0f, 1f, uiAlphaLerp);

            elapsedTime += Time.deltaTime;

            yield return null;
        }

        mainUICanvasGroup.alpha = 1f;
        // The desaturation component is on only for the length of this effect.
        CameraController.instance.desatuation_Lerp.enabled = false;
    }
}

/*
 * Shows a selection circle that closes after a countdown with a fade-out, or at once when another
 * circle is selected or the item-select drop UI closes. A coroutine ticking every 0.1 s counts
 * waitTime down. Once it goes negative, SmoothAlpha fades alpha to zero over closeSmoothTime and
 * then hides the object. Every open and close stops all coroutines first, so only one countdown or
 * fade runs at a time.
 */
using System;
using System.Collections;
using UnityEngine;

public class SelectedCircleUI : MonoBehaviour {
    public GameObject selectedCircleUI;
    public SpriteRenderer circleImage;
    /// <summary>
    /// A negative value means no countdown is pending; Close resets it to that.
    /// </summary>
    float waitTime=-1f;
    public float closeSmoothTime=0.5f;
    public static event Action<SelectedCircleUI> SelectedEvent;

    void Awake() {
        selectedCircleUI.SetActive(false);
    }
    void OnEnable() {
        SelectedEvent += OnSelectedEvent;
        ItemSelectDropUIController.itemSelectDropUIClosed += EndWait;
    }

    void OnDisable() {
        SelectedEvent -= OnSelectedEvent;
        ItemSelectDropUIController.itemSelectDropUIClosed -= EndWait;
    }
    public void EndWait() {
        Close();
    }
    public void Open(float fadeOutTime) {
        selectedCircleUI.SetActive(true);
        waitTime = fadeOutTime;
        circleImage.color = new Color(1, 1, 1, 1);
        StopAllCoroutines();
        StartCoroutine("CheckFadeInTime");
        // Only this overload broadcasts, which makes every other enabled circle close through
        // OnSelectedEvent.
        SelectedEvent?.Invoke(this);
    }
    public void Open() {
        selectedCircleUI.SetActive(true);
        // A 100 s countdown, about 1000 ticks before the automatic fade.
        waitTime = 100f;
        circleImage.color = new Color(1, 1, 1, 1);
        StopAllCoroutines();
        StartCoroutine("CheckFadeInTime");        
    }
    public void OnSelectedEvent(SelectedCircleUI circleUI) {
        if (this != circleUI) {
            Close();
        }
    }
    public void Close() {
        waitTime = -1f;
        circleImage.color = new Color(1, 1, 1, 1);
        StopAllCoroutines();
        selectedCircleUI.SetActive(false);
    }

    IEnumerator CheckFadeInTime() {
        while (true) {
            // With Open(1f), the value drops by 0.1 per tick and turns negative after roughly one
            // second, which starts the fade.
            if (waitTime < 0) {
                StopAllCoroutines();
                CloseUISmooth();
            }
            else {
                waitTime -= 0.1f;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void FadeIn() {
        selectedCircleUI.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(SmoothAlpha(closeSmoothTime,true));
    }

    IEnumerator SmoothAlpha(float finishTime,bool openPhase) {//0이면 안됨        
        Color colorvalue = new Color(1, 1, 1, 1);
        float elapsedTime = 0f;
        while (elapsedTime < finishTime) {            
            elapsedTime += Time.deltaTime;
            if (openPhase) {
                colorvalue.a = elapsedTime / finishTime;
                circleImage.color = colorvalue;
            }
            else {
                colorvalue.a = 1f - (elapsedTime / finishTime);
                circleImage.color = colorvalue;
            }            
            yield return null;
        }
        if (!openPhase) {
            selectedCircleUI.SetActive(false);
        }
        circleImage.color = new Color(1, 1, 1, 1);
    }
    void CloseUISmooth() {
        StartCoroutine(SmoothAlpha(closeSmoothTime, false));
    }

}

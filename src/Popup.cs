/*
 * Base behaviour for popup windows. Enabling plays a sound, dims and blurs the screen behind,
 * closes the sub-menu and pushes onto PopupManager. Disabling pops it and restores the screen. A
 * static counter shared by all blurring popups makes only the first one opened apply the dim and
 * only the last one closed remove it. Close plays the close animation, runs closeAfterAction, and
 * deactivates the object a quarter second later, and that deactivation is what triggers OnDisable.
 */
using UnityEngine;
using System.Collections;

public class Popup : MonoBehaviour
{
    static float FADE_IN_TIME = 0.4f;
    static float FADE_OUT_TIME = 0.2f;

    /// <summary>
    /// Number of open popups that have BlurBackground set, shared across all instances.
    /// </summary>
    static int currentWindowNum_NeedBlur;

    public bool BlurBackground = true;
    public bool ignoreBackKeyInput;
    public UI_hideMode hideMode;
    public Animator animator;
    public System.Action closeAfterAction;

    void OnEnable()
    {
        SoundManager.instance.PlayFx("fx_UI_btn_002");
        if (BlurBackground)
        {
            currentWindowNum_NeedBlur++;
            // Only the first blurring popup fades the main UI to 0 and shows the black backdrop at
            // 0.3 alpha. A second one only raises the count.
            if (currentWindowNum_NeedBlur <= 1 && ScreenEffectManager.instance != null)
            {
                // In edit touch mode the main UI is left visible, and only the backdrop is shown.
                if (InputManager.touchMode != TouchMode.edit)
                {
                    ScreenEffectManager.instance.SetMainUICanvasGroup(0, FADE_IN_TIME, false, hideMode);
                }

                ScreenEffectManager.instance.SetBlackBackImage(true, 0.3f, FADE_IN_TIME);
            }
        }

        if (SubMenuUIController.instance != null)
        {
            SubMenuUIController.instance.Close();
        }
        // Every enable pushes and every disable pops, so the PopupManager stack follows the order
        // in which popups open and close.
        PopupManager.instance.Push(this);
    }

    void Start()
    {
        if (animator==null)
        {
            animator = GetComponent<Animator>();
        }
    }

    void OnDisable()
    {
        if (BlurBackground)
        {
            currentWindowNum_NeedBlur--;
            // The dim is removed only when the count falls back to zero, so closing one of two
            // stacked popups keeps the backdrop.
            if (currentWindowNum_NeedBlur <= 0 && ScreenEffectManager.instance != null)
            {
                if (InputManager.touchMode != TouchMode.edit)
                {
                    ScreenEffectManager.instance.SetMainUICanvasGroup(1, FADE_OUT_TIME, true, hideMode);
                }

                ScreenEffectManager.instance.SetBlackBackImage(false, 0, FADE_OUT_TIME);
            }
        }
        PopupManager.instance.Pop();
    }

    public void ClosedByBackKeyInput()
    {
        if (!ignoreBackKeyInput)
        {
            Close();
        }
    }

    public void Close()
    {
        SoundManager.instance.PlayFx("fx_UI_btn_006");
        if (animator!=null)
        {
            // The close animation plays only when the Open state is current, so a close during
            // another state skips it.
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Open"))
            {
                animator.Play("Close");
            }
        }
        StartCoroutine(RunPopupDestroy());
        if(closeAfterAction != null)
        {
            // Runs right away, before the 0.25 second wait ends and the object is deactivated.
            closeAfterAction();
        }
    }

    IEnumerator RunPopupDestroy()
    {
        yield return new WaitForSeconds(0.25f);
        gameObject.SetActive(false);
    }
}

using System;
using UnityEngine;

/// <summary>
/// Holds the touch mode (normal, pet, edit) and the time since the player last touched.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static InputManager instance;

    public static TouchMode touchMode = TouchMode.normal;
    public static event Action<TouchMode> touchModeEvent;

    public float elaspedTimefromkeyInput;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }
        touchMode = TouchMode.normal;
    }

    void Update()
    {
        elaspedTimefromkeyInput += Time.deltaTime;
        if (Input.touchCount > 0 || Input.GetMouseButtonUp(0))
        {
            ResetElaspedTimefromkeyInput();
        }
    }

    public static void setMode(TouchMode mode)
    {
        touchMode = mode;
        if (touchModeEvent != null)
        {
            touchModeEvent(mode);
        }
    }

    /// <summary>
    /// The edit-mode button turns decorating on and off.
    /// </summary>
    public void OnClick_EditMode()
    {
        if (TutorialManager.instance.IsLocked("editmode"))
            return;
        setMode(touchMode == TouchMode.edit ? TouchMode.normal : TouchMode.edit);
    }

    public void ResetElaspedTimefromkeyInput()
    {
        elaspedTimefromkeyInput = 0;
    }
}

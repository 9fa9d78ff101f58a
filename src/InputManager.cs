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

    public void ResetElaspedTimefromkeyInput()
    {
        elaspedTimefromkeyInput = 0;
    }
}

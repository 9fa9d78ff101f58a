using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stack of the open popups: each Popup pushes itself when enabled and pops when disabled. The
/// back key closes the popup on top.
/// </summary>
public class PopupManager : MonoBehaviour
{
    public static PopupManager instance;

    List<Popup> popupStack = new List<Popup>();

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
    }

    public void Push(Popup popup)
    {
        popupStack.Add(popup);
    }

    /// <summary>
    /// Removes the top entry, whichever popup closed.
    /// </summary>
    public void Pop()
    {
        if (popupStack.Count > 0)
        {
            popupStack.RemoveAt(popupStack.Count - 1);
        }
    }

    /// <summary>
    /// The device back key. The top popup closes unless it ignores the back key.
    /// </summary>
    public void OnBackKeyInput()
    {
        if (popupStack.Count > 0 && popupStack[popupStack.Count - 1] != null)
        {
            popupStack[popupStack.Count - 1].ClosedByBackKeyInput();
        }
    }
}

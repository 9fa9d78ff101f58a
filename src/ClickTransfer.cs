using UnityEngine;
using System;

/// <summary>
/// Passes a tap or click on its collider to the callback given in Set.
/// </summary>
public class ClickTransfer : MonoBehaviour
{
    private Action onClick;

    public void Set(Action onClick)
    {
        this.onClick = onClick;
    }

    public void OnMouseDown()
    {
        if (onClick != null)
            onClick();
    }
}

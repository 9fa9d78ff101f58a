using UnityEngine;
using System;

/// <summary>
/// The item-select drop UI. Closing it tells every open SelectedCircleUI to close.
/// </summary>
public class ItemSelectDropUIController : MonoBehaviour
{
    public GameObject itemSelectDropUI;

    public static event Action itemSelectDropUIClosed;

    public void Close()
    {
        itemSelectDropUI.SetActive(false);
        if (itemSelectDropUIClosed != null)
            itemSelectDropUIClosed();
    }
}

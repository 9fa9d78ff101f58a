/*
 * Passes pointer-down, begin-drag and drag events from the UI event system to callbacks that
 * another script assigns. An event whose callback is unassigned does nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class DragReceiver : MonoBehaviour, IDragHandler, IBeginDragHandler, IPointerDownHandler
{
    /// <summary>
    /// These are plain delegate fields, so assigning with = replaces any earlier handler.
    /// </summary>
    public UnityAction<PointerEventData> OnDragEvent;
    public UnityAction<PointerEventData> OnBeginDragEvent;
    public UnityAction<PointerEventData> OnPointerDownEvent;

    public void OnDrag(PointerEventData eventData)
    {
        if (OnDragEvent != null)
        {
            OnDragEvent(eventData);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (OnBeginDragEvent != null)
        {
            OnBeginDragEvent(eventData);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (OnPointerDownEvent != null)
        {
            OnPointerDownEvent(eventData);
        }
    }
}

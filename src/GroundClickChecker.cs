/*
 * Turns a mouse press on this object's collider into the static GroundClickEvent, but only when no
 * UI element lies under the pointer. The check raycasts through the current EventSystem at the
 * mouse position.
 */
using System.Collections.Generic;
using UnityEngine;
public class GroundClickChecker : MonoBehaviour {
    /// <summary>
    /// Static, so subscribers hear clicks from every GroundClickChecker instance.
    /// </summary>
    public static event System.Action GroundClickEvent;
    // Use this for initialization
    void Start () {
		
	}
	
    void OnMouseDown()
    {
        // Canvas에 있는 UI Image를 클릭할때 동물이 스폰되는 버그 잠시 막아둠.
        if (!IsPointerOverUIObject())
        {
            if(GroundClickEvent != null)
            {
                GroundClickEvent();
            }
        }
    }

    // define the method
    bool IsPointerOverUIObject()
    {
        // reference:  http://answers.unity3d.com/questions/1073163/mobile-ios-ugui-eventsystemcurrentisoverguigetcon.html
        UnityEngine.EventSystems.PointerEventData eventDataCurrentPosition = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<UnityEngine.EventSystems.RaycastResult> results = new List<UnityEngine.EventSystems.RaycastResult>();
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        // Any hit from any raycaster counts as UI under the pointer and blocks the event.
        return (results.Count > 0);
    }
}

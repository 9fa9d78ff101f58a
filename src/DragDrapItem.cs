/*
 * Lets a UI item be dragged under the finger and dropped onto 3D animals. Start caches the canvas
 * scaler, the main camera and the starting anchored position, and builds a UI resolution stretched
 * to the screen's aspect. OnDrag maps the pointer into that space, and OnEndDrag snaps the item
 * back and raycasts the scene. Pressing the item also switches on the Toggle in a parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragDrapItem : MonoBehaviour, IPointerDownHandler, IDragHandler, IEndDragHandler
{
    private Vector2 pointerOffset;
    private RectTransform panelRectTransform;
    private CanvasScaler scaler;
    private Camera mainCam;
    private Vector2 anchoredPositionOrigine;
    private Vector2 expandedUIresolution;

    /// <summary>
    /// Vertical lift in UI units, so the item sits above the finger instead of under it.
    /// </summary>
    private static float touchFingerYOffset = 40f;

    private void Awake()
    {
     
    }

    void Start()
    {
        scaler = GetComponentInParent<CanvasScaler>();

        var panel = GetComponentInParent<Canvas>();
        mainCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        if (panel != null)
        {
            panelRectTransform = transform as RectTransform;
            
        }

        // Restored at the end of every drag.
        anchoredPositionOrigine = panelRectTransform.anchoredPosition;

        float expandedRatio_w0 = (float)Screen.width / Screen.height;
        float expandedRatio_w1 = scaler.referenceResolution.x / scaler.referenceResolution.y;

         //가로가 큰 경우.
        if (expandedRatio_w0 > expandedRatio_w1)
        {
            expandedUIresolution.x = scaler.referenceResolution.y * expandedRatio_w0;
            expandedUIresolution.y = scaler.referenceResolution.y;
        }
        //세로가 큰 경우.
        else
        {
            expandedUIresolution.x = scaler.referenceResolution.x;
            // The width is kept and the height follows the screen ratio: a 1280 width on a
            // 1024x768 screen (ratio 1.333) gives a height of 960.
            expandedUIresolution.y = scaler.referenceResolution.x / expandedRatio_w0;
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        GetComponentInParent<Toggle>().isOn = true;
    }
    public void OnEndDrag(PointerEventData data)
    {
        // The item snaps back before the raycast, so it never stays where it was dropped.
        panelRectTransform.anchoredPosition = anchoredPositionOrigine;

        RaycastHit hit;
        hit = new RaycastHit();
        Ray ray = Camera.main.ScreenPointToRay(data.position);
        // Only hits on the "animal" layer get an OnTouch message, sent from the hit transform up
        // through its ancestors.
        if (Physics.Raycast(ray, out hit))
        {
            int animal_layer = LayerMask.NameToLayer ("animal");
            if (hit.collider.gameObject.layer == animal_layer)
            {
                hit.transform.SendMessageUpwards("OnTouch");
            }
        }
    }
    public void OnDrag(PointerEventData data)
    {
        if (panelRectTransform == null)
            return;

        // Converts screen pixels into the expanded UI space by proportion.
        Vector2 UIClickPoint = new Vector2(data.position.x * expandedUIresolution.x / Screen.width ,
                                            data.position.y * expandedUIresolution.y / Screen.height);

        // Rescales around the reference centre by the main camera's viewport size; a viewport
        // width of 0.5 doubles the horizontal distance from the centre.
        Vector2 UIClickPointWithMyWorld = new Vector2( ((UIClickPoint.x - scaler.referenceResolution.x/2) / mainCam.rect.width) + scaler.referenceResolution.x/2,
                                                        ((UIClickPoint.y - scaler.referenceResolution.y/2) / mainCam.rect.height) + scaler.referenceResolution.y/2);

        RectTransform parent_rect = transform.parent as RectTransform;
        RectTransform parent_parent_rect = transform.parent.parent as RectTransform;
        // Subtracts the parent and grandparent x anchors to make the point local, while y gains
        // touchFingerYOffset instead of any parent offset.
        panelRectTransform.anchoredPosition = UIClickPointWithMyWorld -
        new Vector2(parent_rect.anchoredPosition.x + parent_parent_rect.anchoredPosition.x, -touchFingerYOffset);
    }
}

/*
 * Attaches move, rotate, resize and scale handles to its parent RectTransform, the element being
 * edited. Awake finds the canvas scaler and main camera, hooks the drag handles and slider, and
 * computes expandedUIresolution: the reference resolution widened or heightened to the device's
 * aspect ratio. Each drag turns screen pixels into that expanded space, then divides the offset
 * from the reference centre by the main camera's viewport rect, so the element stays under the
 * finger when the camera covers only part of the screen. Start uses the same conversion to record
 * the rotate handle's starting angle, and DragRotate measures later angles against it.
 * Pointer-down and drag handlers call WaitAndFadeOut with 2, after Start has called it with 3.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ManufulateUI : MonoBehaviour 
{
    /// <summary>
    /// Slider range ends: slider 0 maps to scaleMin, 0.5 to 1, and 1 to scaleMax.
    /// </summary>
    public float scaleMin = 0.1f;
    public float scaleMax = 5f;

    public DragReceiver DragMoveReceiver;
    public DragReceiver DragRotateReceiver;
    public DragReceiver DragSizeReceiver;
    public Slider slider;
    public Button closeBtn;
    public FadeUI fadeUI;
    /// <summary>
    /// The parent element that this UI moves, rotates, resizes and destroys.
    /// </summary>
    private RectTransform targetRectTrasfrom;

    private CanvasScaler scaler;
    private Camera mainCam;
    
    private Vector2 anchoredPositionOrigine;

    private float defaultAngle;
    private Vector2 expandedUIresolution;

    private float currentAngle;
    private Vector2 dragStartPosition;

    void Awake()
    {
        scaler = GetComponentInParent<CanvasScaler>();
        Canvas targetCanvas = GetComponentInParent<Canvas>();
        mainCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        if (targetCanvas != null)
        {
            // The edited element is the parent, not this object, so these handles move and rotate
            // with it.
            this.targetRectTrasfrom = this.transform.parent.transform as RectTransform;
        }
        this.anchoredPositionOrigine = this.targetRectTrasfrom.anchoredPosition;

        DragMoveReceiver.OnDragEvent = new UnityAction<PointerEventData>(DragMove);
        DragRotateReceiver.OnDragEvent = new UnityAction<PointerEventData>(DragRotate);
        DragSizeReceiver.OnDragEvent = new UnityAction<PointerEventData>(DragSize);
        // Only the move handle reports pointer-down, and a press on it resets the fade wait
        // without moving anything.
        DragMoveReceiver.OnPointerDownEvent = new UnityAction<PointerEventData>(PointerDown);

        slider.onValueChanged.AddListener(onSliderValueChanged);
        // Set after the listener is registered, so when this changes the slider value the
        // element's scale is set to exactly 1.
        slider.value = (0.5f);

        float deviceRatio = (float)Screen.width / (float)Screen.height;
        float referenceRatio = scaler.referenceResolution.x / scaler.referenceResolution.y;

        // Compares aspect ratios to decide which reference axis stays fixed. Reference 1280x720 on
        // a 2400x1080 screen gives a ratio of 2.22 against 1.78, so the width grows to 720 × 2.22
        // = 1600 while the height stays 720. On a taller screen the width stays and the height
        // grows instead.
        if ((deviceRatio > referenceRatio))
        {
            expandedUIresolution.x = scaler.referenceResolution.y * deviceRatio;
            expandedUIresolution.y = scaler.referenceResolution.y;
        }
        else
        {
            expandedUIresolution.x = scaler.referenceResolution.x;
            expandedUIresolution.y = scaler.referenceResolution.x / deviceRatio;
        }

        closeBtn.onClick.AddListener(Close);
    }

    void Close()
    {
        // Destroying the parent also destroys this UI, because it is the parent's child.
        Destroy(this.targetRectTrasfrom.gameObject);
    }

    void Start()
    {
        // Converts the rotate handle's screen position to expanded UI units. With 1600x720
        // expanded units on a 2400x1080 screen, a point at (1200, 540) becomes (800, 360).
        Vector2 realCoordinates = new Vector2(DragRotateReceiver.transform.position.x * expandedUIresolution.x / Screen.width,
           DragRotateReceiver.transform.position.y * expandedUIresolution.y / Screen.height);

        Vector2 convertCoordinates = new Vector2((realCoordinates.x - scaler.referenceResolution.x/2) / mainCam.rect.width + scaler.referenceResolution.x/2,
                                         (realCoordinates.y - scaler.referenceResolution.y/2) / mainCam.rect.height + scaler.referenceResolution.y/2);

        // Starting angle from the rotate handle to the element centre, in degrees. DragRotate
        // subtracts it from every pointer angle measured the same way.
        defaultAngle = Mathf.Atan2((this.targetRectTrasfrom.anchoredPosition.y) - convertCoordinates.y, 
            (this.targetRectTrasfrom.anchoredPosition.x) - convertCoordinates.x) * 180 / Mathf.PI;
        
        fadeUI.WaitAndFadeOut(3);
    }

    public void SetDefault()
    {
        // Puts the element at the centre of the expanded resolution and clears its scale and
        // rotation. The handles' own scale is reset too.
        targetRectTrasfrom.anchoredPosition = expandedUIresolution / 2;
        targetRectTrasfrom.localScale = Vector3.one;
        gameObject.transform.localScale = Vector3.one;
        targetRectTrasfrom.rotation = Quaternion.Euler(0f, 0f, 0);
    }

    public void PointerDown(PointerEventData data)
    {
        fadeUI.WaitAndFadeOut(2);
    }
     
    public void DragMove(PointerEventData data)
    {
        // Screen to expanded units, then camera-rect correction around the reference centre. With
        // a 1280x720 reference and a full-screen camera, the rect width and height are 1, so (800,
        // 360) stays (800, 360). With a half-width camera, x becomes (800 − 640) / 0.5 + 640 =
        // 960.
        Vector2 realCoordinates = new Vector2(data.position.x * expandedUIresolution.x / Screen.width,
            data.position.y * expandedUIresolution.y / Screen.height);

        Vector2 convertCoordinates = new Vector2((realCoordinates.x - scaler.referenceResolution.x/2) / mainCam.rect.width + scaler.referenceResolution.x/2,
                                         (realCoordinates.y - scaler.referenceResolution.y/2) / mainCam.rect.height + scaler.referenceResolution.y/2);
        // The element's anchored position is set straight to the converted pointer, so it jumps
        // its centre under the finger.
        this.targetRectTrasfrom.anchoredPosition = convertCoordinates;
        fadeUI.WaitAndFadeOut(2);
    }

    public void DragRotateBegin(PointerEventData data)
    {
        Vector2 realCoordinates = new Vector2(data.position.x * expandedUIresolution.x / Screen.width,
           data.position.y * expandedUIresolution.y / Screen.height);

        Vector2 convertCoordinates = new Vector2((realCoordinates.x - scaler.referenceResolution.x / 2) / mainCam.rect.width,
            (realCoordinates.y -scaler.referenceResolution.y / 2) / mainCam.rect.height);

        dragStartPosition = this.targetRectTrasfrom.anchoredPosition - convertCoordinates;
    }

    public void DragRotate(PointerEventData data)
    {
        Vector2 realCoordinates = new Vector2(data.position.x * expandedUIresolution.x / Screen.width,
            data.position.y * expandedUIresolution.y / Screen.height);

        Vector2 convertCoordinates = new Vector2((realCoordinates.x - scaler.referenceResolution.x/2) / mainCam.rect.width + scaler.referenceResolution.x/2,
                                             (realCoordinates.y - scaler.referenceResolution.y/2) / mainCam.rect.height + scaler.referenceResolution.y/2);

        // Angle of the vector from the pointer to the element centre, in degrees, measured the
        // same way as defaultAngle. If the handle starts directly right of the centre,
        // defaultAngle is 180. Dragging to directly above gives −90, and −90 − 180 = −270, which
        // is the same as a 90 degree counter-clockwise turn.
        float angle = Mathf.Atan2((this.targetRectTrasfrom.anchoredPosition.y) - convertCoordinates.y,
            (this.targetRectTrasfrom.anchoredPosition.x) - convertCoordinates.x) * 180 / Mathf.PI;


        this.targetRectTrasfrom.rotation = Quaternion.Euler(0f, 0f, angle - defaultAngle);
        fadeUI.WaitAndFadeOut(2);
    }

    public void DragSize(PointerEventData data)
    {
        Vector2 realCoordinates = new Vector2(data.position.x * expandedUIresolution.x / Screen.width,
            data.position.y * expandedUIresolution.y / Screen.height);

        // Pointer offset from the element's anchored position in expanded units. Unlike move and
        // rotate, this step has no camera-rect correction.
        Vector2 convertCoordinates = realCoordinates - this.targetRectTrasfrom.anchoredPosition;
        // The offset is turned back by the element's current z rotation, so width and height
        // follow the element's own axes instead of the screen's.
        Vector2 unrotatedConvertCoordinates = Quaternion.Euler(0f, 0f, -this.targetRectTrasfrom.localEulerAngles.z) * convertCoordinates;
        
        // The pointer sits at a corner, half the size away from the centre, so the offset is
        // doubled. An unrotated offset of (100, 50) gives 200 by 100. A pointer past the centre
        // gives a negative value and is held at the 20-unit floor.
        this.targetRectTrasfrom.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Max(unrotatedConvertCoordinates.x * 2, 20));
        this.targetRectTrasfrom.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Max(unrotatedConvertCoordinates.y * 2, 20));
        fadeUI.WaitAndFadeOut(2);
    }

    void onSliderValueChanged(float value)
    {
        float scale = 1f;
        // Piecewise linear mapping. For example, 0.25 gives Lerp(0.1, 1, 0.5) = 0.55, and 0.75
        // gives Lerp(1, 5, 0.5) = 3.
        if (value < 0.5)
        {
            scale = Mathf.Lerp(scaleMin, 1, value * 2);
        }
        else
        {
            scale = Mathf.Lerp(1, scaleMax, (value - 0.5f) * 2);
        }
        targetRectTrasfrom.localScale = Vector3.one * scale;
    }
}

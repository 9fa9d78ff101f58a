/*
 * Shows a stroking panel that follows the pointer while touch mode is pet, and hides it when the
 * mode returns to normal. OnModeChange, subscribed to InputManager.touchModeEvent, calls open or
 * ClosePanel. open starts the single DragUpdate coroutine made in Awake, and ClosePanel stops it.
 * Each frame the coroutine moves the panel, raycasts from the main camera, and calls OnTouchEnter,
 * OnTouchExit or RenderPetProgress as the pointer moves between pets. A mouse-button release sets
 * normal mode, except the first release after OpenFromUIBtn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PetUIController : MonoBehaviour
{

    private RaycastHit hit = new RaycastHit();

    public static PetUIController instance;
    public GameObject petUI;
    public RectTransform panelRectTransform;
    public ParticleSystem particle;

    CanvasScaler scaler;
    /// <summary>
    /// Set by OpenFromUIBtn so that the release of the click that opened the panel does not close
    /// it at once; DragUpdate clears it on the first release it sees.
    /// </summary>
    bool allowButtonUpOnce = false;
    Ray ray;
    /// <summary>
    /// Holds a layer index from NameToLayer, compared for equality with the hit collider's layer;
    /// the raycast itself is not filtered and hits any layer.
    /// </summary>
    int mask;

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


        scaler = petUI.GetComponentInParent<CanvasScaler>();

        mask = LayerMask.NameToLayer("animal");
        // The enumerator is made once so that StopCoroutine can find it. Starting it again resumes
        // the same loop, so lastTouchedPetObject carries over between openings.
        dragUpdateIEnumerator = DragUpdate();
    }

    void OnEnable()
    {
        InputManager.touchModeEvent += OnModeChange;
    }

    void OnDisable()
    {
        InputManager.touchModeEvent -= OnModeChange;
    }

    void OnModeChange(TouchMode touchMode)
    {
        if (touchMode == TouchMode.pet)
        {
            open();
        }
        else if (touchMode == TouchMode.normal)
        {
            ClosePanel();
        }
    }


    public void OpenFromUIBtn()
    {
        allowButtonUpOnce = true;
        InputManager.setMode(TouchMode.pet);
    }

    public void open()
    {

        petUI.SetActive(true);
        ScreenEffectManager.instance.SetMainUICanvasGroup(0, 0.5f, true, UI_hideMode.showResource);

        StartCoroutine(dragUpdateIEnumerator);

        setPosition(Input.mousePosition);
    }

    public void EmittParticle()
    {
        particle.Emit(1);
    }

    public void setPosition(Vector2 positon)
    {
        // Converts screen pixels to reference-resolution units: with reference 1080x1920 on a
        // 540x960 screen, pointer (270, 480) becomes (540, 960).
        panelRectTransform.anchoredPosition = new Vector2(positon.x * scaler.referenceResolution.x / Screen.width, positon.y * scaler.referenceResolution.y / Screen.height);
    }

    public void SetNormalMode()
    {
        InputManager.setMode(TouchMode.normal);
    }

    public void ClosePanel()
    {
        ScreenEffectManager.instance.SetMainUICanvasGroup(1f, 0.5f, true, UI_hideMode.showResource);

        StopCoroutine(dragUpdateIEnumerator);

        petUI.SetActive(false);
    }

    PetObject lastTouchedPetObject;
    PetObject currentTouchedPetObject;

    private IEnumerator dragUpdateIEnumerator;

    IEnumerator DragUpdate()
    {
        while (true)
        {
            setPosition(Input.mousePosition);

            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {

                if (hit.collider.gameObject.layer == mask)
                {

                    currentTouchedPetObject = hit.transform.gameObject.GetComponentInChildren<PetObject>();



                    // The first pet touched after none gets OnTouchEnter without a PetEnable
                    // check.
                    if (lastTouchedPetObject == null)
                    {
                        currentTouchedPetObject.OnTouchEnter();
                        Debug.Log("lastTouchedPetObject == null");

                    }
                    else if (lastTouchedPetObject != currentTouchedPetObject
                        && currentTouchedPetObject.PetEnable())
                    {
                        // The pointer has moved to a different, enabled pet: the new one enters
                        // before the old one exits.
                        currentTouchedPetObject.OnTouchEnter();

                        lastTouchedPetObject.OnTouchExit();
                        Debug.Log("lastTouchedPetObject != currentTouchedPetObject");
                    }
                    else
                    {
                        // A pet that can't be stroked now still ends the touch of the one before.
                        if (lastTouchedPetObject != currentTouchedPetObject)
                        {
                            lastTouchedPetObject.OnTouchExit();
                        }
                        // Runs both for the same pet on later frames and for a different pet whose
                        // PetEnable is false.
                        currentTouchedPetObject.RenderPetProgress();

                        Debug.Log("lastTouchedPetObject == currentTouchedPetObject");
                    }


                    // Stored even when PetEnable was false, so on the next frame that pet counts
                    // as the same one and only renders progress.
                    lastTouchedPetObject = currentTouchedPetObject;




                }
                else
                {
                    // A hit on a non-pet collider ends the touch. A raycast that hits nothing
                    // leaves lastTouchedPetObject unchanged.
                    if (lastTouchedPetObject != null)
                    {
                        lastTouchedPetObject.OnTouchExit();
                        lastTouchedPetObject = null;
                    }
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (allowButtonUpOnce)
                {
                     
                    allowButtonUpOnce = false;
                }
                else
                {
                    SetNormalMode();
                }

            }

            // Yields once per frame, so the loop runs every frame until ClosePanel stops it.
            yield return null;

        }
        

       
    }
}

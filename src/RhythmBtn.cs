/*
 * Drives one rhythm-input button. It can highlight the button, gray its child images while
 * disabled, and run a timed touch effect. The effect, the highlight and their hiding are all
 * scheduled with Invoke by method name, so those strings must match the private method names.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class RhythmBtn : MonoBehaviour {
    public GameObject highLight;

    private GrayImageUI[] BtnImagesForGray;
    public Button button;

    public GameObject touchTimeEffectGO;
    Animator touchTimeAnimator;

    static float static_delayTimeforUX = 0.2f;

    private void Awake()
    {
        highLight.SetActive(false);
        // Collected once here, so GrayImageUI children added later are not grayed or restored by
        // SetInteractable.
        BtnImagesForGray = GetComponentsInChildren<GrayImageUI>();
        touchTimeAnimator = touchTimeEffectGO.GetComponent<Animator>();
        touchTimeEffectGO.SetActive(false);
    }

    // Start is called before the first frame update
    void Start () {
    }

    public void SetBtn(UnityAction<int> OnBtnClicked, int slotNum) {
        GetComponent<Button>().onClick.AddListener(delegate { OnBtnClicked(slotNum); });
    }

    public void PlayHighLight() {
        highLight.SetActive(true);
        // The highlight stays visible for one second before CloseHighLight hides it.
        Invoke("CloseHighLight", 1f);
    }

    void CloseHighLight() {
        highLight.SetActive(false);
    }

    public void SetInteractable(bool interactable) {
        button.interactable = interactable;
        if (interactable) {
            foreach (var grayImage in BtnImagesForGray) {
                grayImage.setNormal();
            }
        }
        else {
            foreach (var grayImage in BtnImagesForGray) {
                grayImage.setGray();
            }
        }
    }

    public void SetTouchTimeEffect(float interval)
    {
        touchTimeEffectGO.SetActive(true);
        // The highlight fires 0.2 s before the interval ends. With interval 1 it shows at 0.8 s,
        // and the effect hides at 2 s.
        Invoke("PlayHighLight", interval - static_delayTimeforUX);
        Invoke("CloseTouchTimeEffect", interval * 2);
    }

    void CloseTouchTimeEffect()
    {
        touchTimeEffectGO.SetActive(false);
    }
}

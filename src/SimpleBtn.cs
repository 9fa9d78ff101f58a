using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SimpleBtn : MonoBehaviour {
    void Awake() {
    }

    // Start is called before the first frame update
    void Start() {
    }

    public void SetBtn(UnityAction<int> OnBtnClicked, int slotNum) {
        // Appends a listener on each call. This is the same as RhythmBtn.SetBtn, without its
        // highlight.
        GetComponent<Button>().onClick.AddListener(delegate { OnBtnClicked(slotNum); });
    }

}

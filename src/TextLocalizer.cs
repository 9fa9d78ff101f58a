/*
 * Keeps a sibling Text showing the localized string for key. It refreshes on enable, on Start, and
 * on every language change while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLocalizer : MonoBehaviour {
    private Text textUI;
    public string key;

    private void Awake() {
        textUI = GetComponent<Text>();
    }

    private void OnEnable() {
        TextHelper.languageChangeEvent += UpdateText;
        UpdateText();
    }

    private void OnDisable() {
        TextHelper.languageChangeEvent -= UpdateText;
    }

    private void Start() {
        UpdateText();
    }

    private void UpdateText() {
        textUI.text = TextHelper.GetText(key);
    }

    void OnValidate() {
        // Runs in the editor when values change, so a missing key is reported early.
        if (string.IsNullOrEmpty(key)) {
            Debug.LogError("TextLocalizer에서 키가 없습니다 key:" + this.key, this);
        }
    }
}

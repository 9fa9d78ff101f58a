using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The general message popup: a one-button message, a yes/no question (optionally showing a
/// cost), or a text input. The scene's buttons call OnClickOK, OnClickYes and OnClickNo. A
/// callback runs after the popup has closed, so it may open the popup again.
/// </summary>
public class msgPopupUIController : MonoBehaviour
{
    public static msgPopupUIController instance;

    public GameObject msgPopupUI;
    public Text msgText;
    public GameObject okBtnGO;
    public GameObject yesNoBtnGO;

    [Header("Resource")]
    public GameObject resourceGO;
    public Image resourceIcon;
    public Text resourceAmountText;
    public ScriptableObjectSpriteList resourceIconList;

    [Header("InputField")]
    public InputField inputField;

    UnityAction onYes;
    UnityAction onNo;
    int inputMaxLength;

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
    }

    public void open(string msg)
    {
        Show(msg, false, null, null);
    }

    public void openYesNoPopup(string msg, UnityAction onYes, UnityAction onNo = null)
    {
        Show(msg, true, onYes, onNo);
    }

    /// <summary>
    /// Shows the cost beside the question. Nothing is spent here: the yes callback checks and
    /// spends.
    /// </summary>
    public void openYesNoResourcePopup(string msg, ResourceType type, int amount, UnityAction onYes, UnityAction onNo = null)
    {
        Show(msg, true, onYes, onNo);
        resourceGO.SetActive(true);
        resourceIcon.sprite = resourceIconList.get(type.ToString());
        resourceAmountText.text = amount.ToString();
    }

    /// <summary>
    /// The field starts with initialText. On confirm the text is cut to maxLength before
    /// onConfirm runs, which reads inputField.text.
    /// </summary>
    public void OpenInputFieldPopup(string msg, string initialText, int maxLength, UnityAction onConfirm, UnityAction onCancel)
    {
        Show(msg, true, onConfirm, onCancel);
        inputField.gameObject.SetActive(true);
        inputField.text = initialText;
        inputMaxLength = maxLength;
    }

    void Show(string msg, bool yesNo, UnityAction onYes, UnityAction onNo)
    {
        msgPopupUI.SetActive(true);
        msgText.text = msg;
        okBtnGO.SetActive(!yesNo);
        yesNoBtnGO.SetActive(yesNo);
        resourceGO.SetActive(false);
        inputField.gameObject.SetActive(false);
        inputMaxLength = 0;

        this.onYes = onYes;
        this.onNo = onNo;
    }

    public void ClosePanel()
    {
        msgPopupUI.SetActive(false);
        onYes = null;
        onNo = null;
    }

    public void OnClickOK()
    {
        ClosePanel();
    }

    public void OnClickYes()
    {
        if (inputMaxLength > 0 && inputField.text.Length > inputMaxLength)
        {
            inputField.text = inputField.text.Substring(0, inputMaxLength);
        }

        UnityAction action = onYes;
        ClosePanel();
        if (action != null)
        {
            action();
        }
    }

    public void OnClickNo()
    {
        UnityAction action = onNo;
        ClosePanel();
        if (action != null)
        {
            action();
        }
    }
}

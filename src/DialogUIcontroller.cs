using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// NPC dialog box. A line prints letter by letter; FinishPrintText completes it at once.
/// </summary>
public class DialogUIcontroller : MonoBehaviour
{
    public static DialogUIcontroller instance;

    public GameObject dialogBox;
    public Text speakerName;
    public Text dialogText;
    /// <summary>
    /// Seconds per printed letter.
    /// </summary>
    public float printInterval = 0.03f;

    public bool printFinished { get; private set; }

    string currentText = string.Empty;
    IEnumerator printCoroutine;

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
        printFinished = true;
    }

    /// <summary>
    /// text is already localized; speakerKey is an NPCName sheet key, shown as the key itself
    /// when the sheet lacks it. A line still printing is replaced.
    /// </summary>
    public void OpenNPC(string text, string speakerKey)
    {
        StopPrint();
        dialogBox.SetActive(true);

        KeyStringPair npcName;
        if (GameDataManager.Instance.gameData.NPCNameDictionary.TryGetValue(speakerKey, out npcName))
        {
            speakerName.text = npcName.GetString();
        }
        else
        {
            speakerName.text = speakerKey;
        }

        currentText = text;
        dialogText.text = string.Empty;
        printFinished = false;
        printCoroutine = PrintText();
        StartCoroutine(printCoroutine);
    }

    IEnumerator PrintText()
    {
        for (int i = 1; i <= currentText.Length; i++)
        {
            dialogText.text = currentText.Substring(0, i);
            yield return new WaitForSeconds(printInterval);
        }
        printCoroutine = null;
        printFinished = true;
    }

    public void FinishPrintText()
    {
        StopPrint();
        dialogText.text = currentText;
        printFinished = true;
    }

    public void Close()
    {
        StopPrint();
        printFinished = true;
        dialogBox.SetActive(false);
    }

    void StopPrint()
    {
        if (printCoroutine != null)
        {
            StopCoroutine(printCoroutine);
            printCoroutine = null;
        }
    }
}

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
    /// text is already localized; speakerKey is an NPCName sheet key. A line still printing is
    /// replaced.
    /// </summary>
    public void OpenNPC(string text, string speakerKey)
    {
        StopAllCoroutines();
        dialogBox.SetActive(true);

        speakerName.text = GameDataManager.Instance.gameData.NPCNameDictionary[speakerKey].GetString();

        currentText = text;
        dialogText.text = string.Empty;
        printFinished = false;
        StartCoroutine(PrintText());
    }

    IEnumerator PrintText()
    {
        for (int i = 1; i <= currentText.Length; i++)
        {
            dialogText.text = currentText.Substring(0, i);
            yield return new WaitForSeconds(printInterval);
        }
        printFinished = true;
    }

    public void FinishPrintText()
    {
        StopAllCoroutines();
        dialogText.text = currentText;
        printFinished = true;
    }

    public void Close()
    {
        StopAllCoroutines();
        printFinished = true;
        dialogBox.SetActive(false);
    }
}

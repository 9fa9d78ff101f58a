using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message in the centre of the screen. InsertMessage queues notices that show one after
/// another; Open shows a status message at once. A message with autoClose closes itself after
/// showTime, any other stays until close().
/// </summary>
public class CentralSystemMessageUIcontroller : MonoBehaviour
{
    public static CentralSystemMessageUIcontroller instance;

    public GameObject messageUI;
    public Text messageText;
    public float showTime = 2f;

    Queue<KeyValuePair<string, bool>> messageQueue = new Queue<KeyValuePair<string, bool>>();
    bool isShowing;
    IEnumerator autoCloseCoroutine;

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

    public void InsertMessage(string msg, bool autoClose)
    {
        messageQueue.Enqueue(new KeyValuePair<string, bool>(msg, autoClose));
        if (!isShowing)
        {
            ShowNext();
        }
    }

    /// <summary>
    /// Replaces the message on screen; queued notices wait until it closes.
    /// </summary>
    public void Open(string msg, bool autoClose)
    {
        StopAutoClose();
        messageText.text = msg;
        messageUI.SetActive(true);
        isShowing = true;

        if (autoClose)
        {
            autoCloseCoroutine = WaitAndClose();
            StartCoroutine(autoCloseCoroutine);
        }
    }

    public void close()
    {
        StopAutoClose();
        messageUI.SetActive(false);
        isShowing = false;

        ShowNext();
    }

    void ShowNext()
    {
        if (messageQueue.Count > 0)
        {
            var message = messageQueue.Dequeue();
            Open(message.Key, message.Value);
        }
    }

    void StopAutoClose()
    {
        if (autoCloseCoroutine != null)
        {
            StopCoroutine(autoCloseCoroutine);
            autoCloseCoroutine = null;
        }
    }

    IEnumerator WaitAndClose()
    {
        yield return new WaitForSeconds(showTime);
        autoCloseCoroutine = null;
        close();
    }
}

/*
 * Controls the contest screen overlays through the static instance. Callers open the countdown
 * panel, set its number with SetCountDown and close it, and toggle the teacher's talk separately.
 * OpenImageText shows the start or finish image and schedules CloseImageText, which hides both.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Contest countdown (3, 2, 1 with the teacher's talk) and the "start" / "finish" image texts.
/// An image text hides itself after IMAGETEXT_TIME seconds.
/// </summary>
public class ContestUIController : MonoBehaviour
{
    public static ContestUIController instance;

    public GameObject countDownUI;
    public Text countDownText;
    public GameObject teacherTalk;
    public GameObject startImageText;
    public GameObject finishImageText;

    /// <summary>
    /// Being static, this one-second delay is shared by every instance.
    /// </summary>
    static float IMAGETEXT_TIME = 1f;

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

    public void OpenCounDownUI()
    {
        countDownUI.SetActive(true);
    }

    public void CloseCounDownUI()
    {
        countDownUI.SetActive(false);
    }

    public void SetTeacherTalk(bool on)
    {
        teacherTalk.SetActive(on);
    }

    public void SetCountDown(int num)
    {
        countDownText.text = num.ToString();
    }

    public void OpenImageText(ImageTextType type)
    {
        // At most one of the two images is shown; the other is hidden by the same call.
        startImageText.SetActive(type == ImageTextType.start);
        finishImageText.SetActive(type == ImageTextType.finish);
        // Invoke finds the method by its name string, so renaming CloseImageText would stop the
        // images from hiding.
        Invoke("CloseImageText", IMAGETEXT_TIME);
    }

    void CloseImageText()
    {
        startImageText.SetActive(false);
        finishImageText.SetActive(false);
    }
}

using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Answer buttons of the love contest. Each RhythmBtn reports its index, which is passed on through
/// AnswerBtnTouched. answerIcons[i] is the icon image of answerBtns[i].
/// </summary>
public class LoveContestBtnUIController : MonoBehaviour
{
    public static LoveContestBtnUIController instance;

    public event Action<int> AnswerBtnTouched;

    public GameObject answerBtnUI;
    public RhythmBtn[] answerBtns;
    public Image[] answerIcons;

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

        // RhythmBtn.SetBtn only adds listeners, so they are set once here.
        for (int i = 0; i < answerBtns.Length; i++)
        {
            answerBtns[i].SetBtn(OnAnswerBtnClicked, i);
        }
    }

    void OnAnswerBtnClicked(int answerNum)
    {
        if (AnswerBtnTouched != null)
        {
            AnswerBtnTouched(answerNum);
        }
    }

    /// <summary>
    /// Shows the first count buttons with icons[0..count-1] and hides the rest.
    /// </summary>
    public void Open(int count, Sprite[] icons)
    {
        answerBtnUI.SetActive(true);
        for (int i = 0; i < answerBtns.Length; i++)
        {
            answerBtns[i].gameObject.SetActive(i < count);
            if (i < count)
            {
                answerIcons[i].sprite = icons[i];
            }
        }
    }

    public void SetBtnsInteractable(bool interactable)
    {
        foreach (RhythmBtn btn in answerBtns)
        {
            btn.SetInteractable(interactable);
        }
    }

    public void SetBtnsTouchTimeEffect(float interval)
    {
        foreach (RhythmBtn btn in answerBtns)
        {
            btn.SetTouchTimeEffect(interval);
        }
    }
}

/*
 * Shows one animal quest bubble. Init sets the portrait, name and click action, and SetReady or
 * SetOpen picks an emoticon and stores the full wait time. While the object is enabled, a
 * coroutine calls UpdateUI once per second, filling the time mask and showing the remaining time
 * from the shared AnimalQuest. Phases other than ready and open clear both the mask and the text.
 */
using System.Collections;
using ES2Save.Demo;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AnimalQuestSlotUI : MonoBehaviour
{
    public EmoticonUI emoticonUI;
    public ScriptableObjectSpriteList portraitSpriteList;
    public Image portrait;
    public Text animalName;
    public Image timeMask;
    public Button clickBtn;
    public Text timeText;
    /// <summary>
    /// Full wait length from SetReady or SetOpen; UpdateUI divides by it to get the fill ratio.
    /// </summary>
    private float totalTime;

    private AnimalQuest animalQuest;

    public void Init(string name, UnityAction click, AnimalQuest currentQuest,string animalname)
    {
        portrait.sprite = portraitSpriteList.get(name);
        // Each call to Init adds another listener, and earlier ones are kept.
        clickBtn.onClick.AddListener(click);
        animalQuest = currentQuest;
        animalName.text = animalname;
    }
    /// <summary>
    /// 대사 대기 상태
    /// </summary>
    public void SetReady(float waitTime)
    {
        emoticonUI.open(Emoticon.exclamation);
        totalTime = waitTime;
    } 

    /// <summary>
    /// 작업 대기 상태
    /// </summary>
    public void SetOpen(float waitTime)
    {
        emoticonUI.open(Emoticon.ellipsis);
        totalTime = waitTime;
    }

    public void SetAchievedGoal()
    {
        emoticonUI.open(Emoticon.happy);
    }

    public void SetClose()
    {
    }

    public void PlayTouch()
    {
        animator.Play("touch", 0, 0f);

    }
    public void PlayClose()
    {
        animator.Play("close", 0, 0f);
        Destroy(gameObject);
    }
    public void PlayOpen()
    {
        animator.Play("open", 0, 0f);
    }

    //퀘스트 현재 상태에 따라 UI변경
    public void UpdateUI()
    {
        if (animalQuest.questPhase == QuestPhase.ready || animalQuest.questPhase == QuestPhase.open)
        {
            // Example: a totalTime of 60 and a remainTime of 15 give (60 - 15) / 60 = 0.75 fill.
            timeMask.fillAmount = (totalTime - animalQuest.remainTime )* 1f / (totalTime * 1f);
            timeText.text = TimeHelper.SecondToColonMM_SS(animalQuest.remainTime);
        }
        else
        {
            timeMask.fillAmount = 0;
            timeText.text = string.Empty;
        }
    }
 
    public Animator animator;

    private void OnEnable()
    {
        // Stopping first means each enable leaves only one update loop running.
        StopAllCoroutines();
        StartCoroutine("updateUIcoroutine");
    }

    IEnumerator updateUIcoroutine()
    {
        while (true)
        {
            // The loop waits before updating, so the first refresh comes one second after enable.
            yield return new WaitForSeconds(1.0f);
            UpdateUI();
        }
    }
}

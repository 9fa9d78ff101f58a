using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts an animal's own quest. Every EXP_GETHER_TIME seconds a garden animal of the current
/// garden whose stat allows it gets one with the chance animalQuestEventRatio; it has
/// QUEST_READY_TIME seconds, and QUEST_OPEN_TIME once heard. Its slot shows
/// over the animal: the first tap hears the request, every later tap tries the interaction, and
/// a success pays the experience of an event of the animal's main skill. The quest ends when its
/// time runs out. The success ratios are the chances of the skill events; AnimalStat divides event
/// experience by them, so none may be 0.
/// </summary>
public class AnimalEventMaker : MonoBehaviour
{
    public enum AnimalEventState
    {
        none,
        quest
    }

    public static float gagSucessRatio = 0.3f;
    public static float inventSucessRatio = 0.3f;
    public static float loveSucessRatio = 0.3f;

    static float QUEST_READY_TIME = 60f;
    static float QUEST_OPEN_TIME = 30f;
    static float CLOSE_WAIT_TIME = 1.5f;

    public GameObject animalQuestSlotPrefab;

    [HideInInspector]
    public AnimalEventState animalEventState = AnimalEventState.none;

    AnimalStat animalStat;
    AnimalFXrender animalFXrender;
    AnimalQuestSlotUI animalQuestSlot;

    void Awake()
    {
        animalStat = GetComponent<AnimalStat>();
        animalFXrender = GetComponent<AnimalFXrender>();
    }

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "main")
        {
            StartCoroutine(CheckAnimalQuest());
        }
    }

    /// <summary>
    /// Once a second: a running quest loses a second and ends at 0; otherwise every
    /// EXP_GETHER_TIME seconds a quest may start.
    /// </summary>
    IEnumerator CheckAnimalQuest()
    {
        float checkTime = AnimalStat.EXP_GETHER_TIME;
        while (true)
        {
            yield return new WaitForSeconds(1f);

            AnimalQuest animalQuest = animalStat.currentAnimalQuest;
            if (animalQuest != null)
            {
                animalQuest.remainTime -= 1f;
                if (animalQuest.remainTime <= 0)
                {
                    animalQuest.remainTime = 0;
                    EndAnimalQuest();
                }
            }
            else if ((checkTime -= 1f) <= 0)
            {
                checkTime = AnimalStat.EXP_GETHER_TIME;
                if (Array.IndexOf(CageManager.instance.GetCurrentCageAnimalEventMakers(), this) >= 0
                    && animalStat.IsAnimalQuestEnable() && UnityEngine.Random.Range(0f, 1f) < AnimalStat.animalQuestEventRatio)
                {
                    StartAnimalQuest();
                }
            }
        }
    }

    public void StartAnimalQuest()
    {
        AnimalQuest animalQuest = new AnimalQuest();
        animalQuest.remainTime = QUEST_READY_TIME;
        animalStat.SetAnimalQuest(animalQuest);
        animalEventState = AnimalEventState.quest;

        animalQuestSlot = Instantiate(animalQuestSlotPrefab, animalFXrender.animalCommonObjectHolder.transform).GetComponent<AnimalQuestSlotUI>();
        animalQuestSlot.Init(animalStat.data.animalType.ToString(), OnClick_AnimalQuest, animalQuest, animalStat.data.animalName);
        animalQuestSlot.SetReady(QUEST_READY_TIME);
        animalQuestSlot.PlayOpen();
    }

    /// <summary>
    /// The tap on the quest slot.
    /// </summary>
    public void OnClick_AnimalQuest()
    {
        AnimalQuest animalQuest = animalStat.currentAnimalQuest;
        if (animalQuest == null)
            return;

        animalQuestSlot.PlayTouch();
        if (animalQuest.questPhase == QuestPhase.ready)
        {
            animalQuest.questPhase = QuestPhase.open;
            animalQuest.remainTime = QUEST_OPEN_TIME;
            animalQuestSlot.SetOpen(QUEST_OPEN_TIME);
            animalFXrender.animalCommonObjectHolder.talkBalloonUI.Open(TextHelper.GetText("animalQuest_" + animalStat.GetMainSkillType()));
        }
        else if (animalStat.TryInteraction())
        {
            int exp = animalStat.GetEventSuccessExp(animalStat.GetMainSkillType(), true);
            animalStat.AddAnimalExp(exp);
            animalFXrender.RenderAnimalExpPoint(exp);
            animalStat.renderAnimalExpAtUI(ResourceType.animalExp, exp);
            animalStat.data.animalRecord.animalQuestSuccess += 1;
            animalQuestSlot.SetAchievedGoal();
            AnimalQuest.RaiseSuccess(animalStat);
            EndAnimalQuest();
        }
        else
        {
            animalFXrender.animalCommonObjectHolder.talkBalloonUI.Open(TextHelper.GetText("animalQuest_fail"));
        }
    }

    void EndAnimalQuest()
    {
        animalStat.RemoveAnimalQuest();
        animalQuestSlot.SetClose();
        StartCoroutine(CloseSlot(animalQuestSlot));
        animalQuestSlot = null;
        animalEventState = AnimalEventState.none;
    }

    IEnumerator CloseSlot(AnimalQuestSlotUI slot)
    {
        yield return new WaitForSeconds(CLOSE_WAIT_TIME);
        slot.PlayClose();
    }
}

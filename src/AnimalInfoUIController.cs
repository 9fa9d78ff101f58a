/*
 * A single kept instance fills the panel from the AnimalStat passed to Open, and rebuilds every
 * stat and mood slot from scratch each time it renders. Stat and mood slots are new prefab copies
 * under their parents. Mood points come from AnimalStat's buff, meal, pet and favourite-object
 * methods, and the environment gauge reads the envPoint of the Cage above the animal. Name edits
 * go through the shared input popup, write straight into the animal's save data, and then raise
 * Edit_AnimalNameEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The info panel of one animal: name, level and experience, its stats, the smile points of its
/// mood and the garden's environment gauge, with the gains it gets while the panel is open. The
/// name is edited here, and the wardrobe opens from here.
/// </summary>
public class AnimalInfoUIController : MonoBehaviour
{
    public static AnimalInfoUIController instance;

    public GameObject animalInfoUI;
    [HideInInspector]
    public AnimalStat animalstat;

    public Text nameText;
    public Text levelText;
    public Text expText;
    public GameObject statSlotPrefab;
    public Transform statSlotParent;
    public GameObject moodSlotPrefab;
    public Transform moodSlotParent;
    public AnimalConditionInfoSlot envConditionSlot;

    [Header("Reward")]
    public GameObject rewardUI;
    public Image rewardIcon;
    public Text rewardText;
    public ScriptableObjectSpriteList resourceIconList;

    static int NAME_MAX_LENGTH = 16;

    public static event Action Edit_AnimalNameEvent;

    void Awake()
    {
        // The first instance to wake wins; a later copy removes only this component and leaves its
        // GameObject alive.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }
    }

    public void Open(AnimalStat stat)
    {
        // The costume and name buttons read animalstat, so they work only after Open has been
        // called.
        animalstat = stat;
        animalInfoUI.SetActive(true);
        // Render runs only here, so the panel keeps the values from the moment it opened.
        Render();
    }

    public void Close()
    {
        animalInfoUI.SetActive(false);
    }

    void Render()
    {
        AnimalSaveData data = animalstat.data;
        nameText.text = data.animalName;
        levelText.text = data.animalLevel.ToString();
        // Shows current experience over the experience of the current level, e.g. "120/300".
        expText.text = data.animalExp + "/" + animalstat.getCurrentLevelExp(data.animalLevel);

        // Old slots are removed first; otherwise reopening would stack a second set under the
        // parent.
        TransformHelper.RemoveAllChild(statSlotParent);
        // The "0.0" format keeps one decimal, e.g. a weight of 12.36 shows as "12.4Kg".
        NewSlot<animalStatSlot>(statSlotPrefab, statSlotParent).SetSlot(AnimalStatType.weight, ((float)data.weight).ToString("0.0") + "Kg");
        NewSlot<animalStatSlot>(statSlotPrefab, statSlotParent).SetSlot(AnimalStatType.love, ((float)data.loveScore).ToString("0.0"));
        NewSlot<animalStatSlot>(statSlotPrefab, statSlotParent).SetSlot(AnimalStatType.gag, ((float)data.gagScore).ToString("0.0"));
        NewSlot<animalStatSlot>(statSlotPrefab, statSlotParent).SetSlot(AnimalStatType.invent, ((float)data.inventScore).ToString("0.0"));

        // The mood list: buffs, meal, petting and the favourite decorations.
        TransformHelper.RemoveAllChild(moodSlotParent);
        if (animalstat.IsHappyBufTime())
        {
            NewMoodSlot().Set_BufSlot(MoodSlotUI.MoodType.buf_happy, animalstat.GetRemainHappyTime(), MoodText(MoodSlotUI.MoodType.buf_happy), animalstat.GetHappyBufSmilePoint());
        }
        if (animalstat.IsUnHappyBufTime())
        {
            NewMoodSlot().Set_BufSlot(MoodSlotUI.MoodType.buf_unHappy, animalstat.GetRemainUnHappyTime(), MoodText(MoodSlotUI.MoodType.buf_unHappy), animalstat.GetUnHappyBufSmilePoint());
        }
        MealCondition mealCondition = animalstat.GetCurrentMealCondition();
        // Any meal condition other than ate or wait falls through to the mela_hungry slot.
        MoodSlotUI.MoodType mealMood = mealCondition == MealCondition.ate ? MoodSlotUI.MoodType.meal_ate
            : mealCondition == MealCondition.wait ? MoodSlotUI.MoodType.meal_wait : MoodSlotUI.MoodType.mela_hungry;
        NewMoodSlot().Set_staticPointSlot(mealMood.ToString(), MoodText(mealMood), animalstat.GetMealSmilePoint());
        // While petting time remains, the slot counts it down; otherwise a static wait slot shows.
        // Both carry the pet smile point.
        if (data.petRemainTime > 0)
        {
            NewMoodSlot().Set_BufSlot(MoodSlotUI.MoodType.buf_pet, data.petRemainTime, MoodText(MoodSlotUI.MoodType.buf_pet), animalstat.GetPetSmilePoint());
        }
        else
        {
            NewMoodSlot().Set_staticPointSlot(MoodSlotUI.MoodType.petWait.ToString(), MoodText(MoodSlotUI.MoodType.petWait), animalstat.GetPetSmilePoint());
        }
        // Index i ties each favourite object to its own smile point from
        // GetFavoriteEnvSmilePoint(i).
        for (int i = 0; i < animalstat.baseStat.envObject.Length; i++)
        {
            string envObject = animalstat.baseStat.envObject[i];
            NewMoodSlot().Set_EnvObjectSlot(envObject, TextHelper.GetText(envObject), animalstat.GetFavoriteEnvSmilePoint(i));
        }

        // The garden's environment points between the animal's minimum and maximum.
        float envPoint = animalstat.GetComponentInParent<Cage>().envPoint;
        float envMin = animalstat.GetCurrentEnvMin();
        float envMax = animalstat.GetCurrentEnvMax();
        // The gauge is the env point's place between min and max, e.g. point 30, min 20, max 60
        // gives (30-20)/(60-20) = 0.25.
        envConditionSlot.InitSlot(AnimalConditionInfoSlot.AnimalConditionType.environment).SetValue((envPoint - envMin) / (envMax - envMin));
        envConditionSlot.happyPoint.text = animalstat.GetEvnSmilePoint(envMin, envMax, envPoint).ToString();
    }

    T NewSlot<T>(GameObject prefab, Transform parent) where T : Component
    {
        GameObject slot = (GameObject)Instantiate(prefab);
        // SetParent keeps the world scale by default, so localScale is reset to one afterwards to
        // undo the parent's scaling.
        slot.transform.SetParent(parent);
        slot.transform.localScale = Vector3.one;
        return slot.GetComponent<T>();
    }

    MoodSlotUI NewMoodSlot()
    {
        return NewSlot<MoodSlotUI>(moodSlotPrefab, moodSlotParent);
    }

    string MoodText(MoodSlotUI.MoodType moodType)
    {
        // The key is "mood_" followed by the enum name, e.g. "mood_buf_pet".
        return TextHelper.GetText("mood_" + moodType);
    }

    public void OnClick_Costume()
    {
        CostumeUIController.instance.Open(animalstat);
    }

    public void OnClick_EditName()
    {
        // The popup opens prefilled with the current name and a 16-character limit. The cancel
        // callback is null.
        msgPopupUIController.instance.OpenInputFieldPopup(TextHelper.GetText("AnimalName_edit"), animalstat.data.animalName,
            NAME_MAX_LENGTH, EditNameConfirm, null);
    }

    void EditNameConfirm()
    {
        // The name is read from the popup's field only at confirm time.
        animalstat.data.animalName = msgPopupUIController.instance.inputField.text;
        nameText.text = animalstat.data.animalName;
        if (Edit_AnimalNameEvent != null)
            Edit_AnimalNameEvent();
    }

    public void renderRewardUI(ResourceType type, int amount)
    {
        rewardIcon.sprite = resourceIconList.get(type.ToString());
        // A negative amount keeps its own minus sign; zero and positive amounts get a plus, e.g. 5
        // becomes "+5" and 0 becomes "+0".
        rewardText.text = amount < 0 ? amount.ToString() : "+" + amount;
        // Turning the object off and on again re-enables a reward that is already showing, which
        // restarts whatever plays on enable.
        rewardUI.SetActive(false);
        rewardUI.SetActive(true);
    }
}

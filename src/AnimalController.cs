using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Runs an animal's scripted sequences (a teacher's feeding walk, a guest's goodbye, dance time)
/// and its reaction to a touch. OnGoingSequence is true while one runs.
/// </summary>
public class AnimalController : MonoBehaviour
{
    [HideInInspector]
    public bool OnGoingSequence = false;

    public static event Action<AnimalStat> EatActivitiesCandyEvent;
    public static event Action<AnimalStat> AnimalSimpleTouchEvent;

    static float WALK_SPEED = 2.0f;
    /// <summary>
    /// A feeding teacher stops this far beside the animal.
    /// </summary>
    static float MEAL_DISTANCE = 1.0f;
    static int LETTER_MAX_LENGTH = 100;

    private AnimalStat animalStat;
    private AnimalMovement animalMovement;
    private AnimalFXrender animalFXrender;
    private bool isDancing = false;

    void Awake()
    {
        animalStat = GetComponent<AnimalStat>();
        animalMovement = GetComponent<AnimalMovement>();
        animalFXrender = GetComponent<AnimalFXrender>();
        GetComponentInChildren<ClickTransfer>().Set(OnTouch);
    }

    /// <summary>
    /// Sent by DragDrapItem when an item is released on the animal, and by a tap on it. The
    /// animal takes the item selected in the item-select drop UI, or a letter while its letter
    /// tab is open. With nothing selected it hops, gains the simple touch experience and opens
    /// its info popup. Only in normal touch mode.
    /// </summary>
    void OnTouch()
    {
        if (enabled == false || OnGoingSequence == true || InputManager.touchMode != TouchMode.normal)
            return;

        ItemSelectDropUIController itemSelectDropUI = ItemSelectDropUIController.instance;
        if (itemSelectDropUI.letterMode)
        {
            GiveLetter();
            return;
        }
        if (itemSelectDropUI.selectedItemKey != null)
        {
            GiveItem(itemSelectDropUI.selectedItemKey, itemSelectDropUI.selectedItemType);
            return;
        }

        animalMovement.ToPop();
        int exp = animalStat.GetSimpleTouchExp();
        animalStat.AddAnimalExp(exp);
        animalFXrender.RenderAnimalExpPoint(exp);

        if (AnimalSimpleTouchEvent != null)
            AnimalSimpleTouchEvent(animalStat);

        AnimalInfoUIController.instance.Open(animalStat);
    }

    /// <summary>
    /// Each item is taken from the inventory only when the animal can have it now; a refusal
    /// shows in the animal's talk balloon. A meal applies its bonus as a teacher's meal does, a
    /// finished snack set pays the set experience, a candy raises the main skill (more with
    /// teachers of that skill in the garden), and a card gift gives its experience.
    /// </summary>
    void GiveItem(string itemKey, ItemType itemType)
    {
        ResourceManager resource = ResourceManager.instance;
        string refusal = null;
        if (itemType == ItemType.meal)
        {
            if (animalStat.GetCurrentMealCondition() == MealCondition.ate)
                refusal = "cantGiveMeal_ate";
            else if (!resource.MinusMeal(itemKey, 1))
                refusal = "cantGiveMeal_noMeal";
            else
            {
                animalStat.eat(itemKey);
                animalStat.EatMealByTeacher(itemKey);
            }
        }
        else if (itemType == ItemType.snack)
        {
            int snackSetEatNum = animalStat.data.animalRecord.snackSetEatNum;
            if (!animalStat.IsEatSnackEnable())
                refusal = "cantGiveSnack_wait";
            else if (!resource.MinusSnack(itemKey, 1))
                refusal = "cantGiveItem_noItem";
            else
            {
                animalStat.eatSnack(itemKey);
                if (animalStat.data.animalRecord.snackSetEatNum > snackSetEatNum)
                {
                    GiveExp(animalStat.GetEatSnackSetAnimalExp());
                    resource.AddAccountExp(animalStat.GetEatSnackSetUserExp());
                }
            }
        }
        else if (itemType == ItemType.candy)
        {
            if (!resource.MinusETC_Item(ResourceManager.etc_item_type.activitiesCandy, 1))
                refusal = "cantGiveItem_noItem";
            else
            {
                float teacherBonus = TeacherManager.instance.GetCurrentCageTeacerCandyBonusFactor(animalStat.GetMainSkillType(), GetComponentInParent<Cage>());
                animalStat.GiveMainSkillBonus(animalStat.GetCandyStatScore() * (1f + teacherBonus));
                if (EatActivitiesCandyEvent != null)
                    EatActivitiesCandyEvent(animalStat);
            }
        }
        else if (itemType == ItemType.gift)
        {
            if (!animalStat.IsGiftEnable())
                refusal = "cantGiveGift";
            else if (!resource.Minus_Card((AnimalType)Enum.Parse(typeof(AnimalType), itemKey), 1))
                refusal = "cantGiveItem_noItem";
            else
                GiveExp(animalStat.GetCardEXP());
        }

        if (refusal != null)
        {
            animalFXrender.animalCommonObjectHolder.talkBalloonUI.Open(TextHelper.GetText(refusal));
            return;
        }
        animalMovement.ToPop();
        ItemSelectDropUIController.instance.UpdateSlots();
    }

    void GiveExp(int exp)
    {
        animalStat.AddAnimalExp(exp);
        animalFXrender.RenderAnimalExpPoint(exp);
        animalStat.renderAnimalExpAtUI(ResourceType.animalExp, exp);
    }

    /// <summary>
    /// One letter a day: the player writes it in the input popup.
    /// </summary>
    void GiveLetter()
    {
        if (!animalStat.IsGiveLetterEnable())
        {
            animalFXrender.animalCommonObjectHolder.talkBalloonUI.Open(TextHelper.GetText("cantGiveLetter_today"));
            return;
        }
        msgPopupUIController.instance.OpenInputFieldPopup(TextHelper.GetText("letter_write", animalStat.data.animalName), string.Empty,
            LETTER_MAX_LENGTH, WriteLetterConfirm, null);
    }

    void WriteLetterConfirm()
    {
        animalStat.data.getLetterToday = true;
        animalStat.GetLetter(msgPopupUIController.instance.inputField.text);
        animalMovement.ToPop();
    }

    /// <summary>
    /// The teacher walks to the target, feeds it and walks back. The target is busy until it has
    /// eaten, the teacher until it is back. The caller has already taken the meal from the
    /// inventory.
    /// </summary>
    public IEnumerator GiveMealToAnimal(AnimalController target, string mealKey)
    {
        OnGoingSequence = true;
        target.OnGoingSequence = true;

        Vector3 homePosition = transform.position;
        float side = transform.position.x < target.transform.position.x ? -MEAL_DISTANCE : MEAL_DISTANCE;
        yield return animalMovement.WalkTo(target.transform.position + new Vector3(side, 0, 0), WALK_SPEED);

        if (target != null)
        {
            animalMovement.ToPop();
            target.animalMovement.ToPop();
            target.animalStat.SetMeal_Ate();
            target.animalStat.EatMealByTeacher(mealKey);
            target.OnGoingSequence = false;
        }
        yield return new WaitForSeconds(1f);

        yield return animalMovement.WalkTo(homePosition, WALK_SPEED);
        OnGoingSequence = false;
    }

    /// <summary>
    /// A graduated guest whose time is up hops once, walks out to the garden's entrance and is
    /// removed.
    /// </summary>
    public IEnumerator InvitedAnimalGoodByeSequence()
    {
        OnGoingSequence = true;
        yield return new WaitForSeconds(animalMovement.ToPop());

        Cage cage = GetComponentInParent<Cage>();
        yield return animalMovement.WalkTo(cage.InvitedStartPosition.position, WALK_SPEED);
        Destroy(gameObject);
    }

    public void StartDanceTime()
    {
        isDancing = true;
        OnGoingSequence = true;
        animalMovement.ToRhythm();
    }

    /// <summary>
    /// One hop per tap while dancing.
    /// </summary>
    public void OnDanceBit()
    {
        if (isDancing)
        {
            animalMovement.ToPop();
        }
    }

    /// <summary>
    /// Sent to every animal at the end; only those that danced leave the dance.
    /// </summary>
    public void EndDanceTime()
    {
        if (isDancing == false)
            return;

        isDancing = false;
        OnGoingSequence = false;
        animalMovement.ToIdle();
    }
}

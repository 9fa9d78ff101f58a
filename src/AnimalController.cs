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

    private AnimalStat animalStat;
    private AnimalMovement animalMovement;
    private AnimalFXrender animalFXrender;
    private bool isDancing = false;

    void Awake()
    {
        animalStat = GetComponent<AnimalStat>();
        animalMovement = GetComponent<AnimalMovement>();
        animalFXrender = GetComponent<AnimalFXrender>();
    }

    /// <summary>
    /// Sent by DragDrapItem when something is released on the animal: it hops and gains the simple
    /// touch experience.
    /// </summary>
    void OnTouch()
    {
        if (enabled == false || OnGoingSequence == true)
            return;

        animalMovement.ToPop();
        int exp = animalStat.GetSimpleTouchExp();
        animalStat.AddAnimalExp(exp);
        animalFXrender.RenderAnimalExpPoint(exp);

        if (AnimalSimpleTouchEvent != null)
            AnimalSimpleTouchEvent(animalStat);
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

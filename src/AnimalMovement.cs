using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the animal's body states on its Animator ("idle", "move", "pop", "rhythm", "invent") and
/// moves its transform. Only one timed action runs at a time; each To* call replaces it.
/// </summary>
public class AnimalMovement : MonoBehaviour
{
    public enum LookingDirection
    {
        left,
        right,
    }

    public Animator animator;
    public LookingDirection currentLookingDirection = LookingDirection.left;

    /// <summary>
    /// Length of the "pop" jump in seconds.
    /// </summary>
    static float POP_ANIMATION_TIME = 0.9f;

    IEnumerator actionCoroutine;

    void StopAction()
    {
        if (actionCoroutine != null)
        {
            StopCoroutine(actionCoroutine);
            actionCoroutine = null;
        }
    }

    void StartAction(IEnumerator action)
    {
        StopAction();
        actionCoroutine = action;
        StartCoroutine(actionCoroutine);
    }

    /// <summary>
    /// The model faces left; facing right mirrors the model's x scale.
    /// </summary>
    public void turn(LookingDirection dir)
    {
        currentLookingDirection = dir;
        Vector3 scale = animator.transform.localScale;
        float x = Mathf.Max(scale.x, -scale.x);
        if (dir == LookingDirection.right)
        {
            x = -x;
        }
        animator.transform.localScale = new Vector3(x, scale.y, scale.z);
    }

    public void ToIdle()
    {
        StopAction();
        animator.enabled = true;
        animator.Play("idle", 0, 0f);
    }

    /// <summary>
    /// Idle with the Animator stopped, so the pose holds for a picture.
    /// </summary>
    public void PauseAtIdle()
    {
        ToIdle();
        animator.enabled = false;
    }

    /// <summary>
    /// Returns the jump's length, so callers can go back to idle when it ends.
    /// </summary>
    public float ToPop()
    {
        StopAction();
        animator.Play("pop", 0, 0f);
        return POP_ANIMATION_TIME;
    }

    public void ToRhythm()
    {
        StopAction();
        animator.Play("rhythm", 0, 0f);
    }

    /// <summary>
    /// Keeps the invent-contest state for the given seconds, then goes back to idle.
    /// </summary>
    public void ToInvent(float time)
    {
        StartAction(InventSequence(time));
    }

    IEnumerator InventSequence(float time)
    {
        animator.Play("invent", 0, 0f);
        yield return new WaitForSeconds(time);
        ToIdle();
    }

    /// <summary>
    /// Walks on by direction (local units per second) until another state is played.
    /// </summary>
    public void ToMoveDirection(Vector3 direction, bool turnToDirection)
    {
        if (turnToDirection)
        {
            TurnTo(direction);
        }
        StartAction(MoveDirection(direction));
    }

    IEnumerator MoveDirection(Vector3 direction)
    {
        animator.Play("move", 0, 0f);
        while (true)
        {
            transform.localPosition = transform.localPosition + direction * Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Walks the local offset at speed units per second and returns how long that takes. The
    /// animal keeps the "move" state at the end; the caller plays the next one.
    /// </summary>
    public float ToMoveDirectionSpeed(Vector3 offset, bool turnToDirection, float speed)
    {
        if (turnToDirection)
        {
            TurnTo(offset);
        }
        Vector3 start = transform.localPosition;
        float duration = Vector3.Distance(Vector3.zero, offset) / speed;
        StartAction(MoveLocal(start, start + offset, duration));
        return duration;
    }

    IEnumerator MoveLocal(Vector3 start, Vector3 end, float duration)
    {
        animator.Play("move", 0, 0f);
        float elapsed = 0f;
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            transform.localPosition = start + (end - start) * Mathf.Clamp01(elapsed / duration);
            yield return null;
        }
        transform.localPosition = end;
    }

    /// <summary>
    /// Moves the world position to target at speed units per second; run by the caller.
    /// </summary>
    public IEnumerator SmoothMove(Vector3 target, float speed)
    {
        Vector3 start = transform.position;
        float duration = Vector3.Distance(start, target) / speed;
        float elapsed = 0f;
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            transform.position = start + (target - start) * Mathf.Clamp01(elapsed / duration);
            yield return null;
        }
        transform.position = target;
    }

    /// <summary>
    /// Faces the target, walks there and stands idle; run by the caller.
    /// </summary>
    public IEnumerator WalkTo(Vector3 target, float speed)
    {
        TurnTo(target - transform.position);
        StopAction();
        animator.Play("move", 0, 0f);
        yield return SmoothMove(target, speed);
        ToIdle();
    }

    void TurnTo(Vector3 direction)
    {
        if (direction.x > 0f)
        {
            turn(LookingDirection.right);
        }
        else if (direction.x < 0f)
        {
            turn(LookingDirection.left);
        }
    }
}

/*
 * Drives one bee from spawn to its end. Set stores the flight data and starts Play_fly, which
 * tweens the bee along its waypoints and then hands over to Play_attack. Play_attack dives at the
 * target and calls Sting if no click arrives in time. A click through the box, or a simulated
 * click in auto mode, stops whichever phase is running and starts Play_Die. Each outcome goes to
 * the static beeState action, which all bees share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class BeeController : MonoBehaviour {
    public Animator animator;
    public GameObject beeGameObject;
    public ClickTransfer boxClickTransfer;
    public ParticleSystem touchFX;
    public GameObject touchGuide;
    public AudioClip[] beeFxs;
    private Transform[] path;
    private float flyTime;
    private float attackTime;
    private Transform target;
    private bool headingLeft;
    /// <summary>
    /// Either onFlying or onAttack; OnClicked reports this value so listeners know in which phase
    /// the hit landed.
    /// </summary>
    private InventContestManager.Bee_result currentState;
    /// <summary>
    /// Set by the first click; later clicks, or a pending auto-mode Invoke, then do nothing.
    /// </summary>
    private bool touched = false;
    /// <summary>
    /// Chances compared against a uniform 0 to 1 roll: during flight in auto mode, and at attack
    /// start in auto mode with a teacher present.
    /// </summary>
    private static float autoMode_onFly_touch = 0.93f;
    private static float autoMode_onAttack_teacher = 0.7f;

    private System.Collections.IEnumerator flyCoroutine;
    /// <summary>
    /// Static, so every bee reports to the same listeners: onFlying or onAttack when hit, sting
    /// when it reaches the target.
    /// </summary>
    public static System.Action<InventContestManager.Bee_result> beeState;

    /// <summary>
    /// Must be called once right after instantiation, since nothing moves until it runs; flyTime
    /// and attackTime are seconds used for both tweens and waits.
    /// </summary>
    public void Set(Transform target,Transform[] path, float flyTime, float attackTime,bool headingLeft,bool touchGuide) {
        this.path = path;
        this.flyTime = flyTime;
        this.attackTime = attackTime;
        this.target = target;
        this.headingLeft = headingLeft;
        this.touchGuide.SetActive(touchGuide);

        flyCoroutine = Play_fly();
        StartCoroutine(flyCoroutine);

        boxClickTransfer.Set(OnClicked);

        // A bee heading right is mirrored by negating its x scale; Play_attack adds 180 degrees to
        // match.
        if (!headingLeft) {
            beeGameObject.transform.localScale = new Vector3(-beeGameObject.transform.localScale.x, beeGameObject.transform.localScale.y, beeGameObject.transform.localScale.z);
        }
    }

    private void Update() {

    }

    private void OnClicked() {

        if (!touched) {
            touchGuide.SetActive(false);
            SoundManager.instance.PlayFx("fx_gagContest_smash");
            touchFX.Play();
            // Stops Play_fly or Play_attack so Sting can no longer run; Play_Die starts afterwards
            // so this call does not stop it.
            StopAllCoroutines();
            StartCoroutine("Play_Die");
            if (beeState != null)
            {
                beeState(currentState);
            }
            touched = true;
        }
    }

    private IEnumerator Play_fly() {
        SoundManager.instance.RandomizeSfx(beeFxs,0.8f);
        currentState = InventContestManager.Bee_result.onFlying;
        animator.Play("fly", 0, 0);
        iTweenExtensions.MoveTo(this.gameObject, path, flyTime, 0f, EaseType.linear);

        // The attack begins somewhere in the last 40 percent of the flight: with flyTime 3,
        // attackStart falls between 1.8 and 3 seconds.
        float attackStart = flyTime + UnityEngine.Random.Range(flyTime * -0.4f, 0f);

        if (ContestManager.instance.autoMode && UnityEngine.Random.Range(0f, 1f) < autoMode_onFly_touch) {
            // Fires at a random moment before attackStart, so the click lands while the bee still
            // flies; Invoke is not a coroutine, so the touched flag keeps it from acting twice.
            Invoke("OnClicked", UnityEngine.Random.Range(0, attackStart));
        }

        yield return new WaitForSeconds(attackStart);

        StartCoroutine("Play_attack");
    }

    private IEnumerator Play_attack() {
        currentState = InventContestManager.Bee_result.onAttack;
        animator.Play("attack", 0, 0);
        iTweenExtensions.MoveTo(this.gameObject, target.position, attackTime, 0f, EaseType.easeInQuad);

        // Vector from target to bee, used to tilt the bee along its dive: a bee 2 right of and 1
        // above the target gets about 26.6 degrees.
        Vector3 v3=this.gameObject.transform.position-target.position;

        float angle=Mathf.Atan2(v3.y,v3.x)*Mathf.Rad2Deg; // 물어서 돌아오 는 각도

        if(headingLeft)
        {
            this.gameObject.transform.eulerAngles=new Vector3(0,0,angle);
        }
        else
        {
            this.gameObject.transform.eulerAngles=new Vector3(0,0,angle+180);
        }

        if (ContestManager.instance.autoMode && ContestManager.instance.hasTeacher && UnityEngine.Random.Range(0f, 1f) < autoMode_onAttack_teacher) {
            OnClicked();
        }

        yield return new WaitForSeconds(attackTime);

        Sting();
    }

    /// <summary>
    /// Reached only when the attack wait ends without a click.
    /// </summary>
    private void Sting() {
        if (beeState != null)
        {
            beeState(InventContestManager.Bee_result.sting);
        }
        Destroy(this.gameObject);
    }

    IEnumerator Play_Die() {
        float fallingTime = 2f;

        animator.Play("die", 0, 0);
        // Drops 15 units straight down over two seconds while spinning 1000 degrees; the object is
        // removed one second after the fall ends.
        Vector3 goalPosition = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y - 15f, this.gameObject.transform.position.z);
        iTweenExtensions.MoveTo(this.gameObject, goalPosition, fallingTime, 0f, EaseType.linear);
        iTweenExtensions.RotateAdd(this.gameObject, new Vector3(0, 0, 1000), fallingTime, 0f, EaseType.linear);
        yield return new WaitForSeconds(fallingTime + 1f);
        Destroy(this.gameObject);
    }
}

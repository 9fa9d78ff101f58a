/*
 * Moves one contestant toward the goal line as it answers love contest questions.
 * LoveContestManager adds this component at runtime, calls Init with the goal points and goal
 * position, then calls Turn_Problem on each question bit. Rivals, and the player in auto mode,
 * answer through a delayed coroutine, while the player in manual mode answers through the button
 * event. CheckAnswer grades an answer by correctness and speed and adds points.
 * ResultEventSequence then shows the outcome, moves the animal in proportion to its points, and
 * resumes the manager once the goal is reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoveContestMover : MonoBehaviour
{


    //나의 일치율
    public float point_current = 0;
    /// <summary>
    /// Default only; Init replaces it with the manager's goal points.
    /// </summary>
    float point_goal = 300;

    //add point according to result
    float pointAdd;

    //the distance for goalposition
    float distance_actual = 13;

    AnswerResult currentAnswerResult;

    //distance moved toward the goal so far
    float test_MovedDistance;

    /// <summary>
    /// A Great answer earns loveScore times this factor, still capped at the target's loveScore.
    /// </summary>
    static float static_GreatBonus = 1.16f;
    public enum AnswerResult
    {
        Wrong,
        Good,
        Great,
        Timeout
    };

    public bool isUser;




    //for AI

    //AI answer correct ratio
    static float[] static_AI_correctRatio = new float[] { 0.8f, 0.85f, 0.9f, 0.95f};
    //------------------------------0LV-1LV-2LV-3LV-

    static float[] static_AI_timeMiss = new float[] { 1.6f, 1.6f, 1.5f, 1.4f };
    //---------------------------------0LV-1LV-2LV-3LV-



    public Sprite sprite_O;
    public Sprite sprite_X;

    float nextAnimaltionTime;
    IEnumerator animationCorutine;

    //for auto Mode
    static float static_Time_Good = 1.6f;
    /// <summary>
    /// Measured in seconds from the question bit: under 0.9 is Great, under 1.6 is Good, and
    /// anything later is Timeout. The player's auto-mode delay goes up to 1.3 or 1.8 seconds,
    /// depending on hasTeacher.
    /// </summary>
    static float static_Time_Great = 0.9f;
    static float auto_TimeDelay = 1.8f;
    static float auto_TimeDelay_teacher = 1.3f;
    static float static_popAnimationCut = (2.0f / 3.0f);
    static float static_animalSize = 1.2f;
    /// <summary>
    /// Runs during AddComponent, so every contestant is scaled to 1.2 before Init.
    /// </summary>
    private void Awake()
    {
        transform.localScale = new Vector3(static_animalSize, static_animalSize,static_animalSize);
    }
    /// <summary>
    /// Every mover listens to the answer buttons. CheckAnswerWrapper ignores the taps for all but
    /// the player in manual mode.
    /// </summary>
    private void OnEnable()
    {
        LoveContestBtnUIController.instance.AnswerBtnTouched += CheckAnswerWrapper;
    }

    private void OnDisable()
    {
        LoveContestBtnUIController.instance.AnswerBtnTouched -= CheckAnswerWrapper;
    }
    // Use this for initialization
    void Start()
    {
        // Start runs after the Init call that follows AddComponent, so isUser is already set here.
        if (isUser == true)
        {
            AnimalCommonObjectHolder tmp = transform.GetComponentInChildren<AnimalCommonObjectHolder>();

     
            tmp.Render_FloatingUI(AnimalCommonObjectHolder.UI_position.bottom, "You");


        }
    }

    public void Init(bool isUser, float point_goal, Vector3 goalPosition, Sprite sprite_O, Sprite sprite_X)
    {
        this.isUser = isUser;
        this.point_goal = point_goal;
        this.sprite_O = sprite_O;
        this.sprite_X = sprite_X;

        // Positive when the goal lies to the right. A goal at x 10 with a start at x -3 leaves 13
        // units to cover.
        distance_actual = goalPosition.x - transform.position.x;
    }

    public void Turn_Problem()
    {
        currentAnswerResult = AnswerResult.Wrong;
        transform.GetComponent<AnimalFXrender>().faceRenderer.clearFace();

        if (isUser == false)
        {
            // A rival answers correctly with its level's ratio: 80% at level 0, rising to 95% at
            // level 3 and above. It answers after a delay between 0.8 seconds and the level's
            // timeMiss limit, with the level clamped to both tables.
            float ranRatio = UnityEngine.Random.Range(0f, 1f);
            float ranTime = UnityEngine.Random.Range(0.8f, static_AI_timeMiss[Mathf.Clamp(ContestManager.instance.CurrentContestLevel,0, static_AI_timeMiss.Length - 1)]);
            if (ranRatio < static_AI_correctRatio[Mathf.Clamp(ContestManager.instance.CurrentContestLevel, 0, static_AI_correctRatio.Length - 1)])
            {
                
                IEnumerator enm = Delayed_AIanswer(ranTime, LoveContestManager.instance.currentAnswer);
                StartCoroutine(enm);
            }
            else
            {
                // A wrong AI answer is drawn from the answer indexes with the correct one taken
                // out of the pool, so it picks among the other icons.
                NoneOverlapRand noneOverlap = new NoneOverlapRand();
                noneOverlap.InitRandomList(0, LoveContestManager.instance.answerNum - 1);
                noneOverlap.PickInt(LoveContestManager.instance.currentAnswer);
                int ranAnswer = noneOverlap.PickRandomInt();

                IEnumerator enm = Delayed_AIanswer(ranTime, ranAnswer);
                StartCoroutine(enm);
            }

        }
        // In auto mode the player always answers correctly and only the delay varies. Delays past
        // 1.6 seconds still grade as Timeout.
        if (isUser == true && ContestManager.instance.autoMode == true)
        {
            float ranDelay;
            if (ContestManager.instance.hasTeacher == true)
            {
                ranDelay = Random.Range(0, auto_TimeDelay_teacher);
            }
            else
            {
                ranDelay = Random.Range(0, auto_TimeDelay);
            }
            IEnumerator enm = Delayed_AIanswer(ranDelay, LoveContestManager.instance.currentAnswer);
            StartCoroutine(enm);
        }

    }

    IEnumerator Delayed_AIanswer(float delayTime, int answernum)
    {
        yield return new WaitForSeconds(delayTime);

        CheckAnswer(answernum);
    }

    /// <summary>
    /// Button taps reach every mover, but only the player in manual mode acts on them.
    /// </summary>
    public void CheckAnswerWrapper(int answerNum)
    {
        if (isUser == true && ContestManager.instance.autoMode == false)
        {
            CheckAnswer(answerNum);
        }
    }

    public void CheckAnswer(int answerNum)
    {
        // Cancels any pending delayed answer, any running result sequence and any SmoothMove
        // started on this component, so a new answer replaces the previous one.
        StopAllCoroutines();

        transform.GetComponent<AnimalFXrender>().animalCommonObjectHolder.emoticonUI.OpenSpriteEmoticon(LoveContestManager.instance.answerSpriteList[answerNum], 3);

        nextAnimaltionTime = transform.GetComponent<AnimalMovement>().ToPop();



        // Seconds between the question bit and now on the music clock.
        float timeInterval = LoveContestManager.instance.bitBox.GetCurrentPlayTime() - LoveContestManager.instance.currentAnswerTime;
        if (LoveContestManager.instance.currentAnswer == answerNum)
        {
            if (timeInterval < static_Time_Great)
            {
                currentAnswerResult = AnswerResult.Great;
                // Example: an own loveScore of 50 with a goal of 300 gives a cap of 60, so Great
                // adds 58 and Good adds 50. With a loveScore of 60, Great would be 69.6 but is
                // clamped to 60.
                pointAdd = Mathf.Clamp(GetComponent<AnimalStat>().data.loveScore * static_GreatBonus, 0, point_goal / LoveContestManager.static_Goalpoint_multiplier);
                point_current += pointAdd;

            }
            else if (timeInterval < static_Time_Good)
            {
                currentAnswerResult = AnswerResult.Good;
                pointAdd = Mathf.Clamp(GetComponent<AnimalStat>().data.loveScore, 0, point_goal / LoveContestManager.static_Goalpoint_multiplier);
                point_current += pointAdd;
            }
            else
            {
                currentAnswerResult = AnswerResult.Timeout;
            }
        }
        else
        {
            currentAnswerResult = AnswerResult.Wrong;
        }

        if (isUser == true)
        {
            SoundManager.instance.PlayFx("fx_loveContest_answer");
            LoveContestBtnUIController.instance.SetBtnsInteractable(false);

        }


        StartCoroutine("ResultEventSequence");
    }

    /// <summary>
    /// One second after the answer it shows the result: correct answers slide the animal forward,
    /// while wrong or late ones sulk. After another second, a contestant at or past its goal ends
    /// the music round early.
    /// </summary>
    IEnumerator ResultEventSequence()
    {
        yield return new WaitForSeconds(1);
        if (currentAnswerResult == AnswerResult.Good || currentAnswerResult == AnswerResult.Great) //if correct
        {
            transform.GetComponent<AnimalFXrender>().faceRenderer.SetFace(FaceType.laugh, true);
            transform.GetComponent<AnimalFXrender>().animalCommonObjectHolder.emoticonUI.OpenAdditionalImage(sprite_O);
            if (isUser == true)
            {

                if (currentAnswerResult == AnswerResult.Great)
                {
                    transform.GetComponent<AnimalFXrender>().animalCommonObjectHolder.Render_FloatingUI(AnimalCommonObjectHolder.UI_position.top, "Great", pointAdd.ToString("N1"));
                }
                else
                {
                    transform.GetComponent<AnimalFXrender>().animalCommonObjectHolder.Render_FloatingUI(AnimalCommonObjectHolder.UI_position.top, "Good", pointAdd.ToString("N1"));
                }
            }
            //동물 움직이는 애니메이션 재생
            nextAnimaltionTime = transform.GetComponent<AnimalMovement>().ToPop();
            float distanceMove;
            // Reaching the goal moves the rest of the way, exactly onto the goal position. Before
            // that, each move is the point share of the total distance: 58 of 300 points over 13
            // units moves about 2.51.
            if (point_current >= point_goal)
            {
                distanceMove = distance_actual - test_MovedDistance;
            }
            else
            {
                distanceMove = (pointAdd / point_goal) * distance_actual;

            }

            if(isUser == true)
            {
                LoveContesPointGuageUIController.instance.UpdateUI(point_current);
            }
 

            test_MovedDistance += distanceMove;
            // The speed is the distance divided by two thirds of the pop animation time.
            StartCoroutine(GetComponent<AnimalMovement>().SmoothMove(new Vector3(transform.position.x + distanceMove, transform.position.y, transform.position.z), (distanceMove) / (nextAnimaltionTime * static_popAnimationCut)));
        }
        else if (currentAnswerResult == AnswerResult.Wrong || currentAnswerResult == AnswerResult.Timeout)  //if wrong
        {

            transform.GetComponent<AnimalFXrender>().faceRenderer.SetFace(FaceType.sulk, true);
            if (currentAnswerResult == AnswerResult.Wrong)
            {
                transform.GetComponent<AnimalFXrender>().animalCommonObjectHolder.emoticonUI.OpenAdditionalImage(sprite_X);
            }
            else if(isUser == true)
            {
                transform.GetComponent<AnimalFXrender>().animalCommonObjectHolder.Render_FloatingUI(AnimalCommonObjectHolder.UI_position.top, "Timeout");
            }
            animationCorutine = DelayedPlayIdleAnimaiton(transform.GetComponent<AnimalMovement>(), 0);
            StartCoroutine(animationCorutine);
        }

        yield return new WaitForSeconds(1);

        if (point_current >= point_goal)
        {
            LoveContestManager.instance.ResumeContestSequence();

        }

    }


    void Update()
    {

    }



    IEnumerator DelayedPlayIdleAnimaiton(AnimalMovement animal, float time)
    {
        yield return new WaitForSeconds(time);
        animal.ToIdle();
    }
}

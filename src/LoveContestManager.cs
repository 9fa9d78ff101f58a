/*
 * Runs one rhythm-driven love contest: it spawns three contestant animals and a target animal,
 * builds the answer icons the target can ask for, and drives the whole show from one coroutine.
 * InitLoveContest must finish before LoveContestSequence starts, because the sequence reads the
 * spawned instances and hiddenBoss. The sequence pauses itself by stopping its stored enumerator.
 * It resumes when the next button is tapped, when the music ends, or when a LoveContestMover
 * reaches its goal. While the music plays, OnBit turns every fourth bit into a question and closes
 * answering two bits later. Each LoveContestMover scores itself, and the final ranking by
 * point_current sets the badges and the contest result.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class LoveContestManager : MonoBehaviour
{

    //일치율 = static_Goalpoint_multiplier * Score
    public static int static_Goalpoint_multiplier =5;

    //적은 숫자로 유지할 것!
    static int TEAMN_NUM =3;

    public ContestState constestState;

    /// <summary>
    /// Set in Awake. LoveContestMover reads currentAnswer, answerNum, answerSpriteList and bitBox
    /// through it and calls ResumeContestSequence on it.
    /// </summary>
    public static LoveContestManager instance;
    //my moving point
    public Transform[] loveMoverTransform = new Transform[TEAMN_NUM];

    //target position and prefab
    public Transform loveTargetTransform;

    public Transform goalPosition;

    //team point
    int[] TeamIndex = new int[TEAMN_NUM];

    //animal object instance for team
    GameObject[] animalInstances = new GameObject[TEAMN_NUM];

    public GameObject badgePrefab;

    /// <summary>
    /// Set in InitLoveContest when the rival in slot TeamIndex[1] is spawned as the special NPC.
    /// Later it selects the boss dialog lines and decides winBoss.
    /// </summary>
    bool hiddenBoss;
    float hiddenBossRatio = 0.1f;

    //teacher animal object instance
    GameObject loveTargetAnimal;

    public Animator galleryAnimator;

    //code inside quiz answer candidate
    public int answerNum = 3;

    /// <summary>
    /// Index into answerSpriteList of the icon asked on the latest question bit, or -1 before the
    /// first question. Movers grade their answers against it.
    /// </summary>
    public int currentAnswer = -1;

    //quiz answer candidate UI holder
    public Sprite[] answerSpriteList = new Sprite[static_answerNumMax];

    public Sprite sprite_O;
    public Sprite sprite_X;

    /// <summary>
    /// Music play time of the latest question bit. Movers subtract it from the current play time to
    /// grade how fast they answered.
    /// </summary>
    public float currentAnswerTime;
    public ScriptableObjectSpriteList ItemIconList;
    public ScriptableObjectSpriteList envObjectIconList;

    //not none overlap numer picker for answerCandidate
    NoneOverlapRand noneOverlapRand = new NoneOverlapRand();

    //main bit controller
    public Bitbox bitBox;
    /// <summary>
    /// Kept so the same enumerator can be stopped and started again. Passing it back to
    /// StartCoroutine continues after the yield where it stopped, which is how the sequence waits
    /// for taps and for the music.
    /// </summary>
    IEnumerator LoveContestSequenceIEnumerator;

    //max answer number : if you want extend it change this number
    public static int static_answerNumMax = 4;


    /// <summary>
    /// Keeps the first instance as the singleton and destroys the GameObject of any later
    /// duplicate. The Bitbox must sit on the same GameObject, because OnEnable subscribes to it.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {

            Destroy(this.gameObject);
        }

        bitBox = GetComponent<Bitbox>();

    }

    public void OnEnable()
    {
        // OnBit handles every music bit. musicEnd resumes the sequence, which pauses itself while
        // the music plays.
        bitBox.bitEvent += OnBit;
        bitBox.musicEnd += ResumeContestSequence;
    }

    public void OnDisable()
    {
        bitBox.bitEvent -= OnBit;
        bitBox.musicEnd -= ResumeContestSequence;
    }

    // Use this for initialization
    void Start()
    {
        InitLoveContest();
        LoveContestSequenceIEnumerator = LoveContestSequence();
        StartCoroutine(LoveContestSequenceIEnumerator);
    }

    /// <summary>
    /// Shows the next button and stops the sequence coroutine. Every caller yields right after this
    /// call, and the next resume continues past that yield.
    /// </summary>
    public void StopContestSequence()
    {
        MoveNextUIController.instance.Open();
        StopCoroutine(LoveContestSequenceIEnumerator);
    }

    public void ResumeContestSequence()
    {
        StartCoroutine(LoveContestSequenceIEnumerator);
    }

    public void Touched()
    {
    }

    /// <summary>
    /// A tap while dialog text is still printing only completes the text. A tap after printing
    /// closes the button and resumes the sequence.
    /// </summary>
    public void MoveNextTouched()
    {
        if (DialogUIcontroller.instance.printFinished)
        {
            MoveNextUIController.instance.Close();
            ResumeContestSequence();
        }
        else
        {
            DialogUIcontroller.instance.FinishPrintText();
        }
    }


    /// <summary>
    /// Spawns and sets up all contestants, the target and the answer buttons. Start runs it before
    /// the sequence coroutine begins.
    /// </summary>
    void InitLoveContest()
    {


        MoveNextUIController.instance.AddBtnListener(MoveNextTouched);

        ContestManager.instance.InitContestNpcData(global::ContestType.love, ContestManager.instance.CurrentContestLevel);

        // Pool of team slots 0 to 2 drawn without repeats. Taking 1 out reserves slot 1 for the
        // player's animal and leaves 0 and 2 for the two rivals in random order.
        noneOverlapRand.InitRandomList(0, TEAMN_NUM - 1);

        TeamIndex[1] = noneOverlapRand.PickInt(1);
        // If no contest animals were selected, the player slot gets NPC kind 0, the same kind as
        // the first rival. Otherwise the first selected animal is spawned there.
        if (ContestManager.instance.contestAnimalDatas == null)//if animal is not selected, set default
        {
            animalInstances[1] = ContestManager.instance.SpawnNPCAnimal(0, loveMoverTransform[1].position);
            animalInstances[1].transform.SetParent(loveMoverTransform[1]);
        }
        else
        {
            animalInstances[1] = ContestManager.instance.SpawnUserAnimal(ContestManager.instance.contestAnimalDatas[0], loveMoverTransform[1].position);
            animalInstances[1].transform.SetParent(loveMoverTransform[1]);

        }

        TeamIndex[0] = noneOverlapRand.PickRandomInt();
        animalInstances[TeamIndex[0]] = ContestManager.instance.SpawnNPCAnimal(0, loveMoverTransform[TeamIndex[0]].position);
        animalInstances[TeamIndex[0]].transform.SetParent(loveMoverTransform[TeamIndex[0]]);

        // Second rival slot. A roll under 0.1 spawns NPC kind 2 instead of 1 as the hidden boss,
        // but only from contest level 1 upward and only while the current boss is not yet cleared.
        TeamIndex[1] = noneOverlapRand.PickRandomInt();

        //spawn special npc above the first contest level with hiddenBossRatio probability
        if (Random.Range(0f, 1f) < hiddenBossRatio && ContestManager.instance.CurrentContestLevel != 0 && ContestManager.instance.IsCurrentBossClear() == false)
        {
            animalInstances[TeamIndex[1]] = ContestManager.instance.SpawnNPCAnimal(2, loveMoverTransform[TeamIndex[1]].position);
            animalInstances[TeamIndex[1]].transform.SetParent(loveMoverTransform[TeamIndex[1]]);
            hiddenBoss = true;
        }
        else
        {
            animalInstances[TeamIndex[1]] = ContestManager.instance.SpawnNPCAnimal(1, loveMoverTransform[TeamIndex[1]].position);
            animalInstances[TeamIndex[1]].transform.SetParent(loveMoverTransform[TeamIndex[1]]);
        }

        // The target the contestants answer to. Its loveScore sets everyone's goal, and its animal
        // type chooses the answer icons.
        loveTargetAnimal = ContestManager.instance.SpawnNPCAnimal(3, loveTargetTransform.position);
        loveTargetAnimal.transform.SetParent(loveTargetTransform);
        loveTargetAnimal.transform.localScale = Vector3.one;
        loveTargetAnimal.GetComponent<AnimalMovement>().ToIdle();

        // Gives each contestant a LoveContestMover, a badge placed at its fx top anchor, and a
        // right-facing turn. AddComponent runs the mover's Awake and OnEnable at once, and Init
        // follows before the mover's Start, so Start already sees which slot is the user.
        for (int i = 0; i < animalInstances.Length; i++)
        {
            animalInstances[i].GetComponent<AnimalMovement>().ToIdle();
            animalInstances[i].AddComponent<LoveContestMover>();

            GameObject tmpObj = Instantiate(badgePrefab) as GameObject;
            tmpObj.transform.SetParent(animalInstances[i].transform);
            tmpObj.transform.localPosition = animalInstances[i].GetComponent<AnimalFXrender>().transform_fx_top.localPosition;
            tmpObj.transform.localScale = Vector3.one;

            animalInstances[i].GetComponent<AnimalMovement>().currentLookingDirection = AnimalMovement.LookingDirection.right;
            animalInstances[i].GetComponent<AnimalMovement>().turn(AnimalMovement.LookingDirection.right);


            // Only slot 1 is flagged as user, so only that animal acts on button taps and gets the
            // "You" label.
            if (i == 1)
            {
                animalInstances[i].GetComponent<LoveContestMover>().Init(true, static_Goalpoint_multiplier * loveTargetAnimal.GetComponent<AnimalStat>().data.loveScore, goalPosition.position,sprite_O,sprite_X);
            }
            else
            {
                animalInstances[i].GetComponent<LoveContestMover>().Init(false, static_Goalpoint_multiplier * loveTargetAnimal.GetComponent<AnimalStat>().data.loveScore, goalPosition.position,sprite_O,sprite_X);
            }
            LoveContesPointGuageUIController.instance.Init(static_Goalpoint_multiplier * loveTargetAnimal.GetComponent<AnimalStat>().data.loveScore);
        }

        if (hiddenBoss == true)
        {
            animalInstances[TeamIndex[1]].GetComponentInChildren<AnimalCommonObjectHolder>().Render_FloatingUI(AnimalCommonObjectHolder.UI_position.top, "Boss");
        }



        // More choices at higher levels: level 0 gives 2, level 1 gives 3, and level 2 and above
        // give 4, which is static_answerNumMax.
        answerNum = Mathf.Clamp(ContestManager.instance.CurrentContestLevel + 2, 2, 4);

        // Draws distinct indexes from 0 to 3 over the target type's snack list followed by its
        // envObject list. Example with 2 snacks: index 1 is snack[1], and index 3 is envObject[3 -
        // 2], that is envObject[1].
        NoneOverlapRand noneOverlapRand2 = new NoneOverlapRand();
        noneOverlapRand2.InitRandomList(0, 3);

        for (int i = 0; i < answerNum; i++)
        {

            int tmpNum = noneOverlapRand2.PickRandomInt();
            if (tmpNum < GameDataManager.Instance.gameData.animalBaseStatTable[loveTargetAnimal.GetComponent<AnimalStat>().data.animalType].snack.Length)
            {
                //if tmpNum is Snack icon
                var snacktmp = (string)GameDataManager.Instance.gameData.animalBaseStatTable[loveTargetAnimal.GetComponent<AnimalStat>().data.animalType].snack[tmpNum];
                // A snack's icon is the first entry of snack1 in its snack set.
                answerSpriteList[i] = ItemIconList.get((string)GameDataManager.Instance.gameData.snackSetTable[snacktmp].snack1[0]);
            }
            else
            {
                //if tmpNum is envObject icon
                answerSpriteList[i] = envObjectIconList.get((string)GameDataManager.Instance.gameData.animalBaseStatTable[loveTargetAnimal.GetComponent<AnimalStat>().data.animalType].envObject[(tmpNum - GameDataManager.Instance.gameData.animalBaseStatTable[loveTargetAnimal.GetComponent<AnimalStat>().data.animalType].snack.Length)]);
            }
        }


        // The buttons show the chosen icons but stay locked until the first question bit.
        LoveContestBtnUIController.instance.Open(answerNum, answerSpriteList);
        LoveContestBtnUIController.instance.SetBtnsInteractable(false);


    }






    /// <summary>
    /// Bitbox calls this on every bit while the music runs. From bit 3 on, bits 4, 8, 12 and so on
    /// ask a question and unlock the buttons, and bits 6, 10, 14 lock them again, so each question
    /// is open for two bits. Every bit, earlier ones included, puts all animals into the rhythm
    /// pose.
    /// </summary>
    void OnBit(int num)
    {
        if (num >= 3)//after 3nd bit 
        {
            if (num % 4 == 0)//when sawnd play 
            {
                //pick random answer
                currentAnswer = Random.Range(0, answerNum);

                // currentAnswer comes from the integer Random.Range, which excludes its upper
                // bound. It therefore always indexes one of the answerNum icons filled in
                // InitLoveContest.
                loveTargetAnimal.GetComponent<AnimalFXrender>().animalCommonObjectHolder.emoticonUI.OpenSpriteEmoticon(answerSpriteList[currentAnswer], 1);


                // Recorded before the movers hear of the question, so their answer times are
                // measured from this bit.
                currentAnswerTime = bitBox.GetBitTimeByIndex(num);

                SoundManager.instance.PlayFx("fx_loveContest_question");


                // ToPop returns the length of the pop animation. The target goes back to idle once
                // that time has passed.
                float delayTime = loveTargetAnimal.GetComponent<AnimalMovement>().ToPop();
                IEnumerator enm = DelayedPlayIdleAnimaiton(loveTargetAnimal.GetComponent<AnimalMovement>(), delayTime);
                StartCoroutine(enm);

                // Each mover resets its result. Rivals and the player in auto mode schedule their
                // answers from currentAnswer, which is already set at this point.
                foreach (GameObject animal in animalInstances)
                {
                    animal.GetComponent<LoveContestMover>().Turn_Problem();

                }


                LoveContestBtnUIController.instance.SetBtnsInteractable(true);
                LoveContestBtnUIController.instance.SetBtnsTouchTimeEffect(0);
            }
            else if (num % 4 == 2)
            {
                LoveContestBtnUIController.instance.SetBtnsInteractable(false);
            }

        }

        foreach (GameObject animal in animalInstances)
        {
            animal.GetComponent<AnimalMovement>().ToRhythm();
        }
        loveTargetAnimal.GetComponent<AnimalMovement>().ToRhythm();
    }

    IEnumerator DelayedPlayIdleAnimaiton(AnimalMovement animal, float time)
    {

        yield return new WaitForSeconds(time);

        animal.ToIdle();
    }

    /// <summary>
    /// Main contest flow: intro dialog, tutorial, countdown, the music round, the ranking and the
    /// result picture. Each dialog step waits for a tap unless autoMode is on.
    /// </summary>
    public IEnumerator LoveContestSequence()
    {
        SoundManager.instance.embientVolume = 0.5f;
        SoundManager.instance.PlayEmbientSound("Embient_foreset");
        SoundManager.instance.PlayFx("fx_gallery",0.3f);
        galleryAnimator.Play("gallery_cheer");

        yield return new WaitForSeconds(3f);

        galleryAnimator.enabled = false;
        string s = string.Format(TextHelper.GetText("LOVE_MC_00"), TextHelper.GetText("CONTEST_LEVEL_" + ContestManager.instance.CurrentContestLevel.ToString()));
        DialogUIcontroller.instance.OpenNPC(s, "MC_talk");
        // In manual mode the sequence stops here and continues after this yield when
        // MoveNextTouched resumes it.
        if (ContestManager.instance.autoMode == false)
        {
            StopContestSequence();
            yield return null;
        }

        DialogUIcontroller.instance.OpenNPC(TextHelper.GetText("LOVE_MC_01"), "MC_talk");
        if (ContestManager.instance.autoMode == false)
        {
            StopContestSequence();
            yield return null;
        }

        if(hiddenBoss == true)
        {
            DialogUIcontroller.instance.OpenNPC(TextHelper.GetText("LOVE_HIDDENBOSS_LINE",animalInstances[TeamIndex[1]].GetComponent<AnimalStat>().data.animalName), "MC_intro");
            if (ContestManager.instance.autoMode == false)
            {
                StopContestSequence();
                yield return null;
            }
        }



        s = string.Format(TextHelper.GetText("LOVE_MC_02"), loveTargetAnimal.GetComponent<AnimalStat>().data.animalName);
        DialogUIcontroller.instance.OpenNPC(s, "MC_talk");
        if (ContestManager.instance.autoMode == false)
        {
            StopContestSequence();
            yield return null;
        }

        DialogUIcontroller.instance.Close();
        TutorialTextUIcontroller.instance.Open(TextHelper.GetText("TUTORIAL_LOVE_CONTEST"));
        if (ContestManager.instance.autoMode == false)
        {
            StopContestSequence();
            yield return null;
        }
        TutorialTextUIcontroller.instance.Close();

        SoundManager.instance.PlayFx("fx_gallery",0.3f); //start sound
        galleryAnimator.enabled = true;
        galleryAnimator.Play("gallery_cheer"); //start animation

        ContestUIController.instance.OpenCounDownUI();
        ContestUIController.instance.SetTeacherTalk(true);
        // Counts down 3, 2, 1, one second per number.
        for (int i = 3; i > 0; i--)
        {
            ContestUIController.instance.SetCountDown(i);
            yield return new WaitForSeconds(1);
        }
        ContestUIController.instance.SetTeacherTalk(false);
        ContestUIController.instance.CloseCounDownUI();
        galleryAnimator.enabled = false;
        ContestUIController.instance.OpenImageText(ImageTextType.start);
        yield return new WaitForSeconds(1f);
        //1. play music
        //2. wait until the end of music

        bitBox.StartMusicAndBit("BGM_loveContest", -0.04f, 1);
        // Pauses for the whole song. The musicEnd event, or a mover that has reached its goal,
        // resumes the sequence here, and the music is then ended.
        StopCoroutine(LoveContestSequenceIEnumerator);
        yield return null;
        bitBox.EndMusicAndBit();



        yield return new WaitForSeconds(1f);
        ContestUIController.instance.OpenImageText(ImageTextType.finish);


        constestState = ContestState.finished;

        yield return new WaitForSeconds(1.5f);

        ContestUIController.instance.CloseCounDownUI();
        galleryAnimator.enabled = true;

        // Ranks contestants by points, highest first. OrderByDescending is stable, so on equal
        // points the lower array slot ranks higher. The query is lazy and is evaluated again by
        // each foreach that uses it.
        var orderedanimal = animalInstances.OrderByDescending(animal => animal.GetComponent<LoveContestMover>().point_current);
        int i2 = 0;

        // The ranking position becomes the badge grade: 0 is first with a love face, 1 gets sulk
        // and 2 gets sad. Each reveal is followed by a 0.8 second pause.
        foreach (GameObject animal in orderedanimal)
        {
            SoundManager.instance.PlayFx("fx_result");
            animal.GetComponentInChildren<BadgeUI>().SetActive(true);
            animal.GetComponentInChildren<BadgeUI>().SetBadge(i2);


            animal.GetComponent<AnimalFXrender>().faceRenderer.clearFace();
            if (i2 == 0)
            {
                animal.GetComponent<AnimalFXrender>().faceRenderer.SetFace(FaceType.love, true);
            }
            else if (i2 == 1)
            {
                animal.GetComponent<AnimalFXrender>().faceRenderer.SetFace(FaceType.sulk, true);
            }
            else if (i2 == 2)
            {
                animal.GetComponent<AnimalFXrender>().faceRenderer.SetFace(FaceType.sad, true);
            }
            i2++;

            yield return new WaitForSeconds(0.8f);
        }

        galleryAnimator.enabled = false;

        DialogUIcontroller.instance.OpenNPC(TextHelper.GetText("LOVE_MC_10"), "MC_intro");
        if (ContestManager.instance.autoMode == false)
        {
            StopContestSequence();
            yield return null;
        }

        DialogUIcontroller.instance.Close();

        // The player's grade is read from the badge on slot 1, which the ranking loop above set.
        int userGrade = animalInstances[1].GetComponentInChildren<BadgeUI>().grade;

        // Beating the hidden boss means finishing first. These three dialog lines pause for a tap
        // even in autoMode.
        if (hiddenBoss == true && userGrade == 0)
        {
            ContestManager.instance.winBoss = true;
            DialogUIcontroller.instance.OpenNPC(TextHelper.GetText("WIN_HIDDENBOSS_01", animalInstances[TeamIndex[1]].GetComponent<AnimalStat>().data.animalName), "MC_talk");
            StopContestSequence();
            yield return null;


            DialogUIcontroller.instance.Close();
            DialogUIcontroller.instance.OpenNPC(TextHelper.GetText("WIN_HIDDENBOSS_02", animalInstances[1].GetComponent<AnimalStat>().data.animalName), "MC_talk");
            StopContestSequence();
            yield return null;

            DialogUIcontroller.instance.Close();
            DialogUIcontroller.instance.OpenNPC(TextHelper.GetText("WIN_HIDDENBOSS_03"), "MC_intro");
            StopContestSequence();
            yield return null;

            DialogUIcontroller.instance.Close();
        }
        else
        {
            ContestManager.instance.winBoss = false;
        }


        DialogUIcontroller.instance.OpenNPC(TextHelper.GetText("LOVE_MC_11"), "MC_talk");

        if (ContestManager.instance.autoMode == false)
        {
            StopContestSequence();
            yield return null;
        }

        DialogUIcontroller.instance.Close();

        SoundManager.instance.StopEmbientSound();

        // The picture is centred on the player and moved 1.5 units to the right when the player
        // won.
        if (userGrade == 0 ) 
        {
            PictureUIController.instance.Open(new Vector3(animalInstances[1].transform.position.x + 1.5f, animalInstances[1].transform.position.y + 1.6f, animalInstances[1].transform.position.z));
        }
        else
        {
            PictureUIController.instance.Open(new Vector3(animalInstances[1].transform.position.x, animalInstances[1].transform.position.y + 1.6f, animalInstances[1].transform.position.z));
        }
        

        PictureUIController.instance.SetTitleText(TextHelper.GetText("CONTEST_LEVEL_" + ContestManager.instance.CurrentContestLevel.ToString()) + " " + TextHelper.GetText("CONTEST_love"));

        // The contestants' badges are hidden, and the picture shows its own badge with the
        // player's grade.
        foreach (GameObject animal in orderedanimal)
        {
            animal.GetComponentInChildren<BadgeUI>().SetActive(false);
        }

        yield return new WaitForSeconds(1.8f);
        SoundManager.instance.PlayMusic("BGM_result", SoundManager.StartMode.Immediately);
        PictureUIController.instance.badgeUI.SetActive(true);
        PictureUIController.instance.badgeUI.SetBadge(userGrade);

        yield return new WaitForSeconds(0.5f);

        // Grades 0 to 2 each pick a random line from the matching text group.
        if (userGrade == 0)
        {
            PictureUIController.instance.SetMentText(TextHelper.GetRandomText("LOVE_1st"));
        }
        else if (userGrade == 1)
        {
            PictureUIController.instance.SetMentText(TextHelper.GetRandomText("LOVE_2nd"));
        }
        else if (userGrade == 2)
        {
            PictureUIController.instance.SetMentText(TextHelper.GetRandomText("LOVE_3rd"));
        }

        yield return new WaitForSeconds(1f);


        if (ContestManager.instance.autoMode == false)
        {
            StopContestSequence();
            yield return null;
        }

        // Stores the place, from 1 for first to 3 for third, then loads the main scene.
        ContestManager.instance.CurrentContestResult = userGrade + 1;
        ContestManager.instance.LoadMainScene();

    }
}

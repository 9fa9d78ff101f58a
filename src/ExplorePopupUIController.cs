/*
 * Runs one explore trip for the chosen field as a scripted popup scene. Open shows the popup and
 * starts the ExploreEvent coroutine. The coroutine spawns the player's first selected animal,
 * rolls success or failure and an event type, and plays the narration step by step. At each step
 * PauseExploreEvent halts the coroutine until the player presses the next button, and
 * MoveNextTouched then restarts the same stored enumerator from where it stopped. At the end the
 * trip grants experience and a copied reward box with one extra card for the met animal, uses an
 * explore ticket, spends the field's gold price and raises Entered_explore.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[AddComponentMenu("MyScripts/ExploreSystem/ExplorePopupUIController")]
public class ExplorePopupUIController : MonoBehaviour
{
    /// <summary>
    /// Singleton reference set in Awake; other classes reach the popup through it.
    /// </summary>
    public static ExplorePopupUIController instance;

    public GameObject ExplorePopupUI;
    public GameObject MoveNextBtn;
    public Animator animator;
    /// <summary>
    /// Stays true while ExploreEvent runs, including while it waits on the next button, and is set
    /// false only on the coroutine's last steps.
    /// </summary>
    public bool isOngoingExploreEvent;
    public Image scrollingBG;
    public ScriptableObjectSpriteList exploreBG_SpriteList;
    public Text mainText;

    public GameObject exploreAnimalSlotPrefab;
    public Transform position_animal_met;
    /// <summary>
    /// Each slot field holds the single slot spawned under its matching anchor; SpawnAnimalSlot
    /// clears the anchor first, so a new spawn replaces the old one.
    /// </summary>
    private ExploreAnimalSlot animal_met;
    public Transform position_animal_user;
    private ExploreAnimalSlot animal_user;
    public Transform position_animal_graduation;
    private ExploreAnimalSlot animal_graduation;
    private AnimalSaveData graduatedAnimalData;
    /// <summary>
    /// Type of the randomly met animal, read again at reward time to add one card of that type.
    /// </summary>
    private AnimalType animal_met_Type;
    private FieldData fieldData;
    /// <summary>
    /// Holds the exact enumerator started in Open, so stopping and restarting it resumes the scene
    /// at the paused step instead of from the beginning.
    /// </summary>
    private IEnumerator ExploreEventCoroutine;
    public static event System.Action<FieldData> Entered_explore;
    /// <summary>
    /// Success threshold for a roll in 0..1: a roll below it succeeds, so with 1.0 nearly every
    /// trip succeeds.
    /// </summary>
    private static float EXPLORE_SUCCESS_RATIO = 1.0f;

    /// <summary>
    /// Fail types only serve to build narration keys such as exploreNarration_None1.
    /// </summary>
    public enum ExploreFailEventType
    {
        None1,
        None2,
    }
    /// <summary>
    /// Each value name is appended to text keys, and every name except the card battle ones is also
    /// appended to reward keys, so renaming a value needs matching text and reward table entries.
    /// </summary>
    public enum ExploreSuccessEventType
    {
        FirstVisit,
        CardBattle_Silent,
        CardBattle_Fun,
        CardBattle_TopPlayer,
        Friend,
        Love,
        HotPlace,
    }

    void Awake()
    {
        // Keeps the first instance; a later duplicate destroys only this component, not its
        // GameObject, and the anchor clearing below still runs in both cases.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }

        // Removes any animal slots left under the three anchors so the popup starts with empty
        // positions.
        TransformHelper.RemoveAllChild(position_animal_met);
        TransformHelper.RemoveAllChild(position_animal_user);
        TransformHelper.RemoveAllChild(position_animal_graduation);
    }

    public void Open(FieldData fieldData)
    {
        // Stored for the coroutine, which reads the key, tier, check values, experience and price
        // from it.
        this.fieldData = fieldData;
        
        ExplorePopupUI.SetActive(true);

        MoveNextBtn.SetActive(false);

        // The background sprite is looked up by the field key plus "_BG"; for example, key
        // "forest" gives "forest_BG".
        scrollingBG.sprite = exploreBG_SpriteList.get(fieldData.key + "_BG");

        // The enumerator goes into a field before it starts, because PauseExploreEvent and
        // MoveNextTouched must act on this same instance.
        ExploreEventCoroutine = ExploreEvent();
        base.StartCoroutine(ExploreEventCoroutine);
    }

    public void close()
    {
        // Also stops ExploreEvent. When called from inside the coroutine, the code after the call
        // still runs, because no further yield follows it.
        StopAllCoroutines();
        //이벤트가 끝나면
        ExplorePopupUI.SetActive(false);
    }

    public void explore(int fieldNum)
    {

    }

    void PauseExploreEvent()
    {
        // Shows the next button and stops the coroutine. The caller's following yield return null
        // is where it halts, and the next resume continues right after that yield.
        MoveNextBtn.SetActive(true);
        StopCoroutine(ExploreEventCoroutine);
    }

    public void MoveNextTouched()
    {
        // Hides the button again and restarts the stored enumerator, which carries on after the
        // yield where it paused.
        MoveNextBtn.SetActive(false);
        StartCoroutine(ExploreEventCoroutine);
    }

    /// <summary>
    /// Replaces whatever sits under the anchor with a fresh prefab instance, snaps it to the anchor
    /// origin at unit scale, and lets the slot build the animal from the type and the optional save
    /// data.
    /// </summary>
    ExploreAnimalSlot SpawnAnimalSlot(Transform parent, AnimalType animalType, AnimalSaveData animalSaveData)
    {
        TransformHelper.RemoveAllChild(parent);
        GameObject animalSlotGO = Instantiate(exploreAnimalSlotPrefab, parent.position, Quaternion.identity);
        animalSlotGO.transform.SetParent(parent);
        animalSlotGO.transform.localPosition = Vector3.zero;
        animalSlotGO.transform.localScale = Vector3.one;
        ExploreAnimalSlot animalSlot = animalSlotGO.GetComponent<ExploreAnimalSlot>();
        animalSlot.SpawnAnimal(animalType, animalSaveData);

        return animalSlot;
    }


    /// <summary>
    /// Every PauseExploreEvent call followed by yield return null is one press of the next button.
    /// </summary>
    IEnumerator ExploreEvent()
    {
        isOngoingExploreEvent = true;

        // Music stops here with argument 0.5; event music is started again only on the success
        // path, and MusicBoxManager.PlayBGM is called at the very end.
        SoundManager.instance.StopMusic(0.5f);

        //탐색중
        //레인져 동물 두마리가 등장한다.
        mainText.text = TextHelper.GetText("OnExplore"); 

        //1. spawn animals
        animal_user = SpawnAnimalSlot(position_animal_user, SelectAnimalUIController.instance.selectedAnimal[0].data.animalType, SelectAnimalUIController.instance.selectedAnimal[0].data);
        // The player's animal comes from the first entry of SelectAnimalUIController's selection;
        // it faces right and starts at its anchor origin.
        animal_user.animalMovement.turn(AnimalMovement.LookingDirection.right);
        animal_user.transform.localPosition = Vector3.zero;

        // Waits one frame after spawning before closing the new slot's name plate.
        yield return null;
        animal_user.animalFXrender.animalCommonObjectHolder.namePlateUI.close();


        yield return new WaitForSeconds(0.2f);
        // Starts the player's animal walking right without waiting on it. The loop below instead
        // waits until layer 0 of the popup animator has played its current state once, at
        // normalized time 1.
        animal_user.animalMovement.ToMoveDirection(new Vector3(0.1f, 0, 0), false);
        //2. arrive somewhere
        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
        {
            yield return null;
        }

        //3. randomEvent
        float eventSuccessRatio = Random.Range(0f, 1f);
        bool exploreSuccess;
        // For example, with a threshold of 0.7 a roll of 0.42 succeeds and a roll of 0.85 fails.
        if (eventSuccessRatio < EXPLORE_SUCCESS_RATIO)
        {
            exploreSuccess = true;
        }
        else
        {
            exploreSuccess = false;
        }

        if (exploreSuccess)
        {
            ExploreSuccessEventType successEvent;
            //해금 전이라면 처음 보는 대화이벤트
            if (!AchievementManager.instance.ExploreProgress[fieldData.key])
            {
                // A field whose ExploreProgress flag is still false always gets the FirstVisit
                // scene; the flag is set only after its reward is granted.
                successEvent = ExploreSuccessEventType.FirstVisit;
            }
            else
            {
                successEvent = RandomHelper.GetRandomFromEnum<ExploreSuccessEventType>();
                // Draws again until the result is anything but FirstVisit, so visited fields only
                // get the other six types.
                while(successEvent == ExploreSuccessEventType.FirstVisit)
                {
                    successEvent = RandomHelper.GetRandomFromEnum<ExploreSuccessEventType>();
                }
            }

            // Narration lines are keyed by the event name, for example exploreNarration_Love. The
            // FirstVisit branch does not read this list.
            IEnumerable<KeyStringPair> exploreNarrationList = TextHelper.GetSequancialText("exploreNarration_" + successEvent.ToString());


            string animalName = AnimalName.Instance.GetAnimalName();
            mainText.text = TextHelper.GetText("exploreNarration_MeetAnimal", animalName);

            animal_user.animalMovement.ToIdle();

            // Candidates are the base stat entries whose tier equals the field's tier. At least
            // one must exist, because the index below needs a non-empty array.
            var selectedAnimal = GameDataManager.Instance.gameData.animalBaseStatTable.Where(animal =>
            animal.Value.tier == fieldData.tier);

            KeyValuePair<AnimalType, AnimalBaseStat>[] animalArray = selectedAnimal.ToArray();
            // Integer Random.Range excludes its upper bound, so with 5 candidates the index runs
            // from 0 to 4.
            animal_met_Type = animalArray[Random.Range(0, animalArray.Length)].Key;
            //1. spawn animals
            animal_met = SpawnAnimalSlot(position_animal_met, animal_met_Type,null);
            // The met animal is built from its type alone, with no save data, and its name plate
            // is closed one frame later.
            yield return null;
            animal_met.animalFXrender.animalCommonObjectHolder.namePlateUI.close();

            if (successEvent == ExploreSuccessEventType.FirstVisit)
            {
                // The first visit scene takes six presses before the experience step.
                PauseExploreEvent();
                yield return null;
                animal_met.OpenTalkBalloon(TextHelper.GetRandomText("exploreAnimalTalk_" + successEvent.ToString() + "_start"));
                mainText.text = TextHelper.GetText("exploreNarration_FirstVisit0");
                PauseExploreEvent();
                yield return null;
                animal_met.CloseTalkBalloon();

                SoundManager.instance.PlayMusic("BGM_activieties", SoundManager.StartMode.Immediately);

                // The field's two check values are parsed as the graduation tier and level, so
                // they must be integer strings or int.Parse throws.
                int tier = int.Parse(fieldData.checkValue1);
                int level = int.Parse(fieldData.checkValue2);
                graduatedAnimalData = GraduationDataManager.instance.GetGraduatedAnimal(tier, level);
                animal_graduation = SpawnAnimalSlot(position_animal_graduation, graduatedAnimalData.animalType, null);
                animal_graduation.animalMovement.turn(AnimalMovement.LookingDirection.right);
                animal_graduation.transform.localPosition = Vector3.zero;
                yield return null;
                animal_graduation.animalFXrender.animalCommonObjectHolder.namePlateUI.close();

                //졸업동물 등장
                mainText.text = TextHelper.GetText("exploreNarration_FirstVisit1", graduatedAnimalData.animalName);
                // ToMoveDirectionSpeed returns the walk duration, which is waited out before the
                // graduated animal switches to idle.
                float time = animal_graduation.animalMovement.ToMoveDirectionSpeed(new Vector3(4.2f, 0, 0), false, 2.0f);
                yield return new WaitForSeconds(time);
                animal_graduation.animalMovement.ToIdle();
                
                PauseExploreEvent();
                yield return null;
                mainText.text = TextHelper.GetText("exploreNarration_FirstVisit2", graduatedAnimalData.animalName);
                PauseExploreEvent();
                yield return null;
                animal_met.animalFXrender.faceRenderer.SetFace(FaceType.laugh, true);
                animal_user.animalFXrender.faceRenderer.SetFace(FaceType.laugh, true);
                animal_graduation.animalFXrender.faceRenderer.SetFace(FaceType.laugh, true);
                mainText.text = TextHelper.GetText("exploreNarration_FirstVisit3");

                //졸업동물랑 이별
                PauseExploreEvent();
                yield return null;
                animal_met.OpenTalkBalloon(TextHelper.GetRandomText("exploreAnimalTalk_" + successEvent.ToString() + "_end"));
                mainText.text = TextHelper.GetText("exploreNarration_FirstVisit4");
                PauseExploreEvent();
                yield return null;
                // Both the met and graduated animals leave here; the player's animal stays for the
                // reward step.
                animal_met.CloseSlot();
                animal_graduation.CloseSlot();
        }
        else
            {
                // Other events start the event music right away, then wait for a press before the
                // first line.
                SoundManager.instance.PlayMusic("BGM_activieties", SoundManager.StartMode.Immediately);

                PauseExploreEvent();
                yield return null;

                // The flag makes the opening talk and the face change happen only once, before the
                // first narration line.
                bool firstline = true;
                foreach (KeyStringPair line in exploreNarrationList)
                {
                    if (firstline)
                    {
                        animal_met.OpenTalkBalloon(TextHelper.GetRandomText("exploreAnimalTalk_" + successEvent.ToString() + "_start"));
                        PauseExploreEvent();
                        yield return null;
                        animal_met.CloseTalkBalloon();
                        firstline = false;
                        // The first face set goes on the met animal and the second on the player's
                        // animal, and the pair depends on the event type.
                        if (successEvent == ExploreSuccessEventType.Love)
                        {
                            animal_met.animalFXrender.faceRenderer.SetFace(FaceType.love, true);
                            animal_user.animalFXrender.faceRenderer.SetFace(FaceType.love, true);
                        }
                        else if (successEvent == ExploreSuccessEventType.HotPlace)
                        {
                            animal_met.animalFXrender.faceRenderer.SetFace(FaceType.proud, true);
                            animal_user.animalFXrender.faceRenderer.SetFace(FaceType.shy, true);
                        }
                        else if (successEvent == ExploreSuccessEventType.Friend)
                        {
                            animal_met.animalFXrender.faceRenderer.SetFace(FaceType.laugh, true);
                            animal_user.animalFXrender.faceRenderer.SetFace(FaceType.laugh, true);
                        }
                        else if (successEvent == ExploreSuccessEventType.CardBattle_TopPlayer)
                        {
                            animal_met.animalFXrender.faceRenderer.SetFace(FaceType.proud, true);
                            animal_user.animalFXrender.faceRenderer.SetFace(FaceType.sulk, true);
                        }
                        else if(successEvent == ExploreSuccessEventType.CardBattle_Fun)
                        {
                            animal_met.animalFXrender.faceRenderer.SetFace(FaceType.laugh, true);
                            animal_user.animalFXrender.faceRenderer.SetFace(FaceType.laugh, true);
                        }
                        else if(successEvent == ExploreSuccessEventType.CardBattle_Silent)
                        {
                            animal_met.animalFXrender.faceRenderer.SetFace(FaceType.frown, true);
                            animal_user.animalFXrender.faceRenderer.SetFace(FaceType.frown, true);
                        }
                    }
                    // Each narration line needs its own press.
                    mainText.text = line.GetString();
                    PauseExploreEvent();
                    yield return null;
                }

                // After the last line, the met animal says a closing line and its slot closes.
                animal_met.OpenTalkBalloon(TextHelper.GetRandomText("exploreAnimalTalk_" + successEvent.ToString() + "_end"));
                PauseExploreEvent();
                yield return null;
                animal_met.CloseSlot();
            }


            //보상
            mainText.text = TextHelper.GetText("exploreNarration_happiness", SelectAnimalUIController.instance.selectedAnimal[0].data.animalName);
            // Experience comes from the field data cast to int. It is shown over the player's
            // animal and then added to the selected animal itself.
            animal_user.animalFXrender.animalCommonObjectHolder.worldRewardUI.renderReward(RewardSpriteType.animalExp, (int)fieldData.animalExp);
            SelectAnimalUIController.instance.selectedAnimal[0].AddAnimalExp((int)fieldData.animalExp);

            PauseExploreEvent();
            yield return null;

            animal_user.CloseSlot();
            //Back
            mainText.text = TextHelper.GetText("exploreNarration_BackHome");
            PauseExploreEvent();
            yield return null;

            // Hides the popup before rewards are handled; the rest still runs in this same frame
            // because no yield follows.
            close();

            string rewardKey;
            // All three card battle types share one reward entry; for example, field "forest"
            // gives "forest_CardBattle". Other types append the event name, giving "forest_Love"
            // or "forest_FirstVisit".
            if (successEvent == ExploreSuccessEventType.CardBattle_Fun ||
                successEvent == ExploreSuccessEventType.CardBattle_Silent ||
                successEvent == ExploreSuccessEventType.CardBattle_TopPlayer)
            {
                rewardKey = fieldData.key + "_CardBattle";
            }
            else
            {
                rewardKey = fieldData.key + "_" + successEvent.ToString();
            }

            if (GameDataManager.Instance.gameData.rewardBoxTable.ContainsKey(rewardKey))
            {
                // Builds a separate box by copying scalar fields and rebuilding each dictionary
                // with the dictionary copy constructor, so adding the met card below leaves the
                // table entry unchanged for later trips.
                RewardBox returnBox = new RewardBox();
                RewardBox rewardBox = GameDataManager.Instance.gameData.rewardBoxTable[rewardKey];
                returnBox.playOpenScene = rewardBox.playOpenScene;
                returnBox.accountExp = rewardBox.accountExp;
                returnBox.candy = rewardBox.candy;
                returnBox.gem = rewardBox.gem;
                returnBox.gold = rewardBox.gold;
                returnBox.key = rewardBox.key;
                returnBox.randomCard = rewardBox.randomCard;
                returnBox.randomSpecialinviteCard = rewardBox.randomSpecialinviteCard;
                returnBox.sandglass = rewardBox.sandglass;
                returnBox.snack = new Dictionary<ScString, ScInt>(rewardBox.snack);
                returnBox.envObject = new Dictionary<ScString, ScInt>(rewardBox.envObject);
                returnBox.card = new Dictionary<AnimalType, ScInt>(rewardBox.card);
                returnBox.specialInvitecard = new Dictionary<AnimalType, ScInt>(rewardBox.specialInvitecard);
                returnBox.costumeParts = new Dictionary<ScString, ScInt>(rewardBox.costumeParts);
                returnBox.costumeSets = new Dictionary<ScString, ScInt>(rewardBox.costumeSets);

                // Adds one card of the met animal's type, either by incrementing an existing count
                // or by adding a new entry of 1.
                if (returnBox.card.ContainsKey(animal_met_Type))
                {
                    returnBox.card[animal_met_Type] += 1;
                }
                else
                {
                    returnBox.card.Add(animal_met_Type, 1);
                }

                RewardBoxRenderUIController.instance.StartRenderReward(returnBox, null);

                // The ticket and gold price are charged only when the reward key exists. A missing
                // key logs an error and charges nothing, sets no progress and raises no event.
                TicketManager.instance.scheduleTicketData["explore"].UseTicket();
                ResourceManager.instance.spendGold((int)fieldData.price);

                if (successEvent == ExploreSuccessEventType.FirstVisit)
                {
                    // Marks the field as visited so later trips skip the FirstVisit scene.
                    AchievementManager.instance.ExploreProgress[fieldData.key] = true;
                }

                // Subscribers receive the field data after the ticket and gold have been taken.
                if(Entered_explore!=null)
                Entered_explore(fieldData);            
            }
            else
            {
                Debug.LogError(this+"RewardBoxTable에 다음키가 없습니다."+ rewardKey);
            }
        }
        else
        {
            // The fail path shows each narration line with its own press, then the back-home line.
            ExploreFailEventType failEvent = RandomHelper.GetRandomFromEnum<ExploreFailEventType>();

            IEnumerable<KeyStringPair> exploreNarrationList = TextHelper.GetSequancialText("exploreNarration_" + failEvent.ToString());
            foreach (KeyStringPair line in exploreNarrationList)
            {
                mainText.text = line.GetString();
                PauseExploreEvent();
                yield return null;
            }

            //Back
            mainText.text = TextHelper.GetText("exploreNarration_BackHome");
            PauseExploreEvent();
            yield return null;

            // Charges the ticket and gold like the success path, without any reward lookup.
            close();
            TicketManager.instance.scheduleTicketData["explore"].UseTicket();
            ResourceManager.instance.spendGold((int)fieldData.price);

            if (Entered_explore != null)
                Entered_explore(fieldData);
        }

        // Reached by both paths, including after a missing reward key.
        isOngoingExploreEvent = false;

        MusicBoxManager.instance.PlayBGM();
    }
}

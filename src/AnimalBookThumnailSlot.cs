/*
 * Fills one animal-book thumbnail for a given animal. SetSlot first clears the lock look, then
 * picks the sprite and sets the card slider, and wires the click to open the animal info popup. It
 * relocks the slot if the unlock condition fails and no special invite card is held. The slider
 * shows invite cards against 1 when any are owned or the base tier is at least 1000, and normal
 * cards against the table's card requirement otherwise. The area badge shows either the teacher
 * image with no text or the normal image with the tier as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimalBookThumnailSlot : MonoBehaviour
{

    public Image thumnail;
    public GameObject lockBG;
    public GameObject lockImage;
    public CounterSliderUI counterSliderUI;
    public GrayImageUI[] grayImageUIarray;
    public ScriptableObjectSpriteList AnimalThumnailSpriteList;
    public AnimalType animalType;
    public Button btn;

    public GameObject areaBadge;
    public GameObject areaBadgeImage_normal;
    public GameObject areaBadgeImage_teacher;

    public Text areaBadgeText;
    public GameObject specialCardImage;

    // Use this for initialization
    void Start ()
	{

	}

    /// <summary>
    /// specialCardImage starts hidden, and SetSlot shows it only on the invite-card branch.
    /// </summary>
    void Awake()
    {
        if (specialCardImage != null)
        {
            specialCardImage.SetActive(false);
        }
    }

    /// <summary>
    /// A reused slot may be set again, so this resets the lock objects and gray images to normal
    /// before deciding anything; SetLock runs last so its look wins.
    /// </summary>
    public void SetSlot(AnimalType animalType, bool showAreaBadge)
    {
        this.animalType = animalType;

        //활성화 모드
        if (lockImage != null)
        {
            lockImage.SetActive(false);
        }
        if (lockBG != null)
        {
            lockBG.SetActive(false);
        }
        foreach (var gray in grayImageUIarray)
        {
            gray.setNormal();
        }
        Sprite sprite = AnimalThumnailSpriteList.get(animalType.ToString());

        //초대권 갯수 읽어오기
        int inviteCard = (int)ResourceManager.instance.animalSpecialInviteCardInven[animalType];

        if (sprite != null)
        {
            thumnail.sprite = sprite;

            if (counterSliderUI != null)
            {

                // Example: 0 invite cards with tier 1000 still takes this branch, so the slider
                // shows 0 of 1 and the special card image is shown.
                if (inviteCard > 0 || GameDataManager.Instance.gameData.animalBaseStatTable[animalType].tier >= (ScInt)1000)
                {
                    counterSliderUI.setSliderCount(inviteCard, 1);
                    if(specialCardImage != null)
                    {
                        specialCardImage.SetActive(true);
                    } 
                }
                else
                {
                    // Example: 3 cards owned with a cardNum of 10 gives a slider of 3 of 10.
                    counterSliderUI.setSliderCount((int)ResourceManager.instance.animalCardInven[animalType],(int)GameDataManager.Instance.gameData.animalBaseStatTable[animalType].cardNum);
                    if (specialCardImage != null)
                    {
                        specialCardImage.SetActive(false);
                    }
                }


            }
        }
        else
        {
            Debug.LogWarning("AnimalBookThumnailSlot: 아직 동물 스프라이트가 없는듯? " + animalType);

        }
        if (btn != null)
        {
            // Clearing listeners before adding keeps a reused slot from opening the popup more
            // than once per click.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(OnClicked_Thumnail);
        }

        //동물 해금조건을 충족했는지 체크해서 언락상태 설정해주기 (idle/lock)
        if (!CheckCondition.CheckAnimalCondition(animalType) && inviteCard == 0)
        {
            SetLock();
        }

        // Unlike the lock objects, the badge objects and text are used without null checks, so
        // they must be assigned.
        areaBadge.SetActive(showAreaBadge);

        if (TeacherManager.instance.isTeacherAnimal(animalType))
        {
            areaBadgeImage_teacher.SetActive(true);
            areaBadgeImage_normal.SetActive(false);
            areaBadgeText.text = string.Empty;
        }
        else
        {
            areaBadgeImage_teacher.SetActive(false);
            areaBadgeImage_normal.SetActive(true);
            areaBadgeText.text = (string)GameDataManager.Instance.gameData.animalBaseStatTable[animalType].tier;
        }


    }
    public void SetBtnDisable()
    {
        // Turns off only the Button component; the listener added in SetSlot stays registered.
        btn.enabled = false;
    }
    /// <summary>
    /// Greys the images and shows the lock overlays; SetSlot turns them off again.
    /// </summary>
    public void SetLock()
    {
        //회색 이미지 불러오기.
        foreach (var gray in grayImageUIarray)
        {
            gray.setGray();
        }
        if (lockImage != null)
        {
            lockImage.SetActive(true);

        }
        if (lockBG != null)
        {
            lockBG.SetActive(true);
        }

    }
    /// <summary>
    /// Opens the info popup for the animal stored by the last SetSlot call.
    /// </summary>
    public void OnClicked_Thumnail()
    {
        AnimalBookUIController.instance.Open_AnimalInfoPopup(animalType);

    }
}

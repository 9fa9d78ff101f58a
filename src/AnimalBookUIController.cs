using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The animal book: a thumbnail per species, and the detail popup for one species (picture,
/// name, tier, main skill and cards collected) whose invite button brings it into the current
/// garden for its cards, or for a special invite card.
/// </summary>
public class AnimalBookUIController : MonoBehaviour
{
    public static AnimalBookUIController instance;

    public GameObject animalBookWindow;
    public GameObject animalThumnailSlotPrefab;
    public Transform animalThumnailSlotParent;

    public GameObject animalInfoPopup;
    public Image thumnail;
    public Text animalName;
    public Text tier;
    public Text skill;
    public Text cardCount;
    public ScriptableObjectSpriteList animalThumnailSpriteList;

    AnimalType currentAnimalType;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }
    }

    public void Open()
    {
        if (TutorialManager.instance.IsLocked("animalBookMenu"))
            return;
        animalBookWindow.SetActive(true);

        TransformHelper.RemoveAllChild(animalThumnailSlotParent);
        foreach (AnimalType animalType in Enum.GetValues(typeof(AnimalType)))
        {
            GameObject slot = (GameObject)Instantiate(animalThumnailSlotPrefab);
            slot.transform.SetParent(animalThumnailSlotParent);
            slot.transform.localScale = Vector3.one;
            slot.GetComponent<AnimalBookThumnailSlot>().SetSlot(animalType, true);
        }
    }

    public void Close()
    {
        animalBookWindow.SetActive(false);
    }

    public void Open_AnimalInfoPopup(AnimalType animalType)
    {
        AnimalBaseStat baseStat = GameDataManager.Instance.gameData.animalBaseStatTable[animalType];
        currentAnimalType = animalType;

        thumnail.sprite = animalThumnailSpriteList.get(animalType.ToString());
        animalName.text = TextHelper.GetText(animalType.ToString());
        tier.text = baseStat.tier.ToString();
        skill.text = TextHelper.GetText(baseStat.skillType.ToString());
        cardCount.text = ResourceManager.instance.animalCardInven[animalType].ToString() + "/" + baseStat.cardNum.ToString();
        animalInfoPopup.SetActive(true);
    }

    public void Close_AnimalInfoPopup()
    {
        animalInfoPopup.SetActive(false);
    }

    /// <summary>
    /// A special invite card is spent first; otherwise the species' conditions and cardNum cards.
    /// Nothing is spent when the garden refuses the animal.
    /// </summary>
    public void OnClick_Invite()
    {
        ResourceManager resource = ResourceManager.instance;
        if (resource.animalSpecialInviteCardInven[currentAnimalType] > 0)
        {
            if (CageManager.instance.CheckAndStartSpawnEvent(currentAnimalType))
                resource.Minus_SpecialInviteCard(currentAnimalType, 1);
        }
        else if (CheckCondition.CheckAnimalFullCondition(currentAnimalType))
        {
            if (CageManager.instance.CheckAndStartSpawnEvent(currentAnimalType))
                resource.Minus_Card(currentAnimalType, GameDataManager.Instance.gameData.animalBaseStatTable[currentAnimalType].cardNum);
        }
        else
        {
            msgPopupUIController.instance.open(TextHelper.GetText("NotEnough_card"));
            return;
        }
        Close_AnimalInfoPopup();
        Close();
    }
}

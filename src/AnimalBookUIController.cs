using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The album's detail popup for one species: picture, name, tier, main skill and cards collected.
/// </summary>
public class AnimalBookUIController : MonoBehaviour
{
    public static AnimalBookUIController instance;

    public GameObject animalInfoPopup;
    public Image thumnail;
    public Text animalName;
    public Text tier;
    public Text skill;
    public Text cardCount;
    public ScriptableObjectSpriteList animalThumnailSpriteList;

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

    public void Open_AnimalInfoPopup(AnimalType animalType)
    {
        AnimalBaseStat baseStat = GameDataManager.Instance.gameData.animalBaseStatTable[animalType];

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
}

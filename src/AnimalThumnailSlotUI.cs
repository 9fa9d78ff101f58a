/*
 * Drives a slot in an animal list that can show one of four faces: a slot filled with an animal,
 * an empty slot, a locked slot or a slot for sale. Each Set method turns its own face on and the
 * others off. The lock and buy faces pass the slot number back through the caller's callback on
 * click. SetSlot shows the animal's level, name and thumbnail, hides the level for teacher
 * animals, and skips any reference left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AnimalThumnailSlotUI : MonoBehaviour
{

    public GameObject levelGO;
    public Text level;
    public Text animalName;
    public Image thumnail;
    public Text infoText;
    public ScriptableObjectSpriteList animalThumnailSpriteList;
    public GameObject mainSlot;
    public GameObject emptySlot;
    public GameObject lockSlot;
    public Button thumnailBtn;
    public Button emptyBtn;
    public Button lockBtn;

    [Header("ForBuySlot")]
    public GameObject buySlot;
    public Button buyBtn;
    public Image resourceTypeIcon;
    public Text priceText;
    public ScriptableObjectSpriteList resourceIconList;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// The null checks let prefabs that lack some of the parts use this same component.
    /// </summary>
    public void SetSlot(AnimalStat animalStat)
    {
        if (lockSlot != null)
        {
            lockSlot.SetActive(false);

        }
        if(emptySlot != null)
        {
            emptySlot.SetActive(false);

        }
        if (buySlot != null)
        {
            buySlot.SetActive(false);
        }
       


        if (mainSlot != null)
        {
            mainSlot.SetActive(true);

            
        }

        // use in book , slot -level.

        if (levelGO != null)
        {
            // Teacher animals show no level badge; all other invite types show it.
            if(animalStat.baseStat.animalInviteType == AnimalInviteType.teacher)
            {
                levelGO.SetActive(false);

            }
            else
            {
                levelGO.SetActive(true);

            }
           
        }

        if (level != null)
        {
            level.text = animalStat.data.animalLevel.ToString();
        }
        if (animalName != null)
        {
            animalName.text = animalStat.data.animalName;
        }
        if (thumnail != null)
        {
            thumnail.sprite = animalThumnailSpriteList.get(animalStat.data.animalType.ToString());
        }
  


    }

    public void SetThumnailSlotBtn(UnityAction<AnimalStat> OnlockBtnClicked, AnimalStat animalStat)
    {
        thumnailBtn.onClick.RemoveAllListeners();
        // The lambda captures animalStat, so the click reports the stat given at setup time.
        thumnailBtn.onClick.AddListener(() => { OnlockBtnClicked(animalStat); });
    }


    public void SetLockSlot(UnityAction<int> OnlockBtnClicked, int slotNum)
    {
        // The empty face stays on under the lock and buy faces; only the main face is hidden.
        emptySlot.SetActive(true);
        mainSlot.SetActive(false);
        lockSlot.SetActive(true);
        buySlot.SetActive(false);

        lockBtn.onClick.RemoveAllListeners();
        lockBtn.onClick.AddListener(() => { OnlockBtnClicked(slotNum); });
    }
    /// <summary>
    /// With no callback, the empty button keeps whatever listeners it already had.
    /// </summary>
    public void SetEmptySlot(UnityAction OnlockBtnClicked = null)
    {
        if (OnlockBtnClicked != null)
        {
            emptyBtn.onClick.RemoveAllListeners();
            emptyBtn.onClick.AddListener(() => { OnlockBtnClicked(); });
        }

        emptySlot.SetActive(true);
        mainSlot.SetActive(false);
        lockSlot.SetActive(false);
        buySlot.SetActive(false);
    }

    public void SetBuySlot(ResourceType resourceType , int price , UnityAction<int> OnlockBtnClicked, int slotNum)
    {
        emptySlot.SetActive(true);
        mainSlot.SetActive(false);
        lockSlot.SetActive(false);
        buySlot.SetActive(true);
        // The icon is looked up by the resource type's enum name.
        resourceTypeIcon.sprite = resourceIconList.get(resourceType.ToString());
        priceText.text = price.ToString();
        buyBtn.onClick.RemoveAllListeners();
        buyBtn.onClick.AddListener(() => { OnlockBtnClicked(slotNum); });
    }
}

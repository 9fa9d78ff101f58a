/*
 * Shows either a filled slot with an animal's level, name and thumbnail or an empty placeholder.
 * Every referenced UI piece is optional and is skipped when unassigned, so the script works on
 * prefabs that leave some fields out.
 */
using UnityEngine;
using UnityEngine.UI;
public class ExploreLockAnimalSlot : MonoBehaviour
{
    public Text level;
    public Text animalName;

    public Image thumnail;


    public ScriptableObjectSpriteList animalThumnailSpriteList;

    public GameObject mainSlot;
    public GameObject emptySlot;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SetSlot(AnimalSaveData animalSaveData)
    {
        if (emptySlot != null)
        {
            emptySlot.SetActive(false);
        }

        if (mainSlot != null)
        {
            mainSlot.SetActive(true);
        }

        if (level != null)
        {
            level.text = animalSaveData.animalLevel.ToString();
        }

        if (animalName != null)
        {
            animalName.text = animalSaveData.animalName;
        }

        if (thumnail != null)
        {
            // The thumbnail key is the animal type's enum name.
            thumnail.sprite = animalThumnailSpriteList.get(animalSaveData.animalType.ToString());
        }
    }

    /// <summary>
    /// Only the two panels are toggled; the texts and thumbnail keep their old values inside the
    /// hidden main panel.
    /// </summary>
    public void SetEmpty()
    {
        if (emptySlot != null)
        {
            emptySlot.SetActive(true);
        }

        if (mainSlot != null)
        {
            mainSlot.SetActive(false);
        }
    }


}

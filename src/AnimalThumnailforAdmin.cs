/*
 * Admin thumbnail that shows an animal's sprite and enum name. On click it spawns that animal into
 * the current cage through CageManager, with either the normal or the teacher invite type.
 */
using UnityEngine;
using UnityEngine.UI;
using ES2Save.Demo;



public class AnimalThumnailforAdmin : MonoBehaviour {
    public Image animalThumnail;
    public ScriptableObjectSpriteList animalThumnailList;
    public Text animalName;
    public Button button;
    AnimalType animalType;
    /// <summary>
    /// Listeners are added without clearing, so a second SetSlot on the same button adds another
    /// spawn per click. Any other invite type adds no listener.
    /// </summary>
    public void SetSlot(AnimalType animalType  , AnimalInviteType inviteType)
    {
        this.animalType = animalType;
        animalThumnail.sprite = animalThumnailList.get(animalType.ToString());
        animalName.text = animalType.ToString();
        button.enabled = true;

        if (inviteType == AnimalInviteType.normal)
        {
            button.onClick.AddListener(SpawnAnimal_normal);


        }
        else if (inviteType == AnimalInviteType.teacher)
        {
            button.onClick.AddListener(SpawnAnimal_teacher);


        }

    }


    //버튼으로 호출해서 조건을 검사하지않고 동물을 소환시키느 함수
    public void SpawnAnimal_normal()
    {
     
        // The cage index is read at click time, not when the slot was set.
        CageManager.instance.SpawnAnimalWithCageIndex( CageManager.instance.currentCageIndex, animalType, AnimalInviteType.normal);
    }


    public void SpawnAnimal_teacher()
    {
        CageManager.instance.SpawnAnimalWithCageIndex(CageManager.instance.currentCageIndex, animalType, AnimalInviteType.teacher);
    }

}

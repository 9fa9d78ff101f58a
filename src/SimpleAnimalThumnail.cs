/*
 * Shows an animal's thumbnail, looking up the sprite by the AnimalType enum name.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleAnimalThumnail : MonoBehaviour {
    public Image animalThumnail;
    public ScriptableObjectSpriteList animalThumnailList;

    public void SetSlot(AnimalType animalType) {
        animalThumnail.sprite = animalThumnailList.get(animalType.ToString());
    }
}

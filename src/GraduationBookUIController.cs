using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The graduation book: a slot per graduated animal, and a popup with one animal's details and
/// its achievements.
/// </summary>
public class GraduationBookUIController : MonoBehaviour
{
    public static GraduationBookUIController instance;

    public GameObject graduationBookWindow;
    public GameObject graduationAnimalSlotPrefab;
    public Transform graduationAnimalSlotParent;

    [Header("GraduationPopup")]
    public GameObject graduationPopup;
    public Text animalName;
    public Text level;
    public Text graduationMent;
    public GameObject achievementDescSlotPrefab;
    public Transform achievementDescSlotParent;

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
        if (TutorialManager.instance.IsLocked("graduationBookMenu"))
            return;
        graduationBookWindow.SetActive(true);

        TransformHelper.RemoveAllChild(graduationAnimalSlotParent);
        foreach (AnimalSaveData data in GraduationDataManager.instance.GetAllGraduatedAnimalList())
        {
            GameObject slot = (GameObject)Instantiate(graduationAnimalSlotPrefab);
            slot.transform.SetParent(graduationAnimalSlotParent);
            slot.transform.localScale = Vector3.one;
            slot.transform.localPosition = Vector3.zero;
            slot.GetComponent<GraduationAnimalSlot>().SetSlot(data);
        }
    }

    /// <summary>
    /// One line per AnimalCheckType: met achievements with their badge, the others as failed.
    /// </summary>
    public void Open_GraduationPopup(AnimalSaveData data)
    {
        graduationPopup.SetActive(true);

        animalName.text = data.animalName;
        level.text = data.animalLevel.ToString();
        graduationMent.text = data.animalRecord.gradurationMent;

        TransformHelper.RemoveAllChild(achievementDescSlotParent);
        for (int i = 0; i < System.Enum.GetNames(typeof(AnimalCheckType)).Length; i++)
        {
            AnimalCheckType type = (AnimalCheckType)i;
            int result = CheckCondition.CheckAnimalAchievement(data, type);

            GameObject slot = (GameObject)Instantiate(achievementDescSlotPrefab);
            slot.transform.SetParent(achievementDescSlotParent);
            slot.transform.localScale = Vector3.one;
            slot.transform.localPosition = Vector3.zero;
            slot.GetComponent<GraduationAchievementDescSlot>().Set(type, result, data, result >= 0);
        }
    }
}

/*
 * Shows the graduation book and lets the player invite a graduate back. Open rebuilds the graduate
 * slots and trophies from GraduationDataManager each time it runs. Open_GraduationPopup stores the
 * chosen animal in selectedGraduate, and OnClick_Invite reads that field, so the popup must be
 * opened before the invite button is used. Close hides the popup together with the book.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The graduation book: a trophy per animal type with its number of graduates, a slot per
/// graduated animal, and a popup with one animal's details and its achievements, from which the
/// graduate is invited back to the current garden with the day's letter.
/// </summary>
public class GraduationBookUIController : MonoBehaviour
{
    public static GraduationBookUIController instance;

    public GameObject graduationBookWindow;
    public GameObject graduationAnimalSlotPrefab;
    public Transform graduationAnimalSlotParent;
    public GameObject trophyPrefab;
    public Transform trophyParent;

    [Header("GraduationPopup")]
    public GameObject graduationPopup;
    public Text animalName;
    public Text level;
    public Text graduationMent;
    public GameObject achievementDescSlotPrefab;
    public Transform achievementDescSlotParent;

    /// <summary>
    /// Set only by Open_GraduationPopup and null until then; OnClick_Invite acts on it.
    /// </summary>
    AnimalSaveData selectedGraduate;

    /// <summary>
    /// The first instance becomes the singleton; a later duplicate destroys only this component,
    /// not its GameObject.
    /// </summary>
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
        // While the tutorial keeps the menu locked, nothing opens and no slots are built.
        if (TutorialManager.instance.IsLocked("graduationBookMenu"))
            return;
        graduationBookWindow.SetActive(true);

        // Old slots are cleared first so that opening the book again does not duplicate them.
        TransformHelper.RemoveAllChild(graduationAnimalSlotParent);
        foreach (AnimalSaveData data in GraduationDataManager.instance.GetAllGraduatedAnimalList())
        {
            GameObject slot = (GameObject)Instantiate(graduationAnimalSlotPrefab);
            slot.transform.SetParent(graduationAnimalSlotParent);
            slot.transform.localScale = Vector3.one;
            slot.transform.localPosition = Vector3.zero;
            slot.GetComponent<GraduationAnimalSlot>().SetSlot(data);
        }

        // The dictionary is read only after this update runs, so the trophies use the fresh
        // counts.
        GraduationDataManager.instance.UpdateGraduatedAnimalDic();
        TransformHelper.RemoveAllChild(trophyParent);
        foreach (KeyValuePair<AnimalType, int> graduated in GraduationDataManager.instance.graduatedAnimalDic)
        {
            // Animal types with no graduates get no trophy.
            if (graduated.Value > 0)
            {
                GameObject trophy = (GameObject)Instantiate(trophyPrefab);
                trophy.transform.SetParent(trophyParent);
                trophy.transform.localScale = Vector3.one;
                trophy.GetComponent<GraduationTrophyNameTag>().Set(graduated.Key, graduated.Value);
            }
        }
    }

    public void Close()
    {
        // The popup is hidden as well, so reopening the book never shows the previous graduate's
        // popup.
        graduationPopup.SetActive(false);
        graduationBookWindow.SetActive(false);
    }

    /// <summary>
    /// One line per AnimalCheckType: met achievements with their badge, the others as failed.
    /// </summary>
    public void Open_GraduationPopup(AnimalSaveData data)
    {
        graduationPopup.SetActive(true);
        selectedGraduate = data;

        animalName.text = data.animalName;
        level.text = data.animalLevel.ToString();
        graduationMent.text = data.animalRecord.gradurationMent;

        TransformHelper.RemoveAllChild(achievementDescSlotParent);
        // Casting i to AnimalCheckType assumes the enum values run from 0 without gaps.
        for (int i = 0; i < System.Enum.GetNames(typeof(AnimalCheckType)).Length; i++)
        {
            AnimalCheckType type = (AnimalCheckType)i;
            int result = CheckCondition.CheckAnimalAchievement(data, type);

            GameObject slot = (GameObject)Instantiate(achievementDescSlotPrefab);
            slot.transform.SetParent(achievementDescSlotParent);
            slot.transform.localScale = Vector3.one;
            slot.transform.localPosition = Vector3.zero;
            // A result of 0 or more counts as met; a negative result marks the line failed.
            slot.GetComponent<GraduationAchievementDescSlot>().Set(type, result, data, result >= 0);
        }
    }

    /// <summary>
    /// A graduate already visiting the garden is not invited again, and one letter a day invites.
    /// </summary>
    public void OnClick_Invite()
    {
        // This check runs before UseTicket, so no letter is spent on a graduate who is already
        // visiting.
        if (CageManager.instance.CheckHasSameInvitedAnimal(selectedGraduate))
        {
            msgPopupUIController.instance.open(TextHelper.GetText("graduate_alreadyInvited"));
            return;
        }
        if (!TicketManager.instance.adsTicketData["LetterFromGraduate"].UseTicket())
        {
            msgPopupUIController.instance.open(TextHelper.GetText("graduate_noLetter"));
            return;
        }
        CageManager.instance.StartInviteGraduatedAnimalSpawnEvent(selectedGraduate);
        Close();
    }
}

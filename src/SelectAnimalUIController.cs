/*
 * Builds one thumbnail slot per garden animal, ordered by a score function picked from the sorting
 * type, and each slot's button hands its animal back to SelectAnimal as its index in animalList.
 * Picks toggle, so the count can fall as well as rise, and the callback fires as soon as the count
 * reaches selectNum. Contest mode differs only in the title and in copying the picked data to
 * ContestManager before that callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Picker of garden animals for an exploration or a contest. The animals are listed best first by
/// the given sorting, with that score shown when the caller's flag asks; once the asked number is
/// picked the picker closes and calls back. For a contest the picked animals' data go to
/// ContestManager.contestAnimalDatas.
/// </summary>
public class SelectAnimalUIController : MonoBehaviour
{
    public static SelectAnimalUIController instance;

    public GameObject selectAnimalUI;
    public Text titleText;
    public Text selectCountText;
    public Transform animalSlotParent;
    /// <summary>
    /// Carries AnimalThumnailSlotUI.
    /// </summary>
    public GameObject animalSlotPrefab;

    /// <summary>
    /// Holds the picks in click order; each Open clears it.
    /// </summary>
    [HideInInspector]
    public List<AnimalStat> selectedAnimal = new List<AnimalStat>();

    private List<AnimalStat> animalList = new List<AnimalStat>();
    private int selectNum;
    private Action onSelected;
    private bool contestMode;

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

    public void OpenContestMode(int selectNum, Action onSelected, AnimalSortingType sortingType, bool flag, ContestType contestType, int contestLevel)
    {
        contestMode = true;
        // Joins three looked-up texts with spaces, for example level 2 of a weight contest gives
        // the texts of "CONTEST_LEVEL_2", "weight" and "contest".
        titleText.text = TextHelper.GetText("CONTEST_LEVEL_" + contestLevel) + " " + TextHelper.GetText(contestType.ToString()) + " " + TextHelper.GetText("contest");
        Open(selectNum, onSelected, sortingType, flag);
    }

    public void openNormalMode(int selectNum, Action onSelected, AnimalSortingType sortingType, bool flag)
    {
        contestMode = false;
        titleText.text = TextHelper.GetText("selectAnimal");
        Open(selectNum, onSelected, sortingType, flag);
    }

    void Open(int selectNum, Action onSelected, AnimalSortingType sortingType, bool showScore)
    {
        this.selectNum = selectNum;
        this.onSelected = onSelected;
        selectedAnimal.Clear();
        // The same function orders the list and fills the shown score, so the numbers on screen
        // always match the order.
        Func<AnimalStat, float> score = SortingScore(sortingType);
        animalList = CageManager.instance.GetAllCageNormalAnimalStats().OrderByDescending(score).ToList();

        // Slots left from an earlier opening are removed before the new ones are made.
        TransformHelper.RemoveAllChild(animalSlotParent);
        foreach (AnimalStat animalStat in animalList)
        {
            GameObject slotGO = Instantiate(animalSlotPrefab);
            slotGO.transform.SetParent(animalSlotParent);
            slotGO.transform.localScale = Vector3.one;
            AnimalThumnailSlotUI slot = slotGO.GetComponent<AnimalThumnailSlotUI>();
            slot.SetSlot(animalStat);
            // The index is found in animalList when the button is clicked, not when the slot is
            // made.
            slot.SetThumnailSlotBtn(stat => SelectAnimal(animalList.IndexOf(stat)), animalStat);
            slot.infoText.text = showScore ? score(animalStat).ToString("0.#") : string.Empty;
        }

        UpdateSelectCount();
        selectAnimalUI.SetActive(true);
    }

    Func<AnimalStat, float> SortingScore(AnimalSortingType sortingType)
    {
        switch (sortingType)
        {
            case AnimalSortingType.inventSkill:
                return animal => animal.data.inventScore;
            case AnimalSortingType.weight:
                return animal => animal.data.weight;
            case AnimalSortingType.dateScore:
                return animal => animal.data.loveScore;
            case AnimalSortingType.gagSkill:
                return animal => animal.data.gagScore;
            default:
                // Any sorting type not listed above ranks by animal level.
                return animal => animal.data.animalLevel;
        }
    }

    /// <summary>
    /// Picks the listed animal at index, or puts it back if already picked. The last pick needed
    /// closes the picker and calls back.
    /// </summary>
    public void SelectAnimal(int index)
    {
        AnimalStat animalStat = animalList[index];
        if (selectedAnimal.Contains(animalStat))
        {
            selectedAnimal.Remove(animalStat);
        }
        else
        {
            selectedAnimal.Add(animalStat);
        }
        UpdateSelectCount();

        // With selectNum 3, picking A, B, A again, C and then D gives counts 1, 2, 1, 2, 3, and
        // only the last click closes; with selectNum 0 the very first click closes.
        if (selectedAnimal.Count >= selectNum)
        {
            Close();
            if (contestMode)
            {
                // Set before onSelected runs, so the callback already finds the picked animals'
                // data, as a new list apart from selectedAnimal.
                ContestManager.instance.contestAnimalDatas = selectedAnimal.Select(animal => animal.data).ToList();
            }
            onSelected();
        }
    }

    void UpdateSelectCount()
    {
        selectCountText.text = selectedAnimal.Count + "/" + selectNum;
    }

    public void Close()
    {
        selectAnimalUI.SetActive(false);
    }
}

/*
 * Builds the music-box window's slot list and keeps the marked slot in step with MusicBoxManager.
 * Open rebuilds every slot: one "Random" slot, then one per entry of musicList, each locked while
 * the music-box level is below its open level. ItemSelected writes the choice to
 * MusicBoxManager.selectedMusic and plays it. Refresh then marks the slot whose name matches.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The music-box window: a "Random" slot and one slot per track of MusicBoxManager.musicList.
/// </summary>
public class MusicBoxUIController : MonoBehaviour
{
    public static MusicBoxUIController instance;

    public GameObject musicBoxUI;
    public Transform musicListParent;
    public GameObject musicListSlotPrefab;

    public string selectedItemName = "Random";

    List<MusicListSlot> slots = new List<MusicListSlot>();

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
        // A tutorial-locked music box returns before the window shows or any slot is built.
        if (TutorialManager.instance.IsLocked("musicBox"))
            return;
        musicBoxUI.SetActive(true);
        // Starts from the manager's stored choice, so the marked slot matches what is playing.
        selectedItemName = MusicBoxManager.instance.selectedMusic;

        // The child objects and the list are both cleared so that reopening does not stack a
        // second set of slots.
        TransformHelper.RemoveAllChild(musicListParent);
        slots.Clear();
        AddSlot("Random", 0);
        // Track i opens at music-box level i.
        for (int i = 0; i < MusicBoxManager.instance.musicList.Length; i++)
        {
            AddSlot(MusicBoxManager.instance.musicList[i], i);
        }
        Refresh();
    }

    void AddSlot(string name, int openLevel)
    {
        GameObject slotObj = Instantiate(musicListSlotPrefab);
        slotObj.transform.SetParent(musicListParent);
        MusicListSlot slot = slotObj.GetComponent<MusicListSlot>();
        slot.Set(name, openLevel);
        // Example with the default three tracks at level 1: Random (0), BGM_garden01 (0) and
        // BGM_garden02 (1) are open, and BGM_garden03 (2) is locked.
        slot.SetLock((int)MusicBoxManager.instance.musicBoxLevel < openLevel);
        slots.Add(slot);
    }

    /// <summary>
    /// Plays the chosen track at once and keeps it as the garden music.
    /// </summary>
    public void ItemSelected(string name)
    {
        selectedItemName = name;
        MusicBoxManager.instance.selectedMusic = name;
        MusicBoxManager.instance.PlayBGM();
        Refresh();
    }

    void Refresh()
    {
        foreach (MusicListSlot slot in slots)
        {
            // Only the slot whose slotName equals the selection is switched on.
            slot.SetOn(slot.slotName == selectedItemName);
            slot.UpdateTitleName();
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Locks a menu button while TutorialManager.MenuOpenDataDictionary[menuKey] is locked. It applies
/// itself when enabled, and TutorialManager.UpdateTutorialLocks re-applies every lock in the scene.
/// </summary>
public class TutorialLock : MonoBehaviour
{
    public string menuKey;
    public Button button;
    /// <summary>
    /// Shown while locked.
    /// </summary>
    public GameObject lockGO;

    void OnEnable()
    {
        Apply();
    }

    /// <summary>
    /// Applies again for a lock whose menuKey was set after it was enabled.
    /// </summary>
    void Start()
    {
        Apply();
    }

    public void Apply()
    {
        if (TutorialManager.instance == null || string.IsNullOrEmpty(menuKey))
            return;

        // A key missing from the dictionary counts as unlocked.
        MenuOpenData menuOpenData;
        bool locked = TutorialManager.instance.MenuOpenDataDictionary.TryGetValue(menuKey, out menuOpenData) && menuOpenData.isLocked;

        button.interactable = !locked;
        lockGO.SetActive(locked);
    }
}

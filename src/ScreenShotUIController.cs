using UnityEngine;

/// <summary>
/// The screenshot decoration window: a row per decoration of ScreenShotItemTable, and the
/// decorations placed on the picture. Share hands the picture to the platform.
/// </summary>
public class ScreenShotUIController : MonoBehaviour
{
    public static ScreenShotUIController instance;

    public GameObject screenShotUI;
    public Transform itemSlotParent;
    public GameObject itemSlotPrefab;

    [Header("Decoration")]
    public Transform decoParent;
    public GameObject decoSlotPrefab;
    public ScriptableObjectSpriteList decoSpriteList;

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
        if (TutorialManager.instance.IsLocked("screenshotMenu"))
            return;
        screenShotUI.SetActive(true);

        TransformHelper.RemoveAllChild(itemSlotParent);
        foreach (var item in GameDataManager.Instance.gameData.ScreenShotItemTable)
        {
            GameObject slot = Instantiate(itemSlotPrefab, itemSlotParent);
            slot.GetComponent<ScreenShotItemSlotUI>().SetData(item.Value);
        }
    }

    /// <summary>
    /// Closing takes the placed decorations off the picture.
    /// </summary>
    public void Close()
    {
        TransformHelper.RemoveAllChild(decoParent);
        screenShotUI.SetActive(false);
    }

    /// <summary>
    /// Places one more copy of an owned decoration on the picture.
    /// </summary>
    public void ItemSelected(ScreenShotItemData data)
    {
        GameObject deco = Instantiate(decoSlotPrefab, decoParent);
        deco.GetComponent<ScreenShotDecoSlot>().Set(decoSpriteList.get(data.key));
    }

    public void Share()
    {
        PlatformScreenshot.ShareScreenShot();
    }
}

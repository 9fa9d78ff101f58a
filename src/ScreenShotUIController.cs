using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screenshot decoration window: a row per decoration of ScreenShotItemTable, the picture in
/// its frame, and the decorations placed on the picture, each with its handle to move, turn,
/// size and remove it. Share hands the picture to the platform.
/// </summary>
public class ScreenShotUIController : MonoBehaviour
{
    public static ScreenShotUIController instance;

    public GameObject screenShotUI;
    public Transform itemSlotParent;
    public GameObject itemSlotPrefab;

    public FrameManufulateUI frameManufulateUI;
    public Image frameImage;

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
        frameManufulateUI.SetDefault();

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
    /// An owned frame goes round the picture; an owned decoration is placed once more on it.
    /// </summary>
    public void ItemSelected(ScreenShotItemData data)
    {
        if (data.type == screenshotUITabType.frame)
        {
            frameImage.sprite = decoSpriteList.get(data.key);
            return;
        }
        GameObject deco = Instantiate(decoSlotPrefab, decoParent);
        deco.GetComponent<ScreenShotDecoSlot>().Set(decoSpriteList.get(data.key));
    }

    public void Share()
    {
        PlatformScreenshot.ShareScreenShot();
    }
}

using UnityEngine;

/// <summary>
/// The sub menu of the main UI: its meal, snack, gift and letter tabs open the item-select drop
/// UI, and its inventory tab the inventory, once the tutorial has unlocked them. Any popup that
/// opens closes it.
/// </summary>
public class SubMenuUIController : MonoBehaviour
{
    public static SubMenuUIController instance;

    public GameObject subMenuUI;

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
        subMenuUI.SetActive(true);
    }

    public void Close()
    {
        subMenuUI.SetActive(false);
    }

    public void OnClick_Meal()
    {
        if (!TutorialManager.instance.IsLocked("submenu_meal"))
            ItemSelectDropUIController.instance.Open(ItemType.meal);
    }

    public void OnClick_Snack()
    {
        if (!TutorialManager.instance.IsLocked("submenu_snack"))
            ItemSelectDropUIController.instance.Open(ItemType.snack);
    }

    public void OnClick_Gift()
    {
        if (!TutorialManager.instance.IsLocked("submenu_gift"))
            ItemSelectDropUIController.instance.Open(ItemType.gift);
    }

    public void OnClick_Letter()
    {
        if (!TutorialManager.instance.IsLocked("submenu_letter"))
            ItemSelectDropUIController.instance.OpenLetter();
    }

    public void OnClick_Inven()
    {
        if (!TutorialManager.instance.IsLocked("submenu_inven"))
            InventoryUIController.instance.Open();
    }
}

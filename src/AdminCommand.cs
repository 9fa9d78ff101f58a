using UnityEngine;

/// <summary>
/// Holds the admin button of the main UI. It stays hidden until the debug panel's OpenAdmin
/// shows it; it opens the admin panel, a spawn button per animal type.
/// </summary>
public class AdminCommand : MonoBehaviour
{
    public static AdminCommand instance;

    public GameObject adminBtn;
    public GameObject adminPanel;
    public GameObject adminSlotPrefab;
    public Transform adminSlotParent;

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
        adminBtn.SetActive(false);
        adminPanel.SetActive(false);
    }

    /// <summary>
    /// Teacher types spawn as teachers, the others as garden animals.
    /// </summary>
    public void OnClick_AdminBtn()
    {
        adminPanel.SetActive(true);
        TransformHelper.RemoveAllChild(adminSlotParent);
        foreach (AnimalType animalType in System.Enum.GetValues(typeof(AnimalType)))
        {
            GameObject slot = (GameObject)Instantiate(adminSlotPrefab);
            slot.transform.SetParent(adminSlotParent);
            slot.transform.localScale = Vector3.one;
            slot.GetComponent<AnimalThumnailforAdmin>().SetSlot(animalType,
                TeacherManager.instance.isTeacherAnimal(animalType) ? AnimalInviteType.teacher : AnimalInviteType.normal);
        }
    }

    public void SetAdminBtn(bool on)
    {
        adminBtn.SetActive(on);
    }
}

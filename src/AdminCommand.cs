using UnityEngine;

/// <summary>
/// Holds the admin button of the main UI. It stays hidden until the debug panel's OpenAdmin
/// shows it.
/// </summary>
public class AdminCommand : MonoBehaviour
{
    public static AdminCommand instance;

    public GameObject adminBtn;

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

    public void SetAdminBtn(bool on)
    {
        adminBtn.SetActive(on);
    }
}

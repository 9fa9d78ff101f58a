using UnityEngine;

/// <summary>
/// The sub menu of the main UI. Any popup that opens closes it.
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
}

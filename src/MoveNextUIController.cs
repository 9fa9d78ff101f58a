using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The "tap to continue" prompt of the contest scenes, shown while a contest waits for a tap.
/// </summary>
public class MoveNextUIController : MonoBehaviour
{
    public static MoveNextUIController instance;

    public GameObject moveNextUI;
    public Button moveNextBtn;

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
        moveNextUI.SetActive(true);
    }

    public void Close()
    {
        moveNextUI.SetActive(false);
    }

    public void AddBtnListener(UnityAction action)
    {
        moveNextBtn.onClick.AddListener(action);
    }
}

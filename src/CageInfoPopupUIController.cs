using UnityEngine;

/// <summary>
/// The garden info popup, with the garden's env-object slots and the garden purchase.
/// </summary>
public class CageInfoPopupUIController : MonoBehaviour
{
    public static CageInfoPopupUIController instance;

    public GameObject cageInfoPopup;
    public GameObject buyEnvObjSlotAlam;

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

    public void Close()
    {
        cageInfoPopup.SetActive(false);
    }

    public void SetBuyEnvObjSlotAlam(bool on)
    {
        buyEnvObjSlotAlam.SetActive(on);
    }

    /// <summary>
    /// An empty slot was tapped: the decoration catalogue opens to pick what goes in it.
    /// </summary>
    public void buyEnvObject()
    {
        Close();
        EnvObjectBookUIController.instance.Open();
    }
}

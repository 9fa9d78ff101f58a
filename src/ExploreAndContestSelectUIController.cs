using UnityEngine;

/// <summary>
/// The outer window holding the explore field list and the contest level list. It is closed before
/// the animal picker opens, and closing it twice does no harm.
/// </summary>
public class ExploreAndContestSelectUIController : MonoBehaviour
{
    public static ExploreAndContestSelectUIController instance;

    public GameObject selectWindowUI;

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

    public void close()
    {
        selectWindowUI.SetActive(false);
    }
}

/*
 * Shows a notice effect while the current cage is not active. It refreshes on start and whenever
 * CageManager raises CageMoveGuideEvent while this object is enabled.
 */
using UnityEngine;

public class CageMoveBtnGuide : MonoBehaviour {
    public GameObject noticeFX;

    void OnEnable()
    {
        CageManager.CageMoveGuideEvent += Refresh;

    }

    void OnDisable()
    {
        // Unsubscribing on disable keeps the static event from calling into a disabled or
        // destroyed object.
        CageManager.CageMoveGuideEvent -= Refresh;
    }

    // Use this for initialization
    void Start () {
        Refresh();
    }

	void Refresh()
    {
        noticeFX.SetActive(!CageManager.instance.GetCurrentCage().isActiveCage);
    }
}

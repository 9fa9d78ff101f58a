/*
 * Hides every object in switchObjects while this component is enabled and shows them all again
 * when it is disabled.
 */
using UnityEngine;

public class ObjectSwitch : MonoBehaviour
{
    public GameObject[] switchObjects;
    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        foreach (var item in switchObjects)
        {
            item.SetActive(false);
        }
    }

    private void OnDisable()
    {
        foreach (var item in switchObjects)
        {
            item.SetActive(true);
        }
    }
}

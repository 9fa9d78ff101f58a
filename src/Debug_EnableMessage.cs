/*
 * Logs the GameObject's name each time this component is enabled or disabled.
 */
using UnityEngine;

public class Debug_EnableMessage : MonoBehaviour
{
    public void OnEnable()
    {
        Debug.Log("Enable: " + gameObject.name);
    }

    public void OnDisable()
    {
        Debug.Log("Disable: " + gameObject.name);
    }
}

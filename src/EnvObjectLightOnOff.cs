/*
 * Keeps a light under the static dance-time events only while this component is enabled, and
 * starts the light switched off in Awake.
 */
using UnityEngine;

//환경오브젝트에 DanceTime 이벤트에 따라서 Light를 Enable 또는 Disable 시킨다.
public class EnvObjectLightOnOff : MonoBehaviour
{
    public GameObject lightGO;

    private void Awake()
    {
        lightGO.SetActive(false);
    }

    void OnEnable()
    {
        DanceTimeManager.dancetimeStartEvent += LightOn;
        DanceTimeManager.dancetimeEndEvent += LightOff;
    }

    void OnDisable()
    {
        // Unsubscribing must mirror OnEnable, or the static events would keep a reference to this
        // disabled component.
        DanceTimeManager.dancetimeStartEvent -= LightOn;
        DanceTimeManager.dancetimeEndEvent -= LightOff;
    }
    void LightOn()
    {
        lightGO.SetActive(true);
    }


    void LightOff()
    {
        lightGO.SetActive(false);
    }

    



}

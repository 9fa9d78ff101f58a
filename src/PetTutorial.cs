/*
 * Shows the pet tutorial object only when TutorialManager allows it and touch mode is normal.
 * While this component is enabled, the object is hidden whenever touch mode changes to anything
 * else.
 */
using UnityEngine;

/// <summary>
/// 펫 키우기 튜토리얼.
/// </summary>
public class PetTutorial : MonoBehaviour {

    public GameObject PetTutorialGO;

	// Use this for initialization
	void OnEnable () {
        InputManager.touchModeEvent += OnTouchMode;
    }

    void OnDisable()
    {
        InputManager.touchModeEvent -= OnTouchMode;
    }

    void Awake()
    {
        PetTutorialGO.SetActive(false);
    }

    public void StartTutorial()
    {
        //펫 키우기가 가능하면, 펫 튜토리얼 진행,
        if (TutorialManager.instance.IsPetTutorialEnable() && InputManager.touchMode == TouchMode.normal)
        {
            PetTutorialGO.SetActive(true);
        }
    }

    public void EndTutorial()
    {
        PetTutorialGO.SetActive(false);
    }


    /// <summary>
    /// Only leaving normal mode hides the object; returning to normal does not reopen it, which
    /// needs another StartTutorial call.
    /// </summary>
    void OnTouchMode(TouchMode touchmode)
    {
        if (touchmode != TouchMode.normal)
        {
            PetTutorialGO.SetActive(false); 
        }
    }
}

using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The UI and effects every animal carries (root of "CH/animalCommonPrefab", a child of the
/// animal): emoticon bubble, pet tutorial, talk balloon, name plate, selection circle, floating
/// texts and FX.
/// </summary>
public class AnimalCommonObjectHolder : MonoBehaviour
{
    public enum UI_position
    {
        top,
        bottom,
    }

    public EmoticonUI emoticonUI;
    public PetTutorial petTutorial;
    public TalkBalloonUI talkBalloonUI;
    public NamePlateUI namePlateUI;
    public WorldRewardUI worldRewardUI;
    public GameObject TouchTutorial;
    public SelectedCircleUI selectedCircleUI;

    [Header("FX")]
    public Transform fxTopPosition;
    /// <summary>
    /// FX prefabs by name ("HappyBuf", "UnHappyBuf").
    /// </summary>
    public ScriptableObjectGameObjectList fxList;

    [Header("FloatingUI")]
    public GameObject floatingUI_top;
    public Text floatingText_top;
    public Text floatingSubText_top;
    public GameObject floatingUI_bottom;
    public Text floatingText_bottom;
    public Text floatingSubText_bottom;

    static float FLOATING_UI_TIME = 1.5f;
    IEnumerator hideTopCoroutine;
    IEnumerator hideBottomCoroutine;

    void Awake()
    {
        TouchTutorial.SetActive(false);
        floatingUI_top.SetActive(false);
        floatingUI_bottom.SetActive(false);
    }

    /// <summary>
    /// Places a copy of the named FX above the animal. The caller destroys it.
    /// </summary>
    public GameObject RenderFx_top(string fxName)
    {
        GameObject fx = Instantiate(fxList.get(fxName), fxTopPosition.position, Quaternion.identity);
        fx.transform.SetParent(fxTopPosition);
        return fx;
    }

    public void Render_FloatingUI(UI_position position, string text)
    {
        Render_FloatingUI(position, text, string.Empty);
    }

    /// <summary>
    /// Shows the text (and a second line) above or below the animal for FLOATING_UI_TIME seconds. A
    /// new text at the same place replaces the one showing.
    /// </summary>
    public void Render_FloatingUI(UI_position position, string text, string subText)
    {
        if (position == UI_position.top)
        {
            floatingText_top.text = text;
            floatingSubText_top.text = subText;
            if (hideTopCoroutine != null)
                StopCoroutine(hideTopCoroutine);
            hideTopCoroutine = ShowFloatingUI(floatingUI_top);
            StartCoroutine(hideTopCoroutine);
        }
        else
        {
            floatingText_bottom.text = text;
            floatingSubText_bottom.text = subText;
            if (hideBottomCoroutine != null)
                StopCoroutine(hideBottomCoroutine);
            hideBottomCoroutine = ShowFloatingUI(floatingUI_bottom);
            StartCoroutine(hideBottomCoroutine);
        }
    }

    IEnumerator ShowFloatingUI(GameObject floatingUI)
    {
        floatingUI.SetActive(true);
        yield return new WaitForSeconds(FLOATING_UI_TIME);
        floatingUI.SetActive(false);
    }
}

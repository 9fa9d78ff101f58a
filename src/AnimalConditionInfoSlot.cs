/*
 * Sets up a condition row: InitSlot always shows the environment icon and the localized title for
 * the condition type, then returns its slider for the caller to drive.
 */
using UnityEngine;
using UnityEngine.UI;
public class AnimalConditionInfoSlot : MonoBehaviour {
    public Text titleText;
    public Image typeIcon;
    public Text happyPoint;
    public Sprite eat;
    public Sprite pet;
    public Sprite env;
    public ColorSliderUI sliderUI;
    public enum AnimalConditionType
    {
        environment

    };


    // Use this for initialization

    public ColorSliderUI InitSlot(AnimalConditionType conditionType)
    {
        // Every condition type gets the env sprite here; eat and pet are not used by this code.
        typeIcon.sprite = env;
        titleText.text = TextHelper.GetText(conditionType.ToString());
        return sliderUI;


    }




    public void SetSlot()
    {



    }

    // Update is called once per frame
    void Update () {
	
	}
}

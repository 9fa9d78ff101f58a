/*
 * Shows one costume part in a slot. SetPartSlotUI spawns and tints the part's prefab under a
 * parent when the count is positive, shows a question mark otherwise, and writes a count above
 * one. The action button and stat bonus start hidden in Awake and appear only when their setters
 * are called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CostumePartSlotUI : MonoBehaviour
{
    public Text numText;
    public Transform partTrasfomParent;
    public ScriptableObjectGameObjectList costumePartsGOList;

    public Image SlotBG;
    public Text questionMark;

    public GameObject statBonusGO;
    public Image statImage;
    public ScriptableObjectSpriteList statIconList;
    public Text bonusStatText;

    public GameObject actionBtnGO;
    public Button actionBtn;
    string costumePartNameAndColorIndex;


    void Awake()
    {
        if (actionBtnGO != null)
        {
            actionBtnGO.SetActive(false);
        }
        if (statBonusGO != null)
        {
            statBonusGO.SetActive(false);
        }

    }

    public void SetActionBtn(string costumePartNameAndColorIndex, UnityAction<string> onClick)
    {
        this.costumePartNameAndColorIndex = costumePartNameAndColorIndex;
        actionBtnGO.SetActive(true);
        actionBtn.onClick.RemoveAllListeners();
        // The click passes back the part name and color index string given here.
        actionBtn.onClick.AddListener(() => { onClick(costumePartNameAndColorIndex); });
    }

    public void SetStatBonus(string statBonusType, float statbonusNum)
    {
        statBonusGO.SetActive(true);
        statImage.sprite = statIconList.get(statBonusType);
        // "F1" keeps one decimal; for example, 2.5 becomes "+2.5".
        bonusStatText.text = "+" + statbonusNum.ToString("F1");
    }

    public void SetPartSlotUI(string key, int num, string colorcode)
    {
        if (num > 0)
        {
            // Each call with a positive count adds a new instance under the parent; earlier
            // children are not removed here.
            GameObject go = costumePartsGOList.get(key) as GameObject;
            GameObject instance = Instantiate(go);
            // SetParent without a second argument keeps world values, so the local scale, rotation
            // and position are reset right after to sit at the parent's origin.
            instance.transform.SetParent(partTrasfomParent);
            instance.GetComponent<RectTransform>().localScale = Vector3.one;
            instance.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
            instance.GetComponent<RectTransform>().localPosition = Vector3.zero;
            var costumePartUI = instance.GetComponent<CostumePartUI>();
            costumePartUI.SetColor(colorcode);

            questionMark.enabled = false;
        }
        else
        {
            questionMark.enabled = true;
        }

        // Example: a count of 1 shows no text, while 3 shows "x3".
        if (num > 1)
        {
            numText.text = "x" + num.ToString();
        }
        else
        {
            numText.text = string.Empty;

        }
    }
}

/*
 * Draws one month tile of the yearly schedule: a season sticker, the month number, one small slot
 * per contest scheduled that month and a graduation slot when that month has one. Data comes from
 * ScheduleManager's monthlyScheduleData, indexed from zero. SetEnable switches between the
 * selected and disabled looks by toggling two sets of mask objects in opposite directions.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthScheduleUI : MonoBehaviour {

    public ScriptableObjectSpriteList seasonSticker;
    public Image monthImage;
    public Text monthText;

    public GameObject contestPrefab;
    public GameObject graduationPrefab;
    public Transform slotParant;
    public GameObject[] selectedMasks;
    public GameObject[] disableMasks;

    void Start ()
    {
    
	}

    /// <summary>
    /// monthIndex counts from zero, so it is shifted by one for the displayed number and for the
    /// season lookup. Index 0 shows "1".
    /// </summary>
    public void Set(int monthIndex)
    {
        // Old children are removed first, so calling Set again on a reused tile does not stack
        // slots.
        TransformHelper.RemoveAllChild(slotParant);
        monthImage.sprite = seasonSticker.get("seasonSticker_" + ScheduleManager.GetSeasonType(monthIndex + 1).ToString());
        monthText.text = (monthIndex + 1).ToString();
        foreach (ContestType type in ScheduleManager.instance.monthlyScheduleData[monthIndex].contestArray)
        {
            GameObject slot = (GameObject)Instantiate(contestPrefab);
            // SetParent keeps the world position by default, so the local scale, position and
            // rotation are reset afterwards to make each slot fit the layout parent.
            slot.transform.SetParent(slotParant);
            slot.transform.localScale = Vector3.one;
            slot.transform.localPosition = Vector3.zero;
            slot.transform.localRotation = Quaternion.identity;
            slot.GetComponent<ContestScheduleSlotSmall>().Set(type);
        }

        // The graduation slot always comes after every contest slot for the month.
        if (ScheduleManager.instance.monthlyScheduleData[monthIndex].graduation == true)
        {
            GameObject slot = (GameObject)Instantiate(graduationPrefab);
            slot.transform.SetParent(slotParant);
            slot.transform.localScale = Vector3.one;
            slot.transform.localPosition = Vector3.zero;
            slot.transform.localRotation = Quaternion.identity;
        }
    }

    public void SetEnable(bool enable)
    {
        // Enabled tiles hide every disable mask and show every selected mask. Disabled tiles do
        // the reverse.
        foreach (GameObject obj in disableMasks)
        {
            obj.SetActive(!enable);
        }

        foreach (GameObject obj in selectedMasks)
        {
            obj.SetActive(enable);
        }
    }

    public void SetActivites(int monthNum)
    {
        
    }



}

/*
 * One entry in the music box list. Clicking it selects the track by slotName, or, when locked,
 * shows the music box level needed to unlock it. The entry named "Random" also shows which song is
 * playing once random mode is the selected item. SetOn switches the record graphic between its on
 * and off objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicListSlot : MonoBehaviour
{
    [HideInInspector]
    public string slotName;
    public Text musicTitle;

    public Button btn;
    public GameObject recordOn;
    public GameObject recordOff;
    public GameObject lockGO;

    bool isLock;
    int openLevel;

    public void Set(string name, int openLevel)
    {
        this.openLevel = openLevel;
        this.slotName = name;

        UpdateTitleName();

        // Old listeners are cleared so a reused slot fires only one selection per click.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(OnBtnClicked);
    }

    public void UpdateTitleName()
    {
        if(slotName == "Random")
        {
            // Only the "Random" entry adds the current BGM name, and only while random is the
            // selected item. The title is refreshed only when UpdateTitleName is called.
            if (MusicBoxUIController.instance.selectedItemName == "Random")//랜덤 모드가 활성화 되면
            {
                musicTitle.text = "Random" + " (" + SoundManager.instance.GetCurrentBGMname() + ")";
            }
            else
            {
                musicTitle.text = slotName;
            }
        }
        else
        {
            musicTitle.text = slotName;
        }
    }

    public void OnBtnClicked()
    {
        if (!isLock)
        {
            MusicBoxUIController.instance.ItemSelected(slotName);
        }
        else
        {
           // A locked entry shows the music box level it needs, shown at this entry's position.
           LockConditionUIController.instance.OpenLockMode(CheckCondition.GetConditionText(CheckType.musicBoxLevel, openLevel.ToString()), transform.position);
        }
    }

    public void SetLock(bool setLock)
    {
        isLock = setLock;
        lockGO.SetActive(setLock);
    }

    public void SetOn(bool on)
    {
        recordOn.SetActive(on);
        recordOff.SetActive(!on);
    }
}

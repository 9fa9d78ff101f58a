/*
 * Button slot that calls the given callback with its slot number on click; each SetBtn call adds
 * one more listener.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CommonBtnSlot : MonoBehaviour {
    public Button button;
    // Use this for initialization
    void Start () {
	
	}
	
	public void SetBtn(UnityAction<int> OnBtnClicked,int slotNum)
    {
        button.onClick.AddListener(()=> { OnBtnClicked(slotNum); });
    }
}

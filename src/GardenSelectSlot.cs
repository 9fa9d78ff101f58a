/*
 * Shows one garden's name and image under the key "gardenName" plus its index, for example
 * "gardenName2", and locks the button unless CageManager marks that cage active; a click passes
 * the garden index to the given callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using EnumData;

public class GardenSelectSlot : MonoBehaviour {

	public ScriptableObjectSpriteList gardenImageSprites;
	public Image gardenImage;
	public Text gardenName;
	public GrayDisableButton btn;
	public GameObject lockGO;

	private UnityAction<int> onclickAction;
	private int gardenIndex;
	public void Set(int gardenIndex,UnityAction<int> onClick)
	{
		string imageName = ("gardenName" + gardenIndex.ToString());
		gardenName.text = TextHelper.GetText (imageName);
		gardenImage.sprite = gardenImageSprites.get (imageName);

		this.lockGO.SetActive (!CageManager.instance.CageArray [gardenIndex].isActiveCage);
		btn.interactable = CageManager.instance.CageArray [gardenIndex].isActiveCage;
		this.gardenIndex = gardenIndex;

		// The listener is added only for active gardens, so a locked slot never calls
		// onclickAction.
		if (CageManager.instance.CageArray [gardenIndex].isActiveCage == true)
		{
			onclickAction = onClick;
			btn.onClick.AddListener (OnClick_btn);
		}
	}

	public void OnClick_btn()
	{
		onclickAction.Invoke (gardenIndex);
	}
}

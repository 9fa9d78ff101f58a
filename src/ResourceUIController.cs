/*
 * Shows the player's gold, gems, account level, experience and garden name from ResourceManager,
 * and runs the garden rename flow. refreshUI copies the current values into the Text fields and
 * the slider. After the whole tutorial, renaming goes through a yes/no popup priced at
 * EDITNAME_GEM_COST gems; OpenEditNameUI then checks the balance before opening the name input
 * popup. Before that point, the menu lock either shows a lock notice or opens the input popup for
 * free. Both routes confirm through EditNameConfirm, which stores the name and raises
 * gardenNameChanged.
 */
using ES2Types;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ResourceUIController : MonoBehaviour {
	public static event Action gardenNameChanged;

	public static ResourceUIController instance;
	public Text goldText, accountLevelText, gardenNameText, gemText;
	public CounterSliderUI expSlider;
    private static int EDITNAME_GEM_COST=10;
	void Awake() {
		if (instance == null) {
			instance = this;
		}
		else if (instance != this) {
			Destroy(this);
		}
	}

	void Start() {
 		refreshUI();
	}

	public void refreshUI() {

		goldText.text =  (String) ResourceManager.instance.gold;
		accountLevelText.text = ResourceManager.instance.accountLevel.ToString();
        gemText.text = ResourceManager.instance.gem.ToString();
		// The slider gets the current experience and the experience returned for the current
		// level.
		expSlider.setSliderCount((int)ResourceManager.instance.accountLevelExp, ResourceManager.instance.getCurrnetAccountLevelExp ((int)ResourceManager.instance.accountLevel));
        gardenNameText.text = ResourceManager.instance.gardenName;
	}

    public void OpenUserLevelPopup() {
		int expNow = (int)ResourceManager.instance.accountLevelExp;
		int expNext = ResourceManager.instance.getCurrnetAccountLevelExp((int)ResourceManager.instance.accountLevel);

		// With expNow 30 and expNext 100 this shows "30/100" and a remainder of "70". The notice
		// is placed one unit right of and two units below the slider.
		LockConditionUIController.instance.OpenNoticeMode(TextHelper.GetText("gardenLevel"), TextHelper.GetText("ShowRemainUserExp", expNow + "/" + expNext, (expNext - expNow).ToString()),
			new Vector3(expSlider.transform.position.x+1, expSlider.transform.position.y-2, expSlider.transform.position.z) );
	}

    public void EditGardenName()
    {



        if (TutorialManager.instance.finished_wholeTutorial)
        {
            msgPopupUIController.instance.openYesNoResourcePopup(
                        TextHelper.GetText("NewName_start", EDITNAME_GEM_COST.ToString()), ResourceType.gem,
                        EDITNAME_GEM_COST, OpenEditNameUI, DoNothing);
          
        }
        else
        {
            // not open
            if (TutorialManager.instance.MenuOpenDataDictionary["editGardenName"].isLocked)
            {
                LockConditionUIController.instance.OpenLockMode(
                    TextHelper.GetText("editGardenNameLocked"), gardenNameText.transform.position);
            }
            else
            {
                msgPopupUIController.instance.OpenInputFieldPopup(TextHelper.GetText("NewName_edit"), ResourceManager.instance.gardenName,
           16, EditNameConfirm, DoNothing);
            }
            
        }
    }

    private void OpenEditNameUI()
    {
        // The balance is checked after the player says yes, before any input is taken.
        if (ResourceManager.instance.IsEnoughResource(ResourceType.gem, EDITNAME_GEM_COST))
        {
            msgPopupUIController.instance.OpenInputFieldPopup(TextHelper.GetText("NewName_edit"), ResourceManager.instance.gardenName,
            16, EditNameConfirm, DoNothing);
        }
        else
        {
            msgPopupUIController.instance.open(TextHelper.GetText("NotEnough_gem"));
        }
            

      

    }
    private void DoNothing()
    {

    }
    private void EditNameConfirm()
    {
        
        // Both rename routes end here; gems are spent only on the paid route, after the whole
        // tutorial.
        if (TutorialManager.instance.finished_wholeTutorial)
        {
            // Gems are spent only here, on confirm, so cancelling the input popup costs nothing.
            // The balance is not checked again at this point.
            ResourceManager.instance.SpendGem(EDITNAME_GEM_COST);
            Debug.Log("Gem_spend:EditGardenName " + EDITNAME_GEM_COST);
        }
        // Reads the entered name from the popup's shared input field, so this must run as that
        // popup's confirm callback while the field still holds the entry.
        ResourceManager.instance.gardenName = msgPopupUIController.instance.inputField.text;
        gardenNameText.text = ResourceManager.instance.gardenName;

        // The null check covers the case where nothing is subscribed, which would otherwise throw.
        if (gardenNameChanged != null) {
			gardenNameChanged();
		}
	}
}

/*
 * Drives animal care end to end by sending command strings through Program.Execute, the same path
 * a tap takes, and then reading the game's singletons and the fox's components directly. Each test
 * begins with RuleTests.StartNewGame, finds the fox as the single normal animal in the first cage,
 * and unlocks the sub menus it needs by clearing flags in TutorialManager's menu table. An item is
 * given in two steps: SelectItem turns on an item slot's toggle, then an AnimalController.OnTouch
 * tap delivers it to the fox. Static event handlers are added before the taps and removed after
 * them, and most tests end by requiring Host.Errors to be empty.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Animal care from the garden, as a user taps it: the sub menu tabs, a slot of the item-select
// drop UI, the drop on the fox (AnimalController.OnTouch), the emoticon, the info popup, pet mode.
public class AnimalCareTests
{
    /// <summary>
    /// Single throws unless the first cage holds exactly one normal animal, so every test depends
    /// on the new game having only the fox there.
    /// </summary>
    static AnimalStat Fox()
    {
        return CageManager.instance.CageArray[0].GetNormalAnimalStats().Single();
    }

    /// <summary>
    /// A null result from Program.Execute counts as success; any other return fails the test at the
    /// tap that caused it, not at a later assertion.
    /// </summary>
    static void Tap(string command)
    {
        Assert.Null(Program.Execute(command));
    }

    /// <summary>
    /// Clears the flag directly instead of meeting the menu's unlock condition; a key missing from
    /// MenuOpenDataDictionary throws.
    /// </summary>
    static void Unlock(string menuKey)
    {
        TutorialManager.instance.MenuOpenDataDictionary[menuKey].isLocked = false;
    }

    // Opens a tab, lets the old slots go, and turns on the slot of the item.
    static void SelectItem(string tab, string itemName)
    {
        Tap("SubMenuUIController." + tab);
        // Host.Run(0.1f) runs the host before the search, so the search sees the slots of the tab
        // just opened.
        Host.Run(0.1f);
        // Only active slots count, and Single throws on zero or several matches; the gift tests
        // pass an empty name, so exactly one active slot there may carry an empty label.
        ItemSlotUI slot = Host.Components.OfType<ItemSlotUI>().Single(s => s.gameObject.activeInHierarchy && s.itemName.text == itemName);
        // Turning the Toggle on is the whole selection; nothing is given until a later OnTouch
        // tap.
        slot.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
    }

    /// <summary>
    /// Refusals such as a full stomach, an empty inventory or a letter already received show up in
    /// this talk balloon text.
    /// </summary>
    static string TalkText(AnimalStat animal)
    {
        return animal.GetComponent<AnimalFXrender>().animalCommonObjectHolder.talkBalloonUI.talkText.text;
    }

    [Fact]
    public void AMealDroppedOnTheHungryFoxFeedsItOnceAndFinishesQuestOne()
    {
        RuleTests.StartNewGame();
        AnimalStat fox = Fox();
        float weight = fox.data.weight;
        // The main quest tap and one second of host time must leave the fox's touch tutorial
        // marker shown before the meal is given.
        Tap("MainQuestSlotUI.OnClick");
        Host.Run(1);
        Assert.True(fox.GetComponent<AnimalFXrender>().animalCommonObjectHolder.TouchTutorial.activeSelf);

        SelectItem("OnClick_Meal", "Small vegetables");
        Tap("AnimalController.OnTouch");

        Assert.Equal(MealCondition.ate, fox.GetCurrentMealCondition());
        // One meal eaten leaves 4 small vegetables, so the new game starts with 5; weight rises by
        // 0.1 and quest one reaches achievedGoal.
        Assert.Equal(4, (int)ResourceManager.instance.MealInventory["small_vegetable"]);
        Assert.Equal(weight + 0.1f, fox.data.weight, 3);
        Assert.Equal(MainQuestPhase.achievedGoal, MainQuestManager.Instance.questPhase);
        Assert.False(fox.GetComponent<AnimalFXrender>().animalCommonObjectHolder.TouchTutorial.activeSelf);

        // A second touch while the fox has eaten is refused with a talk line and uses up nothing,
        // so the count stays at 4.
        Tap("AnimalController.OnTouch");
        Assert.Equal("I'm full, thank you!", TalkText(fox));
        Assert.Equal(4, (int)ResourceManager.instance.MealInventory["small_vegetable"]);

        // SetMeal_Hungry resets the condition and MinusMeal removes the last 4, so the next touch
        // meets the empty inventory and the fox stays hungry.
        fox.SetMeal_Hungry();
        ResourceManager.instance.MinusMeal("small_vegetable", 4);
        Tap("AnimalController.OnTouch");
        Assert.Equal("There is no meal left.", TalkText(fox));
        Assert.Equal(MealCondition.hungry, fox.GetCurrentMealCondition());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BothSnacksOfTheSetRaiseTheStatsPayTheSetAndStartTheCooldown()
    {
        RuleTests.StartNewGame();
        AnimalStat fox = Fox();
        Unlock("submenu_snack");
        ResourceManager.instance.AddSnack("carrot_cookie", 2);
        ResourceManager.instance.AddSnack("strawberry_cookie", 1);
        float love = fox.data.loveScore;
        float weight = fox.data.weight;
        int exp = fox.data.animalExp;

        SelectItem("OnClick_Snack", "Carrot cookie");
        Tap("AnimalController.OnTouch");
        // The first cookie alone raises love by 1; the weight, set count and exp checks come only
        // after the second, different cookie completes the set.
        Assert.Equal(love + 1f, fox.data.loveScore, 3);
        SelectItem("OnClick_Snack", "Strawberry cookie");
        Tap("AnimalController.OnTouch");

        Assert.Equal(weight + 0.2f, fox.data.weight, 3);
        Assert.Equal(1, (int)fox.data.animalRecord.snackSetEatNum);
        Assert.Equal(exp + fox.GetEatSnackSetAnimalExp(), (int)fox.data.animalExp);
        // Account exp is checked as an absolute 10, not as a difference from its starting value.
        Assert.Equal(10, (int)ResourceManager.instance.accountLevelExp);

        // A third cookie during the cooldown is refused, so of the 2 carrot cookies added one is
        // still held.
        SelectItem("OnClick_Snack", "Carrot cookie");
        Tap("AnimalController.OnTouch");
        Assert.Equal("I'm not hungry for a snack yet.", TalkText(fox));
        Assert.Equal(1, (int)ResourceManager.instance.SnackInventory["carrot_cookie"]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ACandyFromTheSnackTabRaisesTheMainSkillAndCountsForItsQuest()
    {
        RuleTests.StartNewGame();
        AnimalStat fox = Fox();
        Unlock("submenu_snack");
        ResourceManager.instance.AddETC_Item(ResourceManager.etc_item_type.activitiesCandy, 1);
        float love = fox.data.loveScore;
        int eaten = 0;
        // The lambda is kept in a local so the same delegate can be removed after the taps; a
        // handler left on the static event would keep counting in later tests.
        Action<AnimalStat> count = animal => eaten++;
        AnimalController.EatActivitiesCandyEvent += count;

        SelectItem("OnClick_Snack", "Activities candy");
        Tap("AnimalController.OnTouch");
        // The second touch finds no candy left, so eaten stays 1 and the balloon gives the
        // none-left line.
        Tap("AnimalController.OnTouch");
        AnimalController.EatActivitiesCandyEvent -= count;

        // The expected gain is read from GetCandyStatScore rather than written as a number.
        Assert.Equal(love + fox.GetCandyStatScore(), fox.data.loveScore, 3);
        Assert.Equal(1, eaten);
        Assert.Equal(0, ResourceManager.instance.GetETC_ItemNum(ResourceManager.etc_item_type.activitiesCandy));
        Assert.Equal("You have none left.", TalkText(fox));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PressingAnotherItemSlotSwitchesTheItemGiven()
    {
        RuleTests.StartNewGame();
        Unlock("submenu_snack");
        ResourceManager.instance.AddSnack("strawberry_cookie", 1);
        ResourceManager.instance.AddETC_Item(ResourceManager.etc_item_type.activitiesCandy, 1);
        Tap("SubMenuUIController.OnClick_Snack");
        Host.Run(0.1f);

        // The cookie's slot comes first: candy, cookie, candy again.
        foreach (int slot in new[] { 1, 0, 1 })
            Tap("DragDrapItem#" + slot + ".OnPointerDown 0,0");
        // Only the last slot pressed, the candy, is given: candy drops to 0 and the cookie stays
        // at 1.
        Tap("AnimalController.OnTouch");

        Assert.Equal(0, ResourceManager.instance.GetETC_ItemNum(ResourceManager.etc_item_type.activitiesCandy));
        Assert.Equal(1, (int)ResourceManager.instance.SnackInventory["strawberry_cookie"]);
        // Index 1 of FindObjectsOfType is taken as the candy slot, the same index pressed above;
        // with no candy left its drag image is off.
        ItemSlotUI candySlot = UnityEngine.Object.FindObjectsOfType<ItemSlotUI>()[1];
        Assert.False(candySlot.dragableItemImage.enabled);

        // Candy comes in again: the next item given refreshes its slot back to normal.
        ResourceManager.instance.AddETC_Item(ResourceManager.etc_item_type.activitiesCandy, 1);
        Tap("DragDrapItem#0.OnPointerDown 0,0");
        Tap("AnimalController.OnTouch");
        // Giving the cookie uses it up, and the candy slot, stocked again, shows its drag image
        // with a white tint.
        Assert.Equal(0, (int)ResourceManager.instance.SnackInventory["strawberry_cookie"]);
        Assert.True(candySlot.dragableItemImage.enabled);
        Assert.Equal(Color.white, candySlot.itemImage.color);
    }

    [Fact]
    public void AnAnimalCardGiftGivesItsExp()
    {
        RuleTests.StartNewGame();
        AnimalStat fox = Fox();
        Unlock("submenu_gift");
        ResourceManager.instance.Add_Card(AnimalType.rabbit, 1);
        int exp = fox.data.animalExp;

        // The card's slot has an empty name label, so the empty string is what selects it.
        SelectItem("OnClick_Gift", "");
        Tap("AnimalController.OnTouch");

        // One rabbit card adds 120 animal exp and leaves 0 cards in animalCardInven.
        Assert.Equal(exp + 120, (int)fox.data.animalExp);
        Assert.Equal(0, (int)ResourceManager.instance.animalCardInven[AnimalType.rabbit]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LockedTabsOpenNothingAndGuestsTakeNoGift()
    {
        RuleTests.StartNewGame();
        AnimalStat fox = Fox();
        // With the gift menu still locked, the tab shows the lock UI and not the item drop UI.
        Tap("SubMenuUIController.OnClick_Gift");
        Assert.False(ItemSelectDropUIController.instance.itemSelectDropUI.activeSelf);
        Assert.True(LockConditionUIController.instance.lockUI.activeSelf);

        Unlock("submenu_gift");
        ResourceManager.instance.Add_Card(AnimalType.rabbit, 1);
        // Simulate mode as an invited graduate, with 600 invite time left, makes the fox a guest,
        // so the gift is refused and the card count stays 1.
        fox.SetSimulateMode(AnimalInviteType.graduatedAnimalInvite);
        fox.data.remainInviteTime = 600;
        SelectItem("OnClick_Gift", "");
        Tap("AnimalController.OnTouch");

        Assert.Equal("Only garden animals take gifts.", TalkText(fox));
        Assert.Equal(1, (int)ResourceManager.instance.animalCardInven[AnimalType.rabbit]);
    }

    [Fact]
    public void TheFoxGetsOneWrittenLetterADay()
    {
        RuleTests.StartNewGame();
        AnimalStat fox = Fox();
        Unlock("submenu_letter");
        int written = 0;
        Action count = () => written++;
        AnimalStat.WriteLetterEvent += count;

        Tap("SubMenuUIController.OnClick_Letter");
        // The letter tab and a touch open the message popup; yes sends the text typed into its
        // input field.
        Tap("AnimalController.OnTouch");
        msgPopupUIController.instance.inputField.text = "Dear fox";
        Tap("msgPopupUIController.OnClickYes");
        // A second touch the same day gets the refusal line, and the popup stays closed.
        Tap("AnimalController.OnTouch");
        AnimalStat.WriteLetterEvent -= count;

        Assert.Equal(new[] { "Dear fox" }, fox.data.animalRecord.letters);
        Assert.Equal(1, written);
        Assert.Equal("I already got a letter today.", TalkText(fox));
        Assert.False(msgPopupUIController.instance.msgPopupUI.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TappingTheLevelUpEmoticonLevelsUpAndPaysAccountExp()
    {
        RuleTests.StartNewGame();
        AnimalStat fox = Fox();
        EmoticonUI emoticon = fox.GetComponent<AnimalFXrender>().animalCommonObjectHolder.emoticonUI;
        // Exp 3 past level 5's amount, then 1.1 s of host time, must bring up the emoticon bubble
        // before it is clicked.
        fox.AddAnimalExp(fox.getCurrentLevelExp(5) + 3);
        Host.Run(1.1f);
        Assert.True(emoticon.emoticonBubble.activeSelf);

        // The surplus is read from the fox after the wait rather than assumed to be 3.
        int surplus = fox.data.animalExp - fox.getCurrentLevelExp(5);

        emoticon.OnClick();

        // The click raises the level to 6 and keeps the surplus as the new exp; account exp 37 is
        // an absolute value.
        Assert.Equal(6, (int)fox.data.animalLevel);
        Assert.Equal(surplus, (int)fox.data.animalExp);
        Assert.Equal(37, (int)ResourceManager.instance.accountLevelExp);
        Host.Run(1.1f);
        // Another 1.1 s later the bubble has moved on to the sprite named eat.
        Assert.Equal("eat", emoticon.emoticonImage.sprite.name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATapOpensTheFoxInfoAndItsNewNameSurvivesARestart()
    {
        RuleTests.StartNewGame();
        AnimalStat fox = Fox();
        int edited = 0;
        Action count = () => edited++;
        AnimalInfoUIController.Edit_AnimalNameEvent += count;

        Tap("AnimalController.OnTouch");
        Assert.True(AnimalInfoUIController.instance.animalInfoUI.activeSelf);
        Assert.Equal(fox.data.animalName, AnimalInfoUIController.instance.nameText.text);
        // The mood row labelled Hungry shows -2 smile points for a new fox.
        MoodSlotUI mealMood = Host.Components.OfType<MoodSlotUI>().Single(slot => slot.discription.text == "Hungry");
        Assert.Equal("-2", mealMood.smilePoint.text);
        Tap("AnimalInfoUIController.OnClick_EditName");
        msgPopupUIController.instance.inputField.text = "Momo";
        Tap("msgPopupUIController.OnClickYes");
        AnimalInfoUIController.Edit_AnimalNameEvent -= count;

        Assert.Equal("Momo", AnimalInfoUIController.instance.nameText.text);
        Assert.Equal(1, edited);
        ProgressionTests.Restart();
        // The fox is looked up again after the restart instead of using the earlier reference, and
        // its name must still be Momo.
        Assert.Equal("Momo", Fox().data.animalName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ThePetButtonOpensPetModeAndStrokesFillTheGauge()
    {
        RuleTests.StartNewGame();
        AnimalStat fox = Fox();
        // With petRemainTime at 0, 1.1 s of host time must bring up the pet tutorial marker.
        fox.data.petRemainTime = 0;
        Host.Run(1.1f);
        PetTutorial petTutorial = fox.GetComponent<AnimalFXrender>().animalCommonObjectHolder.petTutorial;
        Assert.True(petTutorial.PetTutorialGO.activeSelf);

        Tap("PetUIController.OpenFromUIBtn");
        Assert.Equal(TouchMode.pet, InputManager.touchMode);
        Assert.False(petTutorial.PetTutorialGO.activeSelf);
        PetObject petObject = fox.GetComponentInChildren<PetObject>();
        // OnTouchEnter starts a stroke; the loop then steps one frame at a time, at most 40, while
        // the gauge is still above 0, rendering progress each frame.
        petObject.OnTouchEnter();
        petObject.RenderPetProgress();
        Assert.True(fox.data.petGuageAmount > 0);
        for (int i = 0; i < 40 && fox.data.petGuageAmount > 0; i++)
        {
            Host.Frame();
            petObject.RenderPetProgress();
        }
        Tap("PetUIController.SetNormalMode");

        // One finished petting is counted, and SetNormalMode returns the touch mode to normal.
        Assert.Equal(1, (int)fox.data.animalRecord.petCount);
        Assert.Equal(TouchMode.normal, InputManager.touchMode);
        Assert.Empty(Host.Errors);
    }
}

/*
 * Tests the garden through ProgressionTests.Tap and a few helpers: StartGarden starts a new game
 * with every menu unlocked, Buy goes through the catalogue and accepts any price popup, Placed
 * lists the current garden's decorations of a key, and TapOn addresses one particular component.
 * Tests then check gold, gems, slots, levels and positions, and some call ProgressionTests.Restart
 * to check what is kept.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static ProgressionTests;

// The garden: decorations from the catalogue, harvest, storing, level-ups, slots, moving between
// gardens, the music box and the inventory, as a user taps them.
public class GardenTests
{
    // A tap on that very component, as the player picks it: Type#N.
    internal static void TapOn(Component component, string member)
    {
        // The index is the component's place among loaded components of exactly its type,
        // subclasses left out, or -1 if absent; the command only reaches the same object if it
        // numbers that type in this same order.
        int index = Array.IndexOf(UnityEngine.Object.FindObjectsOfType<Component>().Where(c => c.GetType() == component.GetType()).ToArray(), component);
        Tap(component.GetType().Name + "#" + index + "." + member);
    }

    internal static void StartGarden()
    {
        RuleTests.StartNewGame();
        // Clears every menu's lock flag; locks tied to levels still apply, as the flower bed
        // shows.
        foreach (MenuOpenData menu in TutorialManager.instance.MenuOpenDataDictionary.Values)
            menu.isLocked = false;
    }

    static Cage Garden()
    {
        // The current cage changes when the move button or a garden slot is used, so Placed
        // follows the garden in view.
        return CageManager.instance.GetCurrentCage();
    }

    internal static EnvObject[] Placed(string key)
    {
        return Garden().GetAllEnvObjects().Where(envObject => envObject.data.key == key).ToArray();
    }

    // The catalogue entry of the key, then yes on the price popup when one asks.
    internal static void Buy(string key)
    {
        // The wait lets the catalogue entries appear; the entry is matched by GameObject name
        // equal to the key, so a key listed zero or several times throws.
        Tap("EnvObjectBookUIController.Open", "wait 0.1");
        TapOn(UnityEngine.Object.FindObjectsOfType<EnvObjectListUI>().Single(entry => entry.name == key), "OnButtonDown");
        // Yes is tapped only when the popup's buttons are active, so a refusal message or a
        // placement without a price passes through.
        if (msgPopupUIController.instance.yesNoBtnGO.activeInHierarchy)
            Tap("msgPopupUIController.OnClickYes");
    }

    [Fact]
    public void DecorationsArePlacedForTheirPriceUntilTheSlotsAreFull()
    {
        StartGarden();
        Buy("strawberry_tree");
        Assert.Equal("Not enough gold.", ProgressionTests.Message());
        ResourceManager.instance.addMoney(400);
        // With 400 gold, three trees fit and the fourth is refused for lack of a slot, leaving
        // 100, so each tree costs 100.
        for (int i = 0; i < 4; i++)
            Buy("strawberry_tree");
        Assert.Equal("No free slot for this decoration.", ProgressionTests.Message());
        Assert.Equal(3, Placed("strawberry_tree").Length);
        Assert.Equal(100L, (long)ResourceManager.instance.gold);

        ResourceManager.instance.AddGem(5);
        Buy("flower_bed");
        Assert.True(LockConditionUIController.instance.lockUI.activeSelf);
        Assert.Empty(Placed("flower_bed"));
        // The flower bed stays locked until 400 account exp is added; once placed it takes all 5
        // gems and brings the garden's env point to 30.
        Tap("LockConditionUIController.Close", "ResourceManager.AddAccountExp 400");
        Buy("flower_bed");
        Assert.Single(Placed("flower_bed"));
        Assert.Equal(30, (int)Garden().envPoint);
        Assert.Equal(0, (int)ResourceManager.instance.gem);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AGrownStrawberryTreeIsHarvestedByATapForFoodAndGold()
    {
        StartGarden();
        ResourceManager.instance.addMoney(100);
        Buy("strawberry_tree");
        EnvObject tree = Placed("strawberry_tree").Single();
        // A tap on the new tree harvests nothing, and gold is 0 after paying 100.
        TapOn(tree, "OnMouseDown");
        Assert.Equal(0L, (long)ResourceManager.instance.gold);

        // Setting the last harvest 65 s into the past makes the tree ripe; the next tap gives 2
        // strawberries and 20 gold and resets the harvest count.
        tree.lastHarvestTime = DateTime.Now.AddSeconds(-65);
        Tap("wait 0.1");
        TapOn(tree, "OnMouseDown");

        Assert.Equal(2, (int)ResourceManager.instance.FoodInventory["strawberry"]);
        Assert.Equal(20L, (long)ResourceManager.instance.gold);
        Assert.Equal(0, (int)tree.currentHarvestNum);
    }

    [Fact]
    public void AStoredDecorationIsPlacedAgainFromTheInventoryAtItsLevel()
    {
        StartGarden();
        ResourceManager.instance.addMoney(100);
        Buy("strawberry_tree");
        // The level is set directly to 2 so it can be checked after storing.
        Placed("strawberry_tree").Single().level = 2;
        Tap("CageInfoPopupUIController.Open", "wait 0.1");
        EnvObjectSlot treeSlot = UnityEngine.Object.FindObjectsOfType<EnvObjectSlot>().First(slot => slot.mainSlot.activeSelf && slot.harvestInfo.activeSelf);
        // The first slot showing both its main and harvest parts is taken as the tree; its button
        // stores it, adding one level to the inventory's stack.
        treeSlot.sellBtn.onClick.Invoke();
        Assert.Empty(Placed("strawberry_tree"));
        Assert.Single(ResourceManager.instance.ETC_EnvObject_Inventory["strawberry_tree"].levelStack);

        Tap("wait 0.1");
        // Placing it again takes the stored level 2, costs nothing (gold stays 0) and empties the
        // stack.
        Buy("strawberry_tree");
        Assert.Equal(2, (int)Placed("strawberry_tree").Single().level);
        Assert.Equal(0L, (long)ResourceManager.instance.gold);
        Assert.Empty(ResourceManager.instance.ETC_EnvObject_Inventory["strawberry_tree"].levelStack);
    }

    [Fact]
    public void InEditModeADecorationLevelsUpForItsPriceToItsMaxAndKeepsItAfterARestart()
    {
        StartGarden();
        ResourceManager.instance.addMoney(400);
        Buy("strawberry_tree");
        EnvObject tree = Placed("strawberry_tree").Single();
        Tap("InputManager.OnClick_EditMode");
        TapOn(tree, "OnMouseDown");
        Assert.Equal("x 4", CageInfoPopupUIController.instance.nextLevelInfo.maxHarvestNum.text);
        // Of three level-up taps the last meets the maximum; gold falls from 300 after the
        // purchase to 100, so the climb to level 3 cost 200, and level 3 allows 5 harvests.
        Tap("CageInfoPopupUIController.OnClick_LevelUp", "CageInfoPopupUIController.OnClick_LevelUp", "CageInfoPopupUIController.OnClick_LevelUp");
        Assert.Equal("It is at its highest level.", ProgressionTests.Message());
        Assert.Equal(3, (int)tree.level);
        Assert.Equal(100L, (long)ResourceManager.instance.gold);
        Assert.Equal(5, tree.GetMaxHarvestNum(tree.level));

        // The music box levels up through the same edit-mode info popup, and both levels must
        // outlast the restart.
        TapOn(Garden().GetAllEnvObjects().Single(envObject => envObject.GetComponent<MusicBox>() != null), "OnMouseDown");
        Tap("CageInfoPopupUIController.OnClick_LevelUp");
        Assert.Equal(1, (int)MusicBoxManager.instance.musicBoxLevel);

        ProgressionTests.Restart();
        Assert.Equal(3, (int)Placed("strawberry_tree").Single().level);
        Assert.Equal(1, (int)MusicBoxManager.instance.musicBoxLevel);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheGardenInfoSellsTheNextSlotOnlyToWhoCanPayAndShowsTheLockOfTheOthers()
    {
        StartGarden();
        ResourceManager.instance.accountLevel = 10;
        Tap("CageInfoPopupUIController.Open", "wait 0.1");
        // Of the animal slots (the fox, empty ones, the next to buy, locked ones) only one sells.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<AnimalThumnailSlotUI>(), slot => slot.buySlot.activeSelf);
        EnvObjectSlot buySlot = UnityEngine.Object.FindObjectsOfType<EnvObjectSlot>().Single(slot => slot.buySlot.activeSelf && slot.priceText.text == "500");
        buySlot.buyBtn.onClick.Invoke();
        // The 500 slot is refused without gold and the count stays 3; with exactly 500 it rises to
        // 4 and gold returns to 0.
        Assert.Equal("Not enough gold.", ProgressionTests.Message());
        Assert.Equal(3, (int)Garden().availableLandScapeSlotNum);

        ResourceManager.instance.addMoney(500);
        buySlot.buyBtn.onClick.Invoke();
        Assert.Equal(4, (int)Garden().availableLandScapeSlotNum);
        Assert.Equal(0L, (long)ResourceManager.instance.gold);

        Tap("wait 0.1");
        UnityEngine.Object.FindObjectsOfType<EnvObjectSlot>().First(slot => slot.lockSlot.activeSelf).lockBtn.onClick.Invoke();
        // A locked slot's button names the garden level it needs.
        Assert.StartsWith("Needs garden level ", LockConditionUIController.instance.lockText.text);
    }

    [Fact]
    public void TheMoveButtonGoesToTheSecondGardenBoughtWithGemsAndBack()
    {
        StartGarden();
        UnityEngine.UI.Button move = UnityEngine.Object.FindObjectsOfType<CageMoveBtnGuide>().Single().GetComponent<UnityEngine.UI.Button>();
        TapOn(move, "onClick.Invoke");
        // Garden 2 is not yet bought, so moving there turns on the desaturation and the button's
        // notice effect.
        Assert.Equal(1, CageManager.instance.currentCageIndex);
        Assert.True(CameraController.instance.desatuation_Lerp.enabled);
        Assert.True(UnityEngine.Object.FindObjectsOfType<CageMoveBtnGuide>().Single().noticeFX.activeSelf);

        Tap("CageInfoPopupUIController.Open", "wait 0.1");
        GardenSelectSlot[] gardens = UnityEngine.Object.FindObjectsOfType<GardenSelectSlot>();
        Assert.True(gardens[1].lockGO.activeSelf);
        // Garden slot 0 takes the player back and closes the info popup.
        Tap("GardenSelectSlot#0.OnClick_btn");
        Assert.Equal(0, CageManager.instance.currentCageIndex);
        Assert.False(CameraController.instance.desatuation_Lerp.enabled);
        Assert.False(CageInfoPopupUIController.instance.cageInfoPopup.activeSelf);

        TapOn(move, "onClick.Invoke");
        // 100000 account exp leaves gems as the only thing missing for the purchase.
        ResourceManager.instance.AddAccountExp(100000);
        Tap("CageManager.Onclick_cageBuyBtn", "msgPopupUIController.OnClickYes");
        Assert.Equal("Not enough gems.", ProgressionTests.Message());
        // 800 gems pay for garden 2 exactly, leaving 0, and it becomes active.
        ResourceManager.instance.AddGem(800);
        Tap("CageManager.Onclick_cageBuyBtn", "msgPopupUIController.OnClickYes");
        Assert.True(Garden().isActiveCage);
        Assert.Equal(0, (int)ResourceManager.instance.gem);

        // Garden 2's decorations stand at garden 2's place, 10 to the right.
        ResourceManager.instance.addMoney(100);
        Buy("strawberry_tree");
        // The tree lands within ENV_SPAWN_RADIUS of x 10, and the music box stands at x 16.14.
        Assert.InRange(Placed("strawberry_tree").Single().transform.position.x, 10f - CageManager.ENV_SPAWN_RADIUS, 10f + CageManager.ENV_SPAWN_RADIUS);
        Assert.Equal(16.14f, Placed("musicBox").Single().transform.position.x, 3);
        TapOn(move, "onClick.Invoke");
        Assert.Equal(0, CageManager.instance.currentCageIndex);
    }

    [Fact]
    public void ATapOnTheMusicBoxOpensItsTracksWhereALockedOneShowsItsLevel()
    {
        StartGarden();
        TapOn(Garden().GetAllEnvObjects().Single(envObject => envObject.GetComponent<MusicBox>() != null).GetComponent<MusicBox>(), "OnMouseDown");
        Assert.True(MusicBoxUIController.instance.musicBoxUI.activeSelf);
        Tap("wait 0.1", "MusicListSlot#2.OnBtnClicked");
        // Track 2 is locked behind music box level 1; track 1 both becomes the selection and plays
        // as the current BGM.
        Assert.Equal("Needs music box level 1", LockConditionUIController.instance.lockText.text);
        Tap("MusicListSlot#1.OnBtnClicked");

        Assert.Equal("BGM_garden01", MusicBoxManager.instance.selectedMusic);
        Assert.Equal("BGM_garden01", SoundManager.instance.GetCurrentBGMname());
    }

    [Fact]
    public void TheInventoryTabListsWhatIsHeld()
    {
        StartGarden();
        ResourceManager.instance.AddFood("carrot", 3);
        ResourceManager.instance.Add_new_ETC_EnvObject("flower_bed", 2);
        Tap("SubMenuUIController.OnClick_Inven", "wait 0.1");

        InventoryItemSlotUI[] slots = UnityEngine.Object.FindObjectsOfType<InventoryItemSlotUI>();
        // Slots list foods, then meals, then decorations: the new game's small vegetables sit
        // between the carrot and the flower bed, whose slot shows X 2.
        Assert.Equal(new[] { "Carrot", "Small vegetables", "Flower bed" }, slots.Select(slot => slot.itemName.text));
        Assert.Equal("X 2", slots[2].amountText.text);
        Assert.Empty(Host.Errors);
    }
}

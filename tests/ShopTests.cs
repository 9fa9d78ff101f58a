/*
 * Each test starts from a garden built by GardenTests or MonthsTests, taps through the UI with
 * ProgressionTests' Tap and then checks resources, inventories and UI text. Row finds a shop row
 * by the title it shows. Buy presses that row's button and confirms the price popup, leaving any
 * refusal text for ProgressionTests.Message to read. Restart is used where a change must survive a
 * new start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static ProgressionTests;

// The shop, in-app items, the wardrobe, daily rewards, ad rewards and pictures, as a user taps them.
public class ShopTests
{
    static purchaseSlotUI Row(string title)
    {
        // Searches every purchaseSlotUI in the scene. Single fails if no row, or more than one,
        // shows the title, so the right shop tab must be open.
        return UnityEngine.Object.FindObjectsOfType<purchaseSlotUI>().Single(row => row.itemTitle.text == title);
    }

    // The row's buy button, then yes on the price popup.
    static void Buy(string title)
    {
        Row(title).buyBtn.onClick.Invoke();
        Tap("msgPopupUIController.OnClickYes");
    }

    [Fact]
    public void GemAndGoldItemsAreBoughtForTheirOwnPriceAndRefusedWithout()
    {
        GardenTests.StartGarden();
        // The short wait lets the opened tab build its rows before Row searches them.
        Tap("ShopUIController.SelectTab resourceBuy", "ShopUIController.Open", "wait 0.1");
        // With no gems and no gold, each item is refused in its own currency: the gold bag costs
        // gems and the candy costs gold.
        Buy("A bag of gold");
        Assert.Equal("Not enough gems.", ProgressionTests.Message());
        Buy("Activities candy");
        Assert.Equal("Not enough gold.", ProgressionTests.Message());

        // Ten gems, all spent on the bag, bring 1000 gold. Gold ends at 700 after the candy, so
        // the candy took 300 if the garden began with no gold.
        ResourceManager.instance.AddGem(10);
        Buy("A bag of gold");
        Assert.Equal("gold x1000", RewardBoxRenderUIController.instance.contentText.text.Trim());
        Tap("RewardBoxRenderUIController.Close", "wait 0.1");
        Buy("Activities candy");

        Assert.Equal(0, (int)ResourceManager.instance.gem);
        Assert.Equal(700L, (long)ResourceManager.instance.gold);
        Assert.Equal(1, ResourceManager.instance.GetETC_ItemNum(ResourceManager.etc_item_type.activitiesCandy));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATappedInAppItemIsDeclinedByTheStoreAndOnlyTheStoreCompletesOne()
    {
        GardenTests.StartGarden();
        Tap("ShopUIController.SelectTab diapertoDay", "ShopUIController.Open", "wait 0.1");
        purchaseSlotUI startPackage = Row("Start package");
        bool declined = false;
        // onPurchaseFailed is the store's answer to the tap; the store here declines, so no gems
        // arrive and no reward box opens.
        startPackage.iapButton.onPurchaseFailed.AddListener((product, reason) => declined = true);
        startPackage.buyBtn.onClick.Invoke();
        Assert.True(declined);
        Assert.Equal(0, (int)ResourceManager.instance.gem);
        Assert.False(RewardBoxRenderUIController.instance.rewardUI.activeSelf);

        // No typed route reaches the store's callbacks: by name in any case, as an argument, or through the IAP event.
        Tap("purchaseSlotUI#0.OnPurchase");
        // Each typed line reaches a purchase callback by another route and must be answered with a
        // message containing "store alone". After a second of frames nothing has been granted.
        foreach (string line in new[] { "purchaseSlotUI#0.onpurchasecomplete", "ShopManager.ONPURCHASECONFIRM", "ShopManager.Invoke OnPurchaseConfirm 0",
            "ShopManager.SendMessageUpwards OnPurchaseConfirm", "purchaseSlotUI#0.StartCoroutine OnPurchaseComplete", "purchaseSlotUI#0.iapButton.onPurchaseComplete.Invoke x" })
            Assert.Contains("store alone", Program.Execute(line));
        Tap("wait 1");
        Assert.Equal(0, (int)ResourceManager.instance.gem);
        Assert.False(ShopManager.instance.bought_startpackage);

        // Invoking the IAP button's own complete event with a product of its id is what grants the
        // package: 80 gems and the bought flag.
        startPackage.iapButton.onPurchaseComplete.Invoke(new Product(startPackage.iapButton.productId));
        Assert.Equal(80, (int)ResourceManager.instance.gem);
        Assert.True(ShopManager.instance.bought_startpackage);
    }

    [Fact]
    public void TheOwlInvitationShowsItsLockUntilATierOneAnimalHasGraduated()
    {
        MonthsTests.StartInGraduationMonth(20);
        // Gems for the invitation once it unlocks.
        ResourceManager.instance.AddGem(30);
        Tap("ShopUIController.SelectTab cardCollection", "ShopUIController.Open", "wait 0.1");
        Assert.True(Row("Owl invitation").LockGO.activeSelf);
        // Pressing a locked row shows the lock condition text instead of the price popup.
        Row("Owl invitation").buyBtn.onClick.Invoke();
        Assert.Equal("Needs a graduate of tier 1 at level 1 or more", LockConditionUIController.instance.lockText.text);
        Assert.False(msgPopupUIController.instance.msgPopupUI.activeSelf);

        // Graduation through the schedule UI supplies the tier 1 graduate. The shop is closed and
        // reopened so the row is shown again without its lock.
        Tap("LockConditionUIController.Close", "ShopUIController.Close", "ScheduleUI.OnClick_Graduation", "RewardBoxRenderUIController.Close", "ShopUIController.Open", "wait 0.1");
        Assert.False(Row("Owl invitation").LockGO.activeSelf);
        Buy("Owl invitation");
        Assert.Equal(1, (int)ResourceManager.instance.animalSpecialInviteCardInven[AnimalType.owl]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheWardrobePutsAPartAndAWholeSetOnTheFoxRecoloursAndKeepsThem()
    {
        GardenTests.StartGarden();
        AnimalStat fox = CageManager.instance.CageArray[0].GetNormalAnimalStats().Single();
        float love = fox.data.loveScore;
        ResourceManager.instance.AddGem(20);
        Tap("CostumeShopUIController.Open", "wait 0.1");
        // The box, bought with the 20 gems added here, must give exactly one part.
        Buy("Costume box");
        Assert.Equal(1, ResourceManager.instance.CostumePart_Inventory.Values.Sum(count => (int)count));
        // The random part is replaced by known ones: two fox_hat colours (#0 and #1) and one
        // fox_scarf. The set can then be dressed, and a spare hat stays behind for recolouring.
        ResourceManager.instance.CostumePart_Inventory.Clear();
        ResourceManager.instance.Add_CostumePart("fox_hat#0", 1);
        ResourceManager.instance.Add_CostumePart("fox_hat#1", 1);
        ResourceManager.instance.Add_CostumePart("fox_scarf#0", 1);

        Tap("RewardBoxRenderUIController.Close", "AnimalController.OnTouch", "AnimalInfoUIController.OnClick_Costume", "wait 0.1");
        // Dressing the Winter fox set puts on the hat and the scarf and raises love by each part's
        // bonus plus the set bonus (love + 2 × part bonus + set bonus). It also counts one gift of
        // that set.
        UnityEngine.Object.FindObjectsOfType<CostumeSetSlotUI>().Single(slot => slot.setName.text == "Winter fox").actionBtn.onClick.Invoke();
        Assert.Equal("fox_winter", (string)fox.data.costumeSetName);
        Assert.Equal(new[] { "fox_hat", "fox_scarf" }, fox.data.costumeParts.Select(part => (string)part.partName));
        Assert.Equal(love + 2 * fox.GetCostumePartStatBonus() + fox.GetCostumeSetStatBonus(), fox.data.loveScore, 3);
        Assert.Equal(1, (int)AchievementManager.instance.giftedCostumesetDic["fox_winter"]);

        // The set took the green hat; the red one left in the inventory recolours it.
        Assert.Equal("#00FF00FF", (string)fox.data.costumeParts[0].colorCode);
        float dressedLove = fox.data.loveScore;
        Tap("wait 0.1");
        // The only slot under the part list is the spare red hat. Pressing it recolours the worn
        // hat, and neither the inventory counts nor love change.
        UnityEngine.Object.FindObjectsOfType<CostumePartSlotUI>().Single(slot => slot.transform.parent == CostumeUIController.instance.costumePartSlotParent).actionBtn.onClick.Invoke();
        Assert.Equal("#FF0000FF", (string)fox.data.costumeParts[0].colorCode);
        Assert.Equal(1, (int)ResourceManager.instance.CostumePart_Inventory["fox_hat#1"]);
        Assert.Equal(0, (int)ResourceManager.instance.CostumePart_Inventory["fox_hat#0"]);
        Assert.Equal(dressedLove, fox.data.loveScore, 3);

        // After a restart the set, the hat colour and the hat's object on the model are all loaded
        // back.
        ProgressionTests.Restart();
        fox = CageManager.instance.CageArray[0].GetNormalAnimalStats().Single();
        Assert.Equal("fox_winter", (string)fox.data.costumeSetName);
        Assert.Equal("#FF0000FF", (string)fox.data.costumeParts[0].colorCode);
        CostumeSet costumeSet = fox.GetComponent<CostumeSet>();
        Assert.True(costumeSet.costumeParts.Single(part => part.name == "fox_hat").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DailyRewardsAreClaimedOnceADayWithTheBadgeShowingAReadyDay()
    {
        GardenTests.StartGarden();
        // The badge shows a ready reward from the start. The second claim on the same day is
        // refused, so gold stays at the first day's 1000 and the badge goes off.
        Assert.True(DailyRewardUIContoller.instance.alamGO.activeSelf);
        Tap("DailyRewardUIContoller.Open", "DailyRewardUIContoller.ReceiveTodayReward", "RewardBoxRenderUIController.Close", "DailyRewardUIContoller.ReceiveTodayReward");
        Assert.Equal(1000L, (long)ResourceManager.instance.gold);
        Assert.False(DailyRewardUIContoller.instance.alamGO.activeSelf);

        // With the whole tutorial marked finished, the day check moves on, the badge returns, and
        // the second day's reward is three carrot cookies.
        TutorialManager.instance.finished_wholeTutorial = true;
        DailyRewardManager.instance.CheckAndMoveCurrentDay();
        Assert.True(DailyRewardUIContoller.instance.alamGO.activeSelf);
        Tap("DailyRewardUIContoller.ReceiveTodayReward");
        Assert.Equal(3, (int)ResourceManager.instance.SnackInventory["carrot_cookie"]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AWatchedAdGivesAFreeCardOnceAndTheUsedTicketRefusesTheNext()
    {
        GardenTests.StartGarden();
        // The free card ticket gives one or two cards. A second press with the used ticket adds no
        // card, shows the lock panel and leaves the ticket at 0/1.
        Tap("ShopUIController.Open", "ShopUIController.freeCardTicketUI.ButtonClicked");
        int cards = ResourceManager.instance.animalCardInven.Values.Sum(count => (int)count);
        Assert.InRange(cards, 1, 2);
        Tap("RewardBoxRenderUIController.Close", "ShopUIController.freeCardTicketUI.ButtonClicked");

        Assert.Equal(cards, ResourceManager.instance.animalCardInven.Values.Sum(count => (int)count));
        Assert.True(LockConditionUIController.instance.lockUI.activeSelf);
        Assert.Equal("0/1", ShopUIController.instance.freeCardTicketUI.remainTicket.text);
    }

    [Fact]
    public void APictureGetsAFrameAndAStickerThatIsMovedSizedAndRemovedThenShared()
    {
        GardenTests.StartGarden();
        int shared = 0;
        // Counts share events. The handler is removed at the end because the event is static and
        // would outlive this test.
        Action count = () => shared++;
        PlatformScreenshot.screenShotEvent += count;
        ResourceManager.instance.addMoney(500);
        // The sticker's rotate handle sits off its centre.
        ScreenShotUIController.instance.decoSlotPrefab.GetComponentInChildren<ManufulateUI>().DragRotateReceiver.transform.localPosition = new Vector3(100, 50, 0);
        // Slot 0's press sets the flower frame with no popup. Slot 1 is bought with yes, which
        // spends all 500 gold, and is pressed again. After that, exactly one sticker is on the
        // picture.
        Tap("ScreenShotUIController.Open", "wait 0.1", "ScreenShotItemSlotUI#0.buyBtn.onClick.Invoke",
            "ScreenShotItemSlotUI#1.buyBtn.onClick.Invoke", "msgPopupUIController.OnClickYes", "ScreenShotItemSlotUI#1.buyBtn.onClick.Invoke", "wait 0.1");
        Assert.Equal("frame_flower", ScreenShotUIController.instance.frameImage.sprite.name);
        Assert.Equal(0L, (long)ResourceManager.instance.gold);
        ScreenShotDecoSlot sticker = UnityEngine.Object.FindObjectsOfType<ScreenShotDecoSlot>().Single();

        // Dragging the rotate handle where it stands leaves the sticker unturned.
        Vector3 handle = sticker.GetComponentInChildren<ManufulateUI>().DragRotateReceiver.transform.position;
        Tap("ManufulateUI.DragRotateReceiver.OnDrag " + handle.x + "," + handle.y);
        Assert.Equal(0f, sticker.transform.rotation.eulerAngles.z, 1);
        // Dragging the move handle to 360,640 moves the sticker off its starting place, and the
        // size slider at 1 gives a scale of 5.
        Tap("ManufulateUI.DragMoveReceiver.OnDrag 360,640", "ManufulateUI.slider.set_value 1");
        Assert.NotEqual(Vector2.zero, ((RectTransform)sticker.transform).anchoredPosition);
        Assert.Equal(5f, sticker.transform.localScale.x, 3);
        // The close button removes the sticker from decoParent, and the picture is then shared
        // exactly once.
        Tap("ManufulateUI.closeBtn.onClick.Invoke", "wait 0.1", "ScreenShotUIController.Share");
        PlatformScreenshot.screenShotEvent -= count;

        Assert.Equal(0, ScreenShotUIController.instance.decoParent.childCount);
        Assert.Equal(1, shared);
        Assert.Empty(Host.Errors);
    }
}

/*
 * Assembles the main scene in code under one root that stays inactive while it is wired, then
 * activates it in a single step. Build reads the tables GameDataManager already holds and creates
 * the managers, the dance-time objects, two gardens, the camera and the UI controllers through
 * Child and Add. Each prefab it makes goes through NewPrefab into a shared list. The static
 * container decides where Add<T>(name) puts objects: the root at first, the UI object later. Once
 * every prefab and the root are wired, Lists gives unset serialized fields the shared sprite and
 * sound lists or empty collections, and SceneFill.Fill runs on each; then the windows are closed,
 * the root is activated, and the sprites named after game-data rows are appended.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds the main scene in code, as its scene file would hold it: the managers, the two gardens,
/// the camera, the UI controllers, the sprite and sound lists, and the prefabs they instantiate
/// (an animal per AnimalType under "CH/&lt;type&gt;", "CH/animalCommonPrefab", the env objects and
/// the UI slots).
/// </summary>
public class MainScene
{
    /// <summary>
    /// Background tracks, added to the shared sound list before the effects, so these seven take
    /// indices 0 to 6, and each gets a length of 60.
    /// </summary>
    static string[] BGM = { "BGM_garden01", "BGM_garden02", "BGM_garden03", "Funk_It", "BGM_loveContest", "BGM_result", "BGM_activieties" };
    /// <summary>
    /// Names of the objects created under UI/Menu; each name is also that object's TutorialLock
    /// menuKey, so the twenty-four entries give twenty-four locked buttons.
    /// </summary>
    static string[] MENU_BUTTONS = { "kitchenMenu", "achievement", "scheduleMenu", "animalBookMenu", "envObjectBookMenu", "editmode",
        "InventoryMenu", "GardenManageMenu", "graduationBookMenu", "screenshotMenu", "shopMenu", "guideBookMenu", "dailyRewardMenu",
        "editGardenName", "musicBox", "envObj_levelup", "exploreSlot", "activitiesSlot", "graduationSlot",
        "submenu_meal", "submenu_snack", "submenu_gift", "submenu_letter", "submenu_inven" };
    /// <summary>
    /// Effect and ambient clips, appended after the tracks, so these nine take indices 7 to 15;
    /// they get no length.
    /// </summary>
    static string[] SOUNDS = { "fx_UI_btn_002", "fx_UI_btn_006", "fx_animalJump", "fx_gagContest_smash", "fx_gallery", "fx_loveContest_question", "fx_result", "fx_loveContest_answer", "Embient_foreset" };

    /// <summary>
    /// Kept inactive until CloseWindows has run, so no component under it wakes before its
    /// references are wired.
    /// </summary>
    static GameObject root;
    /// <summary>
    /// Parent used by Add&lt;T&gt;(name): root.transform until Build switches it to the UI object,
    /// so identical calls before and after that switch land in different places.
    /// </summary>
    static Transform container;
    /// <summary>
    /// Every object made by NewPrefab, kept so that Build can run Lists and SceneFill.Fill on each
    /// before activation.
    /// </summary>
    static List<GameObject> prefabs;
    /// <summary>
    /// Shared by reference: Lists gives these same objects to every unset field, so sprites
    /// appended to the list later are seen through all of those fields.
    /// </summary>
    static ScriptableObjectSpriteList sprites;
    static ScriptableObjectSoundList sounds;

    /// <summary>
    /// Must run after GameDataManager.Instance holds its game data, because the env objects,
    /// costume parts and sprite names are drawn from its tables.
    /// </summary>
    public static void Build()
    {
        // The data the splash scene loaded names the costume parts and the sprites the scene holds.
        GameData gameData = GameDataManager.Instance.gameData;

        // The contest manager is a root object of its own: it survives the load of a contest scene.
        new GameObject("ContestManager").AddComponent<ContestManager>();

        root = new GameObject("Main");
        // Deactivated before any child is added, so components added below it get Awake only when
        // the root is activated near the end of Build.
        root.SetActive(false);
        container = root.transform;
        prefabs = new List<GameObject>();
        // Starts with the enum-named sprites; the item and field sprites from the game data are
        // appended only after activation.
        sprites = SpriteList();
        sounds = ScriptableObject.CreateInstance<ScriptableObjectSoundList>();
        sounds.soundList = new List<AudioClip>();
        // Tracks get a 60-second length, while the effect clips in the next loop keep the default.
        foreach (string name in BGM)
            sounds.soundList.Add(new AudioClip { name = name, length = 60f });
        foreach (string name in SOUNDS)
            sounds.soundList.Add(new AudioClip { name = name });

        // Managers, the game data first. The game manager's Start runs first: the new game or the
        // loaded one is set up before the other managers start.
        Add<GameDataManager>("GameDataManager");
        Add<GameManager>("GameManager");
        Add<TutorialManager>("TutorialManager");
        Add<ResourceManager>("ResourceManager");
        Add<ScheduleManager>("ScheduleManager");
        Add<TimeChecker>("TimeChecker");
        Add<TicketManager>("TicketManager");
        Add<MainQuestManager>("MainQuestManager");
        Add<GraduationDataManager>("GraduationDataManager");
        Add<KitchenManager>("KitchenManager");
        Add<MusicBoxManager>("MusicBoxManager");
        Add<ShopManager>("ShopManager");
        Add<AchievementManager>("AchievementManager");
        Add<TeacherManager>("TeacherManager");
        Add<AnimalName>("AnimalName");
        Add<DailyRewardManager>("DailyRewardManager");
        Add<EventDialogManager>("EventDialogManager");
        Add<InputManager>("InputManager");
        Add<PopupManager>("PopupManager");
        // The admin slot is a UI prefab recorded like the others, so it is filled along with the
        // rest before activation.
        Add<AdminCommand>("AdminCommand").adminSlotPrefab = Prefab<AnimalThumnailforAdmin>("AnimalThumnailforAdmin").gameObject;
        Add<BG_FX_Manager>("BG_FX_Manager");

        // container is still the root here, so the SoundManager sits beside the managers; its clip
        // arrays are set by reflection.
        Sounds(container);

        GameObject danceTime = Child(root.transform, "DanceTimeManager");
        danceTime.AddComponent<Bitbox>();
        DanceTimeManager danceTimeManager = danceTime.AddComponent<DanceTimeManager>();
        danceTimeManager.lightcookieTexture = new Texture[] { new Texture(), new Texture() };
        danceTimeManager.nightColor = new Color(0.2f, 0.2f, 0.4f, 1f);
        danceTimeManager.startPosition = Child(danceTime.transform, "StartPosition").transform;
        // Three start points named Start0 to Start2 at height 3, with x = 2i - 2, giving -2, 0 and
        // 2.
        for (int i = 0; i < 3; i++)
            Child(danceTimeManager.startPosition, "Start" + i).transform.localPosition = new Vector3(2f * i - 2f, 3f, 0);
        // The fireflies' grid spans these corners around the garden.
        danceTimeManager.leftTop = Child(danceTime.transform, "LeftTop").transform;
        // Opposite corners of the area: x runs from -4 to 4, y from 1 to 3 and z from 4 to -4.
        danceTimeManager.leftTop.localPosition = new Vector3(-4f, 1f, 4f);
        danceTimeManager.rightBottom = Child(danceTime.transform, "RightBottom").transform;
        danceTimeManager.rightBottom.localPosition = new Vector3(4f, 3f, -4f);
        danceTimeManager.danceLight = Child(danceTime.transform, "DanceLight");
        Add<Light>(danceTimeManager.danceLight.transform, "Light");
        // The firefly prefab is recorded through NewPrefab, so it goes through the fill loop like
        // every other prefab.
        danceTimeManager.fireflyPrefab = NewPrefab("FireFly");
        danceTimeManager.fireflyPrefab.AddComponent<FireFlyController>();
        danceTimeManager.DropUIGO = Prefab<DropUI>("DropUI").gameObject;
        // The DestroyObject time of 1 is set on the prefab itself, so every copy made from it
        // carries the same value.
        danceTimeManager.DropUIGO.AddComponent<DestroyObject>().time = 1f;

        // The gardens, cageOffset_X apart.
        CageManager cageManager = Add<CageManager>("CageManager");
        List<GameObject> envObjects = new List<GameObject>();
        // One env object prefab per envObjectTable key, named after the key; only the musicBox key
        // also gets a MusicBox component.
        foreach (string key in gameData.envObjectTable.Keys)
        {
            GameObject envObject = NewPrefab(key);
            envObject.AddComponent<BoxCollider>();
            envObject.AddComponent<EnvObject>();
            if (key == "musicBox")
                envObject.AddComponent<MusicBox>();
            envObjects.Add(envObject);
        }
        // One wrapper holds every env object prefab and is handed to both gardens, so the two
        // gardens share the same prefabs.
        ScriptableObjectGameObjectList envObjectList = GameObjectList(envObjects);
        // Two gardens are fixed here; the move button's wrap-around index relies on this length.
        cageManager.CageArray = new Cage[2];
        for (int i = 0; i < cageManager.CageArray.Length; i++)
        {
            Cage cage = Add<Cage>("Cage" + i);
            cage.envObjectParent = Child(cage.transform, "EnvObjects");
            cage.GreetingPosition = new Transform[] { Child(cage.transform, "GreetingPosition").transform };
            // Positioned after its children exist, so they move with it: Cage0 ends at x 0 and
            // Cage1 at x 10.
            cage.transform.position = new Vector3(10f * i, 0, 0);
            cage.envObjectPrefabList = envObjectList;
            cageManager.CageArray[i] = cage;
        }

        GameObject camera = Child(root.transform, "Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The desaturation component sits on the camera object itself and is passed to the
        // controller directly.
        camera.AddComponent<CameraController>().desatuation_Lerp = camera.AddComponent<Desatuation_Lerp>();

        // UI controllers and the slots they instantiate, under the main UI's canvas group.
        GameObject ui = Child(root.transform, "UI");
        ui.AddComponent<Canvas>();
        ui.AddComponent<CanvasScaler>();
        danceTimeManager.danceTimeTouchUI = Child(ui.transform, "DanceTimeTouchUI");
        // Still added under the root, because container changes only on the next line; the manager
        // receives the UI object's CanvasGroup.
        Add<ScreenEffectManager>("ScreenEffectManager").mainUICanvasGroup = ui.AddComponent<CanvasGroup>();
        // From here on, Add<T>(name) places objects under UI, where CloseWindows looks for
        // controllers.
        container = ui.transform;
        ResourceUIController resourceUI = Add<ResourceUIController>("ResourceUI");
        resourceUI.expSlider = Add<CounterSliderUI>(resourceUI.transform, "ExpSlider");
        MainQuestSlotUI questSlot = Add<MainQuestSlotUI>("MainQuestSlot");
        questSlot.emoticonUI = Add<EmoticonUI>(questSlot.transform, "Emoticon");
        Add<MainQuestPopUpUIController>("MainQuestPopUp");
        Add<DialogUIcontroller>("Dialog");
        ScheduleUI scheduleUI = Add<ScheduleUI>("ScheduleUI");
        scheduleUI.scheduleWindow = Add<Popup>(scheduleUI.transform, "ScheduleWindow").gameObject;
        scheduleUI.moveNextMonthTicketUI = Add<TicketUI>(scheduleUI.transform, "MoveNextMonthTicket");
        // The contest slot is a prefab for ScheduleUI; its TutorialLock child is added and then
        // switched off.
        ContestScheduleSlot contestSlot = Prefab<ContestScheduleSlot>("ContestScheduleSlot");
        contestSlot.tutorialLock = Add<TutorialLock>(contestSlot.transform, "TutorialLock");
        contestSlot.tutorialLock.enabled = false;
        scheduleUI.contestSlotPrefab = contestSlot.gameObject;
        MonthScheduleUI monthSchedule = Prefab<MonthScheduleUI>("MonthSchedule");
        monthSchedule.selectedMasks = new GameObject[] { Child(monthSchedule.transform, "SelectedMask") };
        monthSchedule.disableMasks = new GameObject[] { Child(monthSchedule.transform, "DisableMask") };
        // The small contest slot is held by the month schedule prefab, which the year controller
        // receives as its own prefab.
        monthSchedule.contestPrefab = Prefab<ContestScheduleSlotSmall>("ContestScheduleSlotSmall").gameObject;
        ScheduleYearUIController scheduleYear = Add<ScheduleYearUIController>("ScheduleYearUI");
        scheduleYear.monthSchedulePrefab = monthSchedule.gameObject;
        scheduleYear.scheduleYearWindow = Add<Popup>(scheduleYear.transform, "ScheduleYearWindow").gameObject;
        SettingMenuUIController settingMenu = Add<SettingMenuUIController>("SettingMenu");
        Add<Text>(settingMenu.transform, "Title").gameObject.AddComponent<TextLocalizer>().key = "settings";
        Add<NoticeUIController>("NoticeUI");
        Add<SeasonSticker>("SeasonSticker");
        Add<CenterTextUIcontroller>("CenterText");
        Add<CentralSystemMessageUIcontroller>("CentralSystemMessage");
        Add<msgPopupUIController>("MsgPopup");
        Add<LockConditionUIController>("LockCondition");
        Add<SubMenuUIController>("SubMenu");
        Add<RewardBoxRenderUIController>("RewardBoxRender");
        // One thumbnail slot prefab is shared by the animal selector and the garden info popup.
        GameObject animalSlot = Prefab<AnimalThumnailSlotUI>("AnimalThumnailSlot").gameObject;
        Add<SelectAnimalUIController>("SelectAnimal").animalSlotPrefab = animalSlot;
        Add<ExploreAndContestSelectUIController>("ExploreAndContestSelect").contestLevelSlotPrefab = Prefab<ContestLevelSelectSlot>("ContestLevelSelectSlot").gameObject;
        ExploreSelectUIController exploreSelect = Add<ExploreSelectUIController>("ExploreSelect");
        ExploreSlot exploreSlot = Prefab<ExploreSlot>("ExploreSlot");
        AnimalBookThumnailSlot animalBookSlot = Prefab<AnimalBookThumnailSlot>("AnimalBookThumnailSlot");
        animalBookSlot.counterSliderUI = Add<CounterSliderUI>(animalBookSlot.transform, "CardCounter");
        // The animal book slot prefab serves the explore slot, the animal book and, through this
        // field, the purchase slot.
        exploreSlot.AnimalThumnailSlotPrefab = animalBookSlot.gameObject;
        exploreSlot.AnimalThumnailSlotParent = Child(exploreSlot.transform, "AnimalThumnailSlots").transform;
        exploreSelect.ExploreSlotPrefab = exploreSlot.gameObject;
        exploreSelect.ExploreSlotParent = Child(exploreSelect.transform, "ExploreSlots").transform;
        // Three holders in the explore slot prefab and three cells in the explore selector, named
        // Holder0 to Holder2 and Cell0 to Cell2.
        for (int i = 0; i < 3; i++)
        {
            Child(exploreSlot.AnimalThumnailSlotParent, "Holder" + i);
            Child(exploreSelect.ExploreSlotParent, "Cell" + i);
        }
        exploreSelect.GraduatedAnimalPrefab = Prefab<ExploreLockAnimalSlot>("ExploreLockAnimalSlot").gameObject;
        Add<ExplorePopupUIController>("ExplorePopup").exploreAnimalSlotPrefab = Prefab<ExploreAnimalSlot>("ExploreAnimalSlot").gameObject;
        Add<PetUIController>("PetUI");
        Add<PlatformMenuUIController>("PlatformMenu");
        CageInfoPopupUIController cageInfo = Add<CageInfoPopupUIController>("CageInfoPopup");
        cageInfo.envObjectSlotPrefab = Prefab<EnvObjectSlot>("EnvObjectSlot").gameObject;
        cageInfo.animalSlotPrefab = animalSlot;
        GardenSelectSlot gardenSelectSlot = Prefab<GardenSelectSlot>("GardenSelectSlot");
        gardenSelectSlot.btn = Add<GrayDisableButton>(gardenSelectSlot.transform, "Button");
        cageInfo.gardenSelectSlotPrefab = gardenSelectSlot.gameObject;
        cageInfo.currentLevelInfo = Add<EnvObjectInfoUI>(cageInfo.transform, "CurrentLevelInfo");
        cageInfo.nextLevelInfo = Add<EnvObjectInfoUI>(cageInfo.transform, "NextLevelInfo");
        // The move button takes the user to the next garden, from the last back to the first.
        Add<CageMoveBtnGuide>("CageMoveBtn").gameObject.AddComponent<Button>().onClick.AddListener(
            () => cageManager.ChangeCurrentCage((cageManager.currentCageIndex + 1) % cageManager.CageArray.Length));
        // A costume part's picture, for the wardrobe and the inventory.
        List<GameObject> costumePartUIs = new List<GameObject>();
        // One UI prefab per costumePartTable key, each with a single Image as its colour part; the
        // wrapped list is shared by the inventory slot and the costume part slot.
        foreach (string key in gameData.costumePartTable.Keys)
        {
            CostumePartUI costumePartUI = Prefab<CostumePartUI>(key);
            costumePartUI.ColorPart = new Image[] { costumePartUI.gameObject.AddComponent<Image>() };
            costumePartUIs.Add(costumePartUI.gameObject);
        }
        ScriptableObjectGameObjectList costumePartUIList = GameObjectList(costumePartUIs);
        InventoryItemSlotUI inventorySlot = Prefab<InventoryItemSlotUI>("InventoryItemSlot");
        inventorySlot.costumePartsGOList = costumePartUIList;
        Add<InventoryUIController>("InventoryUI").itemSlotPrefab = inventorySlot.gameObject;
        CostumePartSlotUI costumePartSlot = Prefab<CostumePartSlotUI>("CostumePartSlot");
        costumePartSlot.costumePartsGOList = costumePartUIList;
        // The set slot holds the part slot prefab, and the costume controller below takes both
        // prefabs.
        CostumeSetSlotUI costumeSetSlot = Prefab<CostumeSetSlotUI>("CostumeSetSlot");
        costumeSetSlot.costumePartSlotUIPrefab = costumePartSlot.gameObject;
        CostumeUIController costume = Add<CostumeUIController>("CostumeUI");
        costume.costumeSetSlotPrefab = costumeSetSlot.gameObject;
        costume.costumePartSlotPrefab = costumePartSlot.gameObject;
        // The equipped set is a scene object rather than a prefab, so it needs the part slot
        // prefab set on it as well.
        costume.equippedSetSlot = Add<CostumeSetSlotUI>(costume.transform, "EquippedSet");
        costume.equippedSetSlot.costumePartSlotUIPrefab = costumePartSlot.gameObject;
        EnvObjectListUI envObjectEntry = Prefab<EnvObjectListUI>("EnvObjectList");
        envObjectEntry.SimpleAnimalSlotPrefab = Prefab<SimpleAnimalThumnail>("SimpleAnimalThumnail").gameObject;
        Add<EnvObjectBookUIController>("EnvObjectBook").envObjectListPrefab = envObjectEntry.gameObject;
        AnimalInfoUIController animalInfo = Add<AnimalInfoUIController>("AnimalInfo");
        animalInfo.statSlotPrefab = Prefab<animalStatSlot>("AnimalStatSlot").gameObject;
        MoodSlotUI moodSlot = Prefab<MoodSlotUI>("MoodSlot");
        // The heart's GrayImageUI sits on the same object as its Image.
        moodSlot.heartGrayImageUI = Add<Image>(moodSlot.transform, "Heart").gameObject.AddComponent<GrayImageUI>();
        animalInfo.moodSlotPrefab = moodSlot.gameObject;
        animalInfo.envConditionSlot = Add<AnimalConditionInfoSlot>(animalInfo.transform, "EnvCondition");
        animalInfo.envConditionSlot.sliderUI = Add<ColorSliderUI>(animalInfo.envConditionSlot.transform, "Gauge");
        Add<AnimalBookUIController>("AnimalBook").animalThumnailSlotPrefab = animalBookSlot.gameObject;
        GraduationBookUIController graduationBook = Add<GraduationBookUIController>("GraduationBook");
        GraduationAnimalSlot graduationAnimal = Prefab<GraduationAnimalSlot>("GraduationAnimalSlot");
        // One badge prefab is shared by the graduation animal slot and the achievement description
        // slot.
        graduationAnimal.achivementBadgePrefab = Prefab<AchievementBadgeUI>("AchievementBadge").gameObject;
        graduationBook.graduationAnimalSlotPrefab = graduationAnimal.gameObject;
        GraduationAchievementDescSlot achievementDesc = Prefab<GraduationAchievementDescSlot>("GraduationAchievementDescSlot");
        achievementDesc.achivementBadgePrefab = graduationAnimal.achivementBadgePrefab;
        graduationBook.achievementDescSlotPrefab = achievementDesc.gameObject;
        graduationBook.trophyPrefab = Prefab<GraduationTrophyNameTag>("GraduationTrophy").gameObject;
        KitchenUIController kitchen = Add<KitchenUIController>("KitchenUI");
        kitchen.itemSlotPrefab = Prefab<KitchenItemSlotUI>("KitchenItemSlot").gameObject;
        kitchen.kitchenWindow = Add<Popup>(kitchen.transform, "KitchenWindow").gameObject;
        Add<MusicBoxUIController>("MusicBoxUI").musicListSlotPrefab = Prefab<MusicListSlot>("MusicListSlot").gameObject;
        ScreenShotUIController screenShot = Add<ScreenShotUIController>("ScreenShotUI");
        screenShot.itemSlotPrefab = Prefab<ScreenShotItemSlotUI>("ScreenShotItemSlot").gameObject;
        // The frame handle gets move and size receivers; the deco handle below also gets a rotate
        // receiver.
        FrameManufulateUI frame = Add<FrameManufulateUI>(screenShot.transform, "Frame");
        frame.DragMoveReceiver = Add<DragReceiver>(frame.transform, "Move");
        frame.DragSizeReceiver = Add<DragReceiver>(frame.transform, "Size");
        frame.fadeUI = Add<FadeUI>(frame.transform, "Fade");
        frame.baseScreenShotRectTrans = Add<RectTransform>(frame.transform, "ScreenShot");
        frame.frameRectTrans = Add<RectTransform>(frame.transform, "FrameImage");
        screenShot.frameManufulateUI = frame;
        // The frame image is an Image on the same FrameImage object that the frame references as
        // its rect.
        screenShot.frameImage = frame.frameRectTrans.gameObject.AddComponent<Image>();
        ScreenShotDecoSlot decoSlot = Prefab<ScreenShotDecoSlot>("ScreenShotDecoSlot");
        ManufulateUI decoHandle = Add<ManufulateUI>(decoSlot.transform, "Handle");
        decoHandle.DragMoveReceiver = Add<DragReceiver>(decoHandle.transform, "Move");
        decoHandle.DragRotateReceiver = Add<DragReceiver>(decoHandle.transform, "Rotate");
        decoHandle.DragSizeReceiver = Add<DragReceiver>(decoHandle.transform, "Size");
        decoHandle.fadeUI = Add<FadeUI>(decoHandle.transform, "Fade");
        screenShot.decoSlotPrefab = decoSlot.gameObject;
        // The buy button carries the store's button, which an in-app row turns on.
        purchaseSlotUI purchaseSlot = Prefab<purchaseSlotUI>("PurchaseSlot");
        // The purchase slot reuses the animal book slot prefab that was picked for the explore
        // slot.
        purchaseSlot.animalSlotPrefab = exploreSlot.AnimalThumnailSlotPrefab;
        purchaseSlot.buyBtn = Add<Button>(purchaseSlot.transform, "BuyBtn");
        purchaseSlot.iapButton = purchaseSlot.buyBtn.gameObject.AddComponent<IAPButton>();
        purchaseSlot.iapButton.enabled = false;
        purchaseSlot.LockGO = Child(purchaseSlot.transform, "Lock");
        purchaseSlot.LockGO.SetActive(false);
        // Shop and costume shop share one purchase slot prefab; each window is a direct child of
        // its controller, which is the case CloseWindows deactivates.
        ShopUIController shop = Add<ShopUIController>("ShopUI");
        shop.shopUI = Child(shop.transform, "ShopWindow");
        shop.slotParent = Child(shop.shopUI.transform, "Slots").transform;
        shop.purchaseSlotPrefab = purchaseSlot.gameObject;
        shop.freeCardTicketUI = Add<TicketUI>(shop.transform, "FreeCardAd");
        shop.foodTicketUI = Add<TicketUI>(shop.transform, "FoodAd");
        CostumeShopUIController costumeShop = Add<CostumeShopUIController>("CostumeShopUI");
        costumeShop.costumeShopUI = Child(costumeShop.transform, "CostumeShopWindow");
        costumeShop.slotParent = Child(costumeShop.costumeShopUI.transform, "Slots").transform;
        costumeShop.purchaseSlotPrefab = purchaseSlot.gameObject;
        costumeShop.freeCostumeTicketUI = Add<TicketUI>(costumeShop.transform, "FreeCostumeAd");
        DailyRewardUIContoller dailyReward = Add<DailyRewardUIContoller>("DailyRewardUI");
        // Seven day slots, each named after its index plus one, so they run from Day1 to Day7.
        dailyReward.daySlots = new DailyRewardSlot[7];
        for (int i = 0; i < dailyReward.daySlots.Length; i++)
            dailyReward.daySlots[i] = Add<DailyRewardSlot>(dailyReward.transform, "Day" + (i + 1));
        AchievementUIController achievement = Add<AchievementUIController>("AchievementUI");
        achievementSlotUI achievementSlot = Prefab<achievementSlotUI>("AchievementSlot");
        achievementSlot.rewardBtnImage = Add<Image>(achievementSlot.transform, "RewardBtn").gameObject.AddComponent<GrayImageUI>();
        achievement.achievementSlotPrefab = achievementSlot.gameObject;
        achievement.achievementWindow = Add<Popup>(achievement.transform, "AchievementWindow").gameObject;
        // The item slot is a toggle; its draggable copy of the item image is dropped on an animal.
        ItemSlotUI itemSlot = Prefab<ItemSlotUI>("ItemSlot");
        itemSlot.gameObject.AddComponent<Toggle>();
        itemSlot.itemImage = Add<Image>(itemSlot.transform, "ItemImage");
        itemSlot.itemImage.gameObject.AddComponent<GrayImageUI>();
        itemSlot.dragableItemImage = Add<Image>(itemSlot.transform, "DragableItemImage");
        itemSlot.dragableItemImage.gameObject.AddComponent<RectTransform>();
        itemSlot.dragableItemImage.gameObject.AddComponent<DragDrapItem>();
        ItemSelectDropUIController itemSelectDrop = Add<ItemSelectDropUIController>("ItemSelectDrop");
        itemSelectDrop.itemSlotPrefab = itemSlot.gameObject;
        itemSelectDrop.itemSlotParent = Add<ToggleGroup>(itemSelectDrop.transform, "ItemSlots").transform;

        // The menu buttons, each locked until a tutorial quest opens its menu.
        Transform menu = Child(ui.transform, "Menu").transform;
        // Created under UI/Menu directly rather than through the container; each TutorialLock
        // takes its object's name as its menuKey and gets a Button on the same object.
        foreach (string key in MENU_BUTTONS)
        {
            TutorialLock tutorialLock = Add<TutorialLock>(menu, key);
            tutorialLock.menuKey = key;
            tutorialLock.button = tutorialLock.gameObject.AddComponent<Button>();
        }

        AnimalQuestSlotUI animalQuestSlot = Prefab<AnimalQuestSlotUI>("AnimalQuestSlot");
        animalQuestSlot.emoticonUI = Add<EmoticonUI>(animalQuestSlot.transform, "Emoticon");
        // One animal prefab per AnimalType value, named by ToString and registered under "CH/"
        // followed by that name; every animal gets the same quest slot prefab.
        foreach (AnimalType type in Enum.GetValues(typeof(AnimalType)))
            Resources.Register("CH/" + type, AnimalPrefab(type.ToString(), animalQuestSlot.gameObject));
        // Made before the fill loop below, so this prefab and its two buff prefabs are filled too.
        Resources.Register("CH/animalCommonPrefab", AnimalCommonPrefab());

        // Every NewPrefab call in Build comes before this loop, so each prefab gets Lists and then
        // SceneFill.Fill; because Lists runs first, the fields it sets are no longer null when
        // Fill runs.
        foreach (GameObject prefab in prefabs)
        {
            Lists(prefab);
            SceneFill.Fill(prefab);
        }
        Lists(root);
        SceneFill.Fill(root);
        // Windows are closed before activation, so they are already off when the root's components
        // wake.
        CloseWindows(ui);
        // Activating the root sends Awake and OnEnable to the components under it.
        root.SetActive(true);

        // The foods, meals, snacks, decorations, shop items, costume sets and picture items have a
        // sprite each, named after the item.
        foreach (IEnumerable<string> keys in new IEnumerable<string>[] { gameData.foodTable.Keys, gameData.mealTable.Keys, gameData.snackTable.Keys, gameData.envObjectTable.Keys,
            gameData.resourceItemData.Keys, gameData.specialOfferItemData.Keys, gameData.cardCollectionData.Keys, gameData.teacherCardCollectionData.Keys,
            gameData.costumeShopItemData.Keys, gameData.costumeSetTable.Keys, gameData.ScreenShotItemTable.Keys })
            foreach (string key in keys)
                sprites.spriteList.Add(new Sprite { name = key });
        // Each field key gives two sprites, for example forest gives forest_btn and forest_BG.
        foreach (string field in gameData.fieldDataTable.Keys)
        {
            sprites.spriteList.Add(new Sprite { name = field + "_btn" });
            sprites.spriteList.Add(new Sprite { name = field + "_BG" });
        }
    }

    /// <summary>
    /// The new object starts at the world origin and SetParent keeps that world position, so under
    /// a parent at the origin its local position is zero; Build sets positions after parenting
    /// where it needs them.
    /// </summary>
    internal static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Creates the child and adds T in one step, returning the component so that callers can wire
    /// its fields.
    /// </summary>
    internal static T Add<T>(Transform parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    /// <summary>
    /// Uses the current container, so the result depends on whether Build has switched it to the UI
    /// yet.
    /// </summary>
    static T Add<T>(string name) where T : Component
    {
        return Add<T>(container, name);
    }

    /// <summary>
    /// The sound lists are set with the other lists; each animal voice gets one clip.
    /// </summary>
    internal static void Sounds(Transform parent)
    {
        SoundManager sound = Add<SoundManager>(parent, "SoundManager");
        // Every public field of type AudioClip[] gets a one-clip array with the clip named after
        // the field; since the field is then non-null, Lists leaves it alone.
        foreach (FieldInfo field in typeof(SoundManager).GetFields())
            if (field.FieldType == typeof(AudioClip[]))
                field.SetValue(sound, new AudioClip[] { new AudioClip { name = field.Name } });
    }

    /// <summary>
    /// The windows and popups of the UI controllers start closed, as the scene file holds them.
    /// </summary>
    internal static void CloseWindows(GameObject ui)
    {
        // Passing true includes inactive objects, so popups under already hidden parents are
        // switched off as well.
        foreach (Popup popup in ui.GetComponentsInChildren<Popup>(true))
            popup.gameObject.SetActive(false);
        // Only types whose lower-cased name contains "uicont" count: ShopUIController and
        // DialogUIcontroller qualify, but ScheduleUI does not, so its window closes only because
        // it carries a Popup.
        foreach (MonoBehaviour controller in ui.GetComponentsInChildren<MonoBehaviour>(true))
            if (controller.GetType().Name.ToLower().Contains("uicont"))
                foreach (FieldInfo field in controller.GetType().GetFields())
                {
                    // Fields of other types give null and fail the check below.
                    GameObject window = field.FieldType == typeof(GameObject) ? (GameObject)field.GetValue(controller) : null;
                    // A field counts as a window only when it holds a GameObject that is a direct
                    // child of the controller, so ShopWindow under ShopUI is closed and objects
                    // elsewhere are left as they are.
                    if (window != null && window.transform.parent == controller.transform)
                        window.SetActive(false);
                }
    }

    internal static GameObject NewPrefab(string name)
    {
        // Host.NewPrefab makes the object; recording it here is what puts it through the fill loop
        // in Build.
        GameObject prefab = Host.NewPrefab(name);
        prefabs.Add(prefab);
        return prefab;
    }

    /// <summary>
    /// A UI slot prefab with its component.
    /// </summary>
    internal static T Prefab<T>(string name) where T : Component
    {
        // The RectTransform is added before T, so T is attached to an object that is already a UI
        // element.
        GameObject prefab = NewPrefab(name);
        prefab.AddComponent<RectTransform>();
        return prefab.AddComponent<T>();
    }

    /// <summary>
    /// One blank sprite for each name of the enums the code looks sprites up by; the badges are named
    /// by rank.
    /// </summary>
    static ScriptableObjectSpriteList SpriteList()
    {
        ScriptableObjectSpriteList list = ScriptableObject.CreateInstance<ScriptableObjectSpriteList>();
        list.spriteList = new List<Sprite>();
        // Every member name of these nine enums becomes a sprite of the same name.
        foreach (Type type in new Type[] { typeof(AnimalType), typeof(ResourceType), typeof(Emoticon), typeof(RewardSpriteType),
            typeof(AnimalStatBonusType), typeof(MoodSlotUI.MoodType), typeof(ResourceManager.etc_item_type), typeof(QuestGoalType), typeof(SkillType) })
            foreach (string name in Enum.GetNames(type))
                list.spriteList.Add(new Sprite { name = name });
        // Season sprites are prefixed, so a season member X gives seasonSticker_X.
        foreach (string season in Enum.GetNames(typeof(SeasonType)))
            list.spriteList.Add(new Sprite { name = "seasonSticker_" + season });
        foreach (string name in new string[] { "inventory", "gardenName0", "gardenName1", "exploreField_1_btn", "exploreField_2_btn", "exploreField_3_btn", "0", "1", "2", "3", "naru", "ads_card", "gem_l" })
            list.spriteList.Add(new Sprite { name = name });
        // Each ContestType name gives two sprites: Contest_ and selectContest_, each followed by
        // the name.
        foreach (string contest in Enum.GetNames(typeof(ContestType)))
        {
            list.spriteList.Add(new Sprite { name = "Contest_" + contest });
            list.spriteList.Add(new Sprite { name = "selectContest_" + contest });
        }
        // Stat sprites carry the stat_ prefix followed by the AnimalStatType name.
        foreach (string stat in Enum.GetNames(typeof(AnimalStatType)))
            list.spriteList.Add(new Sprite { name = "stat_" + stat });
        return list;
    }

    internal static ScriptableObjectGameObjectList GameObjectList(List<GameObject> objects)
    {
        ScriptableObjectGameObjectList list = ScriptableObject.CreateInstance<ScriptableObjectGameObjectList>();
        // The list field is private, so it is set by reflection; the given List object itself is
        // stored, so later changes to it show through the wrapper.
        typeof(ScriptableObjectGameObjectList).GetField("GameObjectList", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(list, objects);
        return list;
    }

    /// <summary>
    /// Every serialized field left unset under go gets what the scene file would hold: the
    /// scene's sprite and sound lists, or an empty array or list.
    /// </summary>
    internal static void Lists(GameObject go)
    {
        // Includes inactive objects.
        foreach (MonoBehaviour component in go.GetComponentsInChildren<MonoBehaviour>(true))
            for (Type type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Skips fields that are neither public nor marked with SerializeField, fields
                    // marked NonSerialized, and fields already holding a value, so anything Build
                    // wired stays as it is.
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false) || field.IsDefined(typeof(NonSerializedAttribute), false) || field.GetValue(component) != null)
                        continue;
                    Type fieldType = field.FieldType;
                    if (fieldType == typeof(ScriptableObjectSpriteList))
                        field.SetValue(component, sprites);
                    else if (fieldType == typeof(ScriptableObjectSoundList))
                        field.SetValue(component, sounds);
                    else if (fieldType.IsArray && fieldType.GetArrayRank() == 1)
                        field.SetValue(component, Array.CreateInstance(fieldType.GetElementType(), 0));
                    else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
                        field.SetValue(component, Activator.CreateInstance(fieldType));
                }
    }

    /// <summary>
    /// The animal model: its stat and behaviour components on the root (the event maker with the
    /// slot its quests show in), the face, the petting collider (layer "animal") with its
    /// PetObject below, and its costume parts.
    /// </summary>
    static GameObject AnimalPrefab(string name, GameObject animalQuestSlot)
    {
        // name is an AnimalType name; it names the prefab and selects which costume parts belong
        // to it.
        GameObject prefab = NewPrefab(name);
        prefab.AddComponent<AnimalMovement>();
        AnimalFXrender fx = prefab.AddComponent<AnimalFXrender>();
        prefab.AddComponent<AnimalEventMaker>().animalQuestSlotPrefab = animalQuestSlot;
        prefab.AddComponent<AnimalController>();
        prefab.AddComponent<AnimalStat>();
        // The face is a child named Face, and its renderer is handed to the FX renderer.
        fx.faceRenderer = Add<FaceRenderer>(prefab.transform, "Face");
        GameObject body = Child(prefab.transform, "Body");
        body.layer = LayerMask.NameToLayer("animal");
        body.AddComponent<BoxCollider>();
        body.AddComponent<ClickTransfer>();
        Add<PetObject>(body.transform, "PetObject");
        // The invent contest's bee stings show as marks, hidden until stung.
        BumpMark bumpMark = prefab.AddComponent<BumpMark>();
        // Five marks, BumpMark0 to BumpMark4, sit directly under the prefab.
        bumpMark.bumpMark = new GameObject[5];
        for (int i = 0; i < bumpMark.bumpMark.Length; i++)
            bumpMark.bumpMark[i] = Child(prefab.transform, "BumpMark" + i);

        // A costume part of its kind, hidden until worn, per costumePartTable row.
        List<GameObject> costumeParts = new List<GameObject>();
        // A part belongs to this animal when its animalType name equals the prefab name; each
        // becomes a child named by the part key, with one SpriteRenderer as its colour part. If no
        // rows match, the costume set gets an empty array.
        foreach (CostumePartData part in GameDataManager.Instance.gameData.costumePartTable.Values)
            if (part.animalType.ToString() == name)
            {
                GameObject costumePart = Child(prefab.transform, part.key);
                costumePart.AddComponent<CostumePart>().ColorPart = new SpriteRenderer[] { costumePart.AddComponent<SpriteRenderer>() };
                costumeParts.Add(costumePart);
            }
        prefab.AddComponent<CostumeSet>().costumeParts = costumeParts.ToArray();
        return prefab;
    }

    /// <summary>
    /// The UI every animal carries, with the buff effects it shows.
    /// </summary>
    static GameObject AnimalCommonPrefab()
    {
        GameObject prefab = NewPrefab("animalCommonPrefab");
        // The holder references six UI children, each created under this prefab.
        AnimalCommonObjectHolder holder = prefab.AddComponent<AnimalCommonObjectHolder>();
        holder.emoticonUI = Add<EmoticonUI>(prefab.transform, "Emoticon");
        holder.petTutorial = Add<PetTutorial>(prefab.transform, "PetTutorial");
        holder.talkBalloonUI = Add<TalkBalloonUI>(prefab.transform, "TalkBalloon");
        holder.namePlateUI = Add<NamePlateUI>(prefab.transform, "NamePlate");
        holder.worldRewardUI = Add<WorldRewardUI>(prefab.transform, "WorldReward");
        holder.selectedCircleUI = Add<SelectedCircleUI>(prefab.transform, "SelectedCircle");
        // Both buff prefabs go through NewPrefab, so they are filled with the others, and are
        // wrapped in a list for the holder.
        holder.fxList = GameObjectList(new List<GameObject> { NewPrefab("HappyBuf"), NewPrefab("UnHappyBuf") });
        return prefab;
    }
}

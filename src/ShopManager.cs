/*
 * Turns shop purchases, ad rewards and event packages into RewardBox contents and hands them to
 * RewardBoxRenderUIController. It pays through ResourceManager and spends ad tickets through
 * TicketManager. OnPurchaseConfirm reads the item chosen in ShopUIController and charges gold or
 * gems unless it is an in-app item. It then builds or looks up the matching box by key, refreshes
 * the shop panel and saves with the Purchase reason. Separately, a news line is rerolled on every
 * month change from texts tied to the animals now in cages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour 
{
	#region SINGLETON PATTERN
	public static ShopManager instance;

	void Awake()
	{
		// A second ShopManager destroys its whole GameObject, so the first instance to wake stays
		// the one held in the static field.
		if (instance == null)
		{
			instance = this;
		}
		else if(instance != this )
		{
            Destroy(this.gameObject);
		}		
    }
    #endregion
    public bool bought_startpackage =false;
	public bool bought_event_panda = false;
	public bool bought_teacherpackage = false;
	[HideInInspector]
	public string news;


	// Use this for initialization
	void Start () 
	{
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the static monthChanged event from
	/// calling this object while it is disabled.
	/// </summary>
	void OnEnable()
	{
		ScheduleManager.monthChanged += UpdateNewsWrapper;
	}

	void OnDisable()
	{
		ScheduleManager.monthChanged -= UpdateNewsWrapper;
	}

	/// <summary>
	/// Clears all three one-time purchase flags and then rolls a new news line, so
	/// CageManager.instance must already be available, as UpdateNews requires.
	/// </summary>
	public void Reset()
	{
		bought_startpackage =false;
		bought_event_panda = false;
		bought_teacherpackage = false;
        UpdateNews();
	}

    /// <summary>
    /// Builds the luxury snack set from 20 independent draws, each taking the last snack of a
    /// random snackSetTable entry's snack1 array. Repeats share one dictionary entry: drawing the
    /// same snack three times gives a count of 3, and the counts always total 20.
    /// </summary>
    public RewardBox MakeSnacksetBoxRewardBox()
    {
        RewardBox box = new RewardBox();
        box.key = "luxurySnackSet";
		box.playOpenScene = true;
        for (int i=0; i< 20; ++i)
		{
			// Range with int arguments excludes the maximum, so num runs from 0 to Count - 1, and
			// ElementAt picks by the table's enumeration order.
			var num = UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.snackSetTable.Count);
            var key = GameDataManager.Instance.gameData.snackSetTable.ElementAt(num).Value.snack1.Last();
			if(box.snack.ContainsKey(key)){
				box.snack[key] = box.snack[key] + 1;
			}else{
				box.snack.Add(GameDataManager.Instance.gameData.snackSetTable.ElementAt(num).Value.snack1.Last(), 1);
			}
        }
        return box;
	}

	/// <summary>
	/// Three draws, each choosing only among the first three entries of snackSetTable (a is 0, 1 or
	/// 2) and then a random snack from that entry's whole snack1 array, so the table needs at least
	/// three entries.
	/// </summary>
	public RewardBox MakeAds_SnackRewardBox()
	{
		RewardBox box = new RewardBox();
		for (int i = 0; i < 3; ++i)
		{
			var a = UnityEngine.Random.Range(0, 3);
			var key = GameDataManager.Instance.gameData.snackSetTable.ElementAt(a).Value.snack1[UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.snackSetTable.ElementAt(a).Value.snack1.Length)];
            if (box.snack.ContainsKey(key))
			{
				box.snack[key] = box.snack[key] + 1;
			}
			else
			{
				box.snack.Add(key, 1);
			}
		}
		return box;
	}

	/// <summary>
	/// The initializer without new adds treeOfHappiness into the envObject dictionary that
	/// RewardBox already holds, next to the 80 gems.
	/// </summary>
	public RewardBox MakeStartPackageRewardBox()
    {
        return new RewardBox
        {
            gem = 80,
            envObject =
            {
                {"treeOfHappiness",1 },
            }
        };
    }

    public RewardBox MakeEvent_Xmas_RewardBox()
    {
        RewardBox reward = new RewardBox();
        reward.envObject.Add("x-masTree", 1);
        reward.envObject.Add("x-masBox", 1);
        reward.envObject.Add("snowbear", 1);

        var partName1 = "rudolph_headband";
        // Part keys take the form name#colorIndex, with the index below the part's colorCode
        // length; with three colors this yields rudolph_headband#0, #1 or #2. Every part name used
        // must be a key of costumePartTable.
        var partName1_full = partName1 + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[partName1].colorCode.Length);
        reward.costumeParts.Add(partName1_full, 1);
        var partName2 = "rudolph_antler";
        var partName2_full = partName2 + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[partName2].colorCode.Length);
        reward.costumeParts.Add(partName2_full, 1);
        var partName3 = "rudolph_twinklepoint";
        var partName3_full = partName3 + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[partName3].colorCode.Length);
        reward.costumeParts.Add(partName3_full, 1);
        var partName4 = "rudolph_muffler";
        var partName4_full = partName4 + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[partName4].colorCode.Length);
        reward.costumeParts.Add(partName4_full, 1);
        reward.specialInvitecard.Add(AnimalType.fox, 1);

		return reward;
    }

    public RewardBox MakeEvent_newyear_RewardBox()
    {
        RewardBox reward = new RewardBox();

		var partName1 = "KKing_body";
		var partName1_full = partName1 + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[partName1].colorCode.Length);
		reward.costumeParts.Add(partName1_full, 1);

		var partName2 = "KKing_crown";
		var partName2_full = partName2 + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[partName2].colorCode.Length);
		reward.costumeParts.Add(partName2_full, 1);

		var partName3 = "KKing_boots";
		var partName3_full = partName3 + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[partName3].colorCode.Length);
		reward.costumeParts.Add(partName3_full, 1);

        reward.specialInvitecard.Add(AnimalType.bear, 1);
		reward.gold = 10000;

		return reward;
    }

	public RewardBox MakeEvent_pandasleepy_RewardBox()
    {
        RewardBox reward = new RewardBox();

        var partName1 = "Sleepy_beany";
        var partName1_full = partName1 + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[partName1].colorCode.Length);
        reward.costumeParts.Add(partName1_full, 1);

        var partName2 = "Sleepy_eyeblocker";
        var partName2_full = partName2 + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[partName2].colorCode.Length);
        reward.costumeParts.Add(partName2_full, 1);

        var partName3 = "Sleepy_hoody";
        var partName3_full = partName3 + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[partName3].colorCode.Length);
        reward.costumeParts.Add(partName3_full, 1);

        var partName4 = "Sleepy_socks";
        var partName4_full = partName4 + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[partName4].colorCode.Length);
        reward.costumeParts.Add(partName4_full, 1);

        return reward;
    }

    /// <summary>
    /// Adapts the int-taking monthChanged event to UpdateNews; the month number is ignored.
    /// </summary>
    void UpdateNewsWrapper(int num)
    {
        UpdateNews();
    }

    /// <summary>
    /// Each line in candidates has an equal chance. Texts are added once per caged normal animal,
    /// so two animals of one type add that type's list twice and make its lines more likely;
    /// news_etc is added once. Indexing needs at least one candidate in total.
    /// </summary>
    public void UpdateNews()
    {
        var candidates = new List<string>();
        // Cage에 있는 동물들의 뉴스 수집
        var allCageStats = CageManager.instance.GetAllCageNormalAnimalStats();
        foreach (var item in allCageStats)
        {
            var type = item.data.animalType;
            var newsList = TextHelper.GetRandomTextList("news_" + type);
            foreach (var news in newsList)
            {
                candidates.Add(news);
            }
        }

        var newsEtcList = TextHelper.GetRandomTextList("news_etc");
        foreach (var item in newsEtcList)
        {
            candidates.Add(item);
        }

        int pick = UnityEngine.Random.Range(0, candidates.Count);
        news = candidates[pick];
    }

    void Update () 
	{		
	}

    /// <summary>
    /// The table key is checked before the ticket, so no ad ticket is spent when the freeCard box
    /// is missing; the box renders only when UseTicket returns true.
    /// </summary>
    public void GiveFreeCard()
    {
		if (GameDataManager.Instance.gameData.rewardBoxTable.ContainsKey(RewardedAdType.freeCard.ToString()))
        {
			if (TicketManager.instance.adsTicketData[RewardedAdType.freeCard.ToString()].UseTicket())
            {
                RewardBoxRenderUIController.instance.StartRenderReward(GameDataManager.Instance.gameData.rewardBoxTable[RewardedAdType.freeCard.ToString()]);
            }
        }else{
            Debug.LogError("rewardBoxTable에 다음키가 없습니다 ." + RewardedAdType.freeCard.ToString());
        }
    }

	/// <summary>
	/// Closes the costume shop before rendering, when the ad ticket is spent. AfterBuyItem is
	/// passed along as the render callback.
	/// </summary>
	public void GiveFreeCostume(){
		// This Close runs before the ticket check, so the costume shop closes whether or not a
		// ticket is left.
		CostumeShopUIController.instance.Close();
        if (TicketManager.instance.adsTicketData[RewardedAdType.freeCostume.ToString()].UseTicket())
        {
            RewardBoxRenderUIController.instance.StartRenderReward(
                CostumeHelper.MakeRandomCostumePartsBox(1),
                CostumeShopUIController.instance.AfterBuyItem);
        }
    }

	/// <summary>
	/// Settles the item selected in the shop UI. Gem and gold items are paid here before the
	/// reward, in their own price type; IAP items spend nothing. Every branch then ends with the panel refresh and the saves below.
	/// </summary>
	public void OnPurchaseConfirm()
	{
		var boughtItem = ShopUIController.instance.selectedShopItem;

        // Gold items pay their price as is; every other non-IAP item pays in gems with the price
        // cast to int. IAP items skip both branches.
        if (boughtItem.IAP == false && boughtItem.resourceType == ResourceType.gold)
        {
            ResourceManager.instance.spendGold(boughtItem.price);
        }
        else if (boughtItem.IAP == false)
        {
			ResourceManager.instance.SpendGem((int)boughtItem.price);
            Debug.Log("Gem_spend:ShopItem " + (string)boughtItem.key + " " + (string)boughtItem.price);
        }        

        // Dispatch on the item key: some boxes are built in code, others come from rewardBoxTable
        // under the same key, and the final else covers every unlisted key by table lookup.
        if (boughtItem.key == "luxurySnackSet")
        {
            RewardBoxRenderUIController.instance.StartRenderReward(MakeSnacksetBoxRewardBox());
        }
        else if (boughtItem.key == "startpackage")
        {
            RewardBoxRenderUIController.instance.StartRenderReward(MakeStartPackageRewardBox());
            bought_startpackage = true;
        }
        else if (boughtItem.key == "event_panda")
        {
            // bought_event_panda is set even when the table lacks the key, while the teacher
            // package flag is set only after its box is found.
            if(GameDataManager.Instance.gameData.rewardBoxTable.ContainsKey(boughtItem.key)){
                RewardBoxRenderUIController.instance.StartRenderReward(GameDataManager.Instance.gameData.rewardBoxTable[boughtItem.key]);    
            }else{
                Debug.LogError("rewardBoxTable에 다음키가 없습니다 ." + boughtItem.key);
            }

            bought_event_panda = true;
        }
        else if (boughtItem.key == "event_xmas")
        {                 
            RewardBoxRenderUIController.instance.StartRenderReward(MakeEvent_Xmas_RewardBox());
        }	
        else if (boughtItem.key == "event_newyear")
        {                 
            RewardBoxRenderUIController.instance.StartRenderReward(MakeEvent_newyear_RewardBox());
        }	
        else if (boughtItem.key == "event_pandasleepy")
        {                 
            RewardBoxRenderUIController.instance.StartRenderReward(MakeEvent_pandasleepy_RewardBox());
        }	
        else if (boughtItem.key == "freePass")
        {
			if (GameDataManager.Instance.gameData.rewardBoxTable.ContainsKey(boughtItem.key))
            {
                RewardBoxRenderUIController.instance.StartRenderReward(GameDataManager.Instance.gameData.rewardBoxTable[boughtItem.key]);

                // Besides the table box, the free pass adds 4 explore tickets and 2 contest
                // tickets per contest of the current month; with three contests that is 6 contest
                // tickets.
                TicketManager.instance.Add_ExploreTickets(4);

                var currentMonthlyData = ScheduleManager.instance.monthlyScheduleData[(int)ScheduleManager.instance.currentMonthIndex];
                foreach (var item in currentMonthlyData.contestArray)
                {
                    TicketManager.instance.Add_ContestTickets(item, 2);
                }
            }
            else
            {
                Debug.LogError("rewardBoxTable에 다음키가 없습니다 ." + boughtItem.key);
            }
        }
        else if (boughtItem.key == "costume_small")
        {
            // The small and large boxes differ only in part count, 1 or 12; both close the shop,
            // tag the box with the item key, play the opening scene and pass AfterBuyItem as the
            // render callback.
            CostumeShopUIController.instance.Close();
            var rewardBox = CostumeHelper.MakeRandomCostumePartsBox(1);
            rewardBox.key = "costume_small";
            rewardBox.playOpenScene = true;
            RewardBoxRenderUIController.instance.StartRenderReward(rewardBox, CostumeShopUIController.instance.AfterBuyItem);
        }
        else if (boughtItem.key == "costume_large")
        {
            CostumeShopUIController.instance.Close();
            var rewardBox = CostumeHelper.MakeRandomCostumePartsBox(12);
            rewardBox.key = "costume_large";
            rewardBox.playOpenScene = true;
            RewardBoxRenderUIController.instance.StartRenderReward(rewardBox, CostumeShopUIController.instance.AfterBuyItem);
        }
        else if (boughtItem.key == "teacherpackage")
        {
			if (GameDataManager.Instance.gameData.rewardBoxTable.ContainsKey(boughtItem.key))
            {
                RewardBoxRenderUIController.instance.StartRenderReward(GameDataManager.Instance.gameData.rewardBoxTable[boughtItem.key]);
                bought_teacherpackage = true;
            }
            else
            {
                Debug.LogError("rewardBoxTable에 다음키가 없습니다 ." + boughtItem.key);
            }
        }
        else
        {
			if(GameDataManager.Instance.gameData.rewardBoxTable.ContainsKey(boughtItem.key)){
				RewardBoxRenderUIController.instance.StartRenderReward(GameDataManager.Instance.gameData.rewardBoxTable[boughtItem.key]);	
			}else{
				Debug.LogError("rewardBoxTable에 다음키가 없습니다 ." + boughtItem.key);
			}
        }

        // Runs after every branch, including failed table lookups, so the panel re-renders with
        // the updated flags and balances.
        ShopUIController.instance.RenderPannel();

        // A regular save and a backup save are both written with the Purchase reason once the
        // reward and flags are set.
        GameManager.instance.Save(SaveLoadManager.SaveReason.Purchase);
        GameManager.instance.BackUpSave(SaveLoadManager.SaveReason.Purchase);
    }


}

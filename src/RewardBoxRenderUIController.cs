/*
 * Applies a reward box to ResourceManager and shows a line for each thing given. StartRenderReward
 * sets the title, calls GiveReward, which both grants and formats, then shows the window and, if
 * the box asks, the opening scene. Closing callbacks collect in closeAfterFunc until Close hides
 * both objects and runs them all once. GiveCards and AddRandomCards merge a box's fixed cards with
 * a random draw before anything is granted.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Grants a reward box and shows what it held. The contents are added to ResourceManager when
/// StartRenderReward is called, so a save right after includes them. A box that arrives while
/// another is shown takes its place; Close runs every closeAfter.
/// </summary>
public class RewardBoxRenderUIController : MonoBehaviour
{
    public static RewardBoxRenderUIController instance;

    public GameObject rewardUI;
    public GameObject openSceneGO;
    public Text titleText;
    public Text contentText;

    System.Action closeAfterFunc;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }
    }

    public void StartRenderReward(RewardBox box, System.Action closeAfter = null)
    {
        // An empty or null key gives an empty title with no text lookup.
        titleText.text = string.IsNullOrEmpty(box.key) ? string.Empty : TextHelper.GetText(box.key);
        contentText.text = GiveReward(box);
        rewardUI.SetActive(true);
        if (box.playOpenScene)
        {
            openSceneGO.SetActive(true);
        }
        // Each call adds to the multicast chain, and a null closeAfter adds nothing. Two boxes
        // shown before a close therefore run both callbacks at that close.
        closeAfterFunc += closeAfter;
    }

    /// <summary>
    /// The close button of the reward window.
    /// </summary>
    public void Close()
    {
        rewardUI.SetActive(false);
        openSceneGO.SetActive(false);

        // The chain is taken and cleared before it runs. A callback that starts a new box then
        // adds to a fresh chain that the next Close runs, not this one.
        System.Action closeAfter = closeAfterFunc;
        closeAfterFunc = null;
        if (closeAfter != null)
        {
            closeAfter();
        }
    }

    /// <summary>
    /// Adds every field of the box through ResourceManager and returns one line per thing given.
    /// A random card key ("none" when unused) draws from randomRewardBoxTable. A costume set
    /// gives each of its parts in a random colour, as the event boxes do.
    /// </summary>
    string GiveReward(RewardBox box)
    {
        StringBuilder content = new StringBuilder();
        ResourceManager resource = ResourceManager.instance;

        if (box.gem > 0)
        {
            resource.AddGem(box.gem);
            AddLine(content, ResourceType.gem.ToString(), box.gem);
        }
        if (box.gold > 0)
        {
            resource.addMoney(box.gold);
            AddLine(content, ResourceType.gold.ToString(), box.gold);
        }
        if (box.candy > 0)
        {
            resource.AddETC_Item(ResourceManager.etc_item_type.activitiesCandy, box.candy);
            AddLine(content, ResourceManager.etc_item_type.activitiesCandy.ToString(), box.candy);
        }
        if (box.sandglass > 0)
        {
            resource.AddETC_Item(ResourceManager.etc_item_type.sandglass, box.sandglass);
            AddLine(content, ResourceManager.etc_item_type.sandglass.ToString(), box.sandglass);
        }

        // The box's fixed cards and its random draw are merged first, so a type in both is granted
        // once and listed once with the sum.
        GiveCards(content, box.card, box.randomCard, resource.Add_Card);
        GiveCards(content, box.specialInvitecard, box.randomSpecialinviteCard, resource.Add_SpecialInviteCard);

        foreach (var item in box.snack)
        {
            if (item.Value > 0)
            {
                resource.AddSnack(item.Key, item.Value);
                AddLine(content, item.Key, item.Value);
            }
        }
        foreach (var item in box.envObject)
        {
            if (item.Value > 0)
            {
                resource.Add_new_ETC_EnvObject(item.Key, item.Value);
                AddLine(content, item.Key, item.Value);
            }
        }
        foreach (var item in box.costumeParts)
        {
            if (item.Value > 0)
            {
                resource.Add_CostumePart(item.Key, item.Value);
                // Part lines use CostumeHelper's part name instead of a TextHelper lookup.
                content.AppendLine(CostumeHelper.GetCostumePartName(item.Key) + " x" + item.Value.ToString());
            }
        }
        foreach (var item in box.costumeSets)
        {
            // A set missing from costumeSetTable is skipped with no grant and no line.
            if (item.Value > 0 && GameDataManager.Instance.gameData.costumeSetTable.ContainsKey(item.Key))
            {
                foreach (string partName in GameDataManager.Instance.gameData.costumeSetTable[item.Key].includedParts)
                {
                    // Random.Range with ints excludes the maximum, so the index falls in 0 to
                    // colorCode.Length - 1. Each part rolls its own colour.
                    int colorIndex = UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[partName].colorCode.Length);
                    resource.Add_CostumePart(CostumeHelper.PartsNameToCostumeInventoryKey(partName, colorIndex), item.Value);
                }
                // One line names the set, not its parts.
                AddLine(content, item.Key, item.Value);
            }
        }

        // Last, so a level-up message follows the rest of the reward.
        if (box.accountExp > 0)
        {
            resource.AddAccountExp(box.accountExp);
            AddLine(content, ResourceType.userExp.ToString(), box.accountExp);
        }

        return content.ToString();
    }

    void GiveCards(StringBuilder content, Dictionary<AnimalType, ScInt> boxCards, string randomKey, System.Action<AnimalType, int> add)
    {
        // Works on a copy, so the random draw never writes into the box's own card dictionary.
        Dictionary<AnimalType, ScInt> cards = new Dictionary<AnimalType, ScInt>(boxCards);
        AddRandomCards(cards, randomKey);
        foreach (var item in cards)
        {
            if (item.Value > 0)
            {
                add(item.Key, item.Value);
                AddLine(content, item.Key.ToString(), item.Value);
            }
        }
    }

    void AddRandomCards(Dictionary<AnimalType, ScInt> cards, string randomKey)
    {
        // A null key or "none" means no random draw.
        if (randomKey == null || randomKey == "none")
        {
            return;
        }
        // An unknown key is logged and skipped, and the fixed cards are still given.
        if (!GameDataManager.Instance.gameData.randomRewardBoxTable.ContainsKey(randomKey))
        {
            Debug.LogError("randomRewardBoxTable에 다음키가 없습니다 ." + randomKey);
            return;
        }
        foreach (var item in RandomHelper.GetRandomCardResult(GameDataManager.Instance.gameData.randomRewardBoxTable[randomKey]))
        {
            if (cards.ContainsKey(item.Key))
            {
                // Example: 2 fixed cards of a type plus 3 drawn of that type gives 5.
                cards[item.Key] = (int)cards[item.Key] + (int)item.Value;
            }
            else
            {
                cards.Add(item.Key, item.Value);
            }
        }
    }

    void AddLine(StringBuilder content, string key, int amount)
    {
        // Example: key "gem" and amount 30 give the gem text followed by " x30".
        content.AppendLine(TextHelper.GetText(key) + " x" + amount.ToString());
    }
}

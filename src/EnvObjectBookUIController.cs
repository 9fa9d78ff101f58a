/*
 * Open rebuilds the entry list from envObjectTable on each call. A selection is checked in a fixed
 * order: the current garden must be active, then it must have a free slot of the object's kind. An
 * object already owned comes out of the inventory and is placed at once. Otherwise selectedKey
 * holds the key while a purchase popup asks, and a confirmed purchase pays and places it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The decoration catalogue: one EnvObjectListUI entry per env object but the music box. A selected
/// entry is placed in the current garden, from the inventory first, else bought at its table price.
/// </summary>
public class EnvObjectBookUIController : MonoBehaviour
{
    public static EnvObjectBookUIController instance;

    public GameObject envObjectBookUI;
    public GameObject tutorialNotice;
    public Transform envObjectListParent;
    public GameObject envObjectListPrefab;

    /// <summary>
    /// Written only just before the purchase popup opens, because the confirm callback takes no
    /// argument.
    /// </summary>
    string selectedKey;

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

    public void Open()
    {
        if (TutorialManager.instance.IsLocked("envObjectBookMenu"))
            return;
        envObjectBookUI.SetActive(true);
        // Clearing first keeps entries from doubling when the catalogue is reopened.
        TransformHelper.RemoveAllChild(envObjectListParent);
        foreach (KeyValuePair<string, EnvObjData> envObj in GameDataManager.Instance.gameData.envObjectTable)
        {
            if (envObj.Key == "musicBox")
                continue;
            GameObject entry = Instantiate(envObjectListPrefab);
            entry.transform.SetParent(envObjectListParent);
            entry.GetComponent<EnvObjectListUI>().SetEnvObjList(envObj.Value);
        }
    }

    public void EnvObjectSelected(string key)
    {
        EnvObjData data = GameDataManager.Instance.gameData.envObjectTable[key];

        // A locked garden is reported before a full one, even when both hold.
        if (!CageManager.instance.GetCurrentCage().isActiveCage)
        {
            msgPopupUIController.instance.open(TextHelper.GetText("thisGardenIsLocked"));
        }
        else if (CageManager.instance.GetEnvObjectNum(data.objType) >= CageManager.instance.GetCurrentAllowedEnvSlot(data.objType))
        {
            // When the placed count of this kind has reached the allowance, e.g. 5 of 5, nothing
            // is placed, owned or not.
            msgPopupUIController.instance.open(TextHelper.GetText("NotEnough_envObjectSlot"));
        }
        else if (ResourceManager.instance.IsEnough_EnvObject(key, 1))
        {
            // The value given back by the inventory becomes the placed object's level.
            PlaceEnvObject(key, ResourceManager.instance.PopupETC_EnvObject(key));
        }
        else
        {
            selectedKey = key;
            msgPopupUIController.instance.openYesNoResourcePopup(TextHelper.GetText(key), data.priceType, data.priceValue, BuySelectedEnvObject);
        }
    }

    /// <summary>
    /// Confirm callback of the purchase popup; the balance is checked here.
    /// </summary>
    void BuySelectedEnvObject()
    {
        EnvObjData data = GameDataManager.Instance.gameData.envObjectTable[selectedKey];

        if (!ResourceManager.instance.IsEnoughResource(data.priceType, data.priceValue))
        {
            msgPopupUIController.instance.open(TextHelper.GetText("NotEnough_" + data.priceType));
            return;
        }
        // Gem prices are paid in gems; every other price type is paid in gold.
        if (data.priceType == ResourceType.gem)
        {
            ResourceManager.instance.SpendGem(data.priceValue);
        }
        else
        {
            ResourceManager.instance.spendGold(data.priceValue);
        }
        // A bought object always starts at level 1.
        PlaceEnvObject(selectedKey, 1);
    }

    void PlaceEnvObject(string key, int level)
    {
        float radius = CageManager.ENV_SPAWN_RADIUS;
        // The offset lies in a square around the garden's object parent: radius 2 gives x and z
        // each in -2..2, with y unchanged.
        Vector3 pos = CageManager.instance.GetCurrentCage().envObjectParent.transform.position + new Vector3(Random.Range(-radius, radius), 0, Random.Range(-radius, radius));
        CageManager.instance.BuyEnvObject(key, pos, level);
        // Placing closes the catalogue, whether the object came from the inventory or was bought.
        envObjectBookUI.SetActive(false);
    }
}

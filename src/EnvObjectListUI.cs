/*
 * Builds one entry of an environment-object catalog from its table data, then replaces price and
 * level with inventory state when the player already holds copies. Harvest objects show yield and
 * time. Other types show an environment point bonus and thumbnails of animals that list this
 * object as either of their two favorites. OnButtonDown either opens the unlock-condition popup or
 * reports a selection using the GameObject name, which SetEnvObjList sets to the data key.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EnvObjectListUI : MonoBehaviour
{
    public Text price;
    public Text objName;
    public Image resourceIcon;
    public GameObject lockGO;
    public Image envObjectSprite;
    public ScriptableObjectSpriteList envObjectSpriteList;

    [Header("Harvest Info")]
    public GameObject harvestInfo;

    public Text harvestValue;
    public Text harvestTime;
    public Text level;


    [Header("LandScape Info")]
    public GameObject landScapeInfo;

    public Transform favoriteAnimalListTransform;
    public GameObject SimpleAnimalSlotPrefab;
    public Text envPoint;




    public ScriptableObjectSpriteList resourceSpriteDic;

    bool isLock = false;

    EnvObjData envData;

    void Start()
    {
    }

    public void SetEnvObjList(EnvObjData data)
    {
        envData = data;
        // The GameObject name is the key that OnButtonDown later reports as selected.
        name = data.key;
        objName.text = TextHelper.GetText(data.key);
        price.text = data.priceValue.ToString();
        level.text = "1";
        resourceIcon.sprite = resourceSpriteDic.get(data.priceType.ToString());
        envObjectSprite.sprite = envObjectSpriteList.get(data.key);

        bool tempIsLock = false;

        // The entry locks only when the condition fails and the player owns none of this object;
        // owning one keeps it unlocked.
        if (!CheckCondition.Check(data.checkType, data.checkValue1, data.checkValue2) &&
        !ResourceManager.instance.IsEnough_EnvObject(data.key, 1))
        {
            tempIsLock = true;
        }

        SetLock(tempIsLock);

        // Thumbnails are cleared on every call, even for harvest types, so a reused entry shows no
        // animals left over from before.
        TransformHelper.RemoveAllChild(favoriteAnimalListTransform);

        if (data.objType == EnvObjType.harvest)
        {
            harvestInfo.SetActive(true);
            landScapeInfo.SetActive(false);

            harvestValue.text = data.harvestValue.ToString();
            harvestTime.text = TimeHelper.SecondToColonHH_MM_SS(data.harvestTime);
        }
        else
        {
            harvestInfo.SetActive(false);
            landScapeInfo.SetActive(true);
            envPoint.text = "+" + data.envPoint;

            // Checks only envObject[0] and envObject[1] of each animal's base stats; an array
            // shorter than two throws IndexOutOfRangeException.
            var finded = GameDataManager.Instance.gameData.animalBaseStatTable.Where(animal => animal.Value.envObject[0] == data.key || animal.Value.envObject[1] == data.key);

            foreach (var animal in finded)
            {
                GameObject temp = Instantiate(SimpleAnimalSlotPrefab);
                temp.transform.SetParent(favoriteAnimalListTransform);
                temp.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

                SimpleAnimalThumnail animalThumnail =  temp.GetComponent<SimpleAnimalThumnail>();
                animalThumnail.SetSlot(animal.Key);
            }



        }


        if (ResourceManager.instance.ETC_EnvObject_Inventory.ContainsKey(data.key))
        {
            // This local shadows the envData field and holds the player's inventory entry, not the
            // table data.
            var envData = ResourceManager.instance.ETC_EnvObject_Inventory[data.key];

            if (envData.levelStack.Count > 0)
            {
                // With copies in inventory, the price text becomes the number of stacked copies
                // and the icon switches to the "inventory" sprite.
                price.text = envData.levelStack.Count.ToString();

                if (data.objType == EnvObjType.harvest)
                {
                    // Level comes from the first element of levelStack as enumerated, and harvest
                    // gold is recomputed for that level.
                    level.text = envData.levelStack.First().ToString();
                    harvestValue.text = EnvObject.GetHarvestGoldAmount((int)data.harvestValue, envData.levelStack.First()).ToString();

                }

                resourceIcon.sprite = resourceSpriteDic.get("inventory");
            }
        }

    }

    public void SetLock(bool value)
    {
        isLock = value;
        lockGO.SetActive(value);

    }

    // Update is called once per frame
    void Update()
    {

    }



    void OpenLockCondition()
    {
        Debug.Log("lockCondition");
    }

    public void OnButtonDown()
    {
        if (isLock)
        {
            // The popup receives the condition text and this entry's world position.
            LockConditionUIController.instance.OpenLockMode(
                CheckCondition.GetConditionText(envData.checkType, envData.checkValue1, envData.checkValue2),
                transform.position);

        }
        else
        {
            EnvObjectBookUIController.instance.EnvObjectSelected(name);
        }

    }
}

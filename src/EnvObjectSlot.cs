/*
 * Switches one slot among placed-object, locked, purchasable and empty states by toggling child
 * panels, and wires the matching button to a callback from the caller. Each setter removes earlier
 * listeners before adding its own, so a reused slot fires only its current callback. Lock and buy
 * callbacks receive the slot number, and the sell callback receives the placed EnvObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class EnvObjectSlot : MonoBehaviour
{
    public GameObject emptySlot;
    public GameObject lockSlot;
    public GameObject buySlot;
    public GameObject mainSlot;

    public Button sellBtn;
    public Button emptyBtn;
    public Button buyBtn;
    public Image emptyBoard;

    public Sprite emptyBoard_harvest;
    public Sprite emptyBoard_landscape;

    public Button lockBtn;
    public Image envObjcetSprite;
    public Image resourceTypeIcon;
    public Text priceText;
    public ScriptableObjectSpriteList envObjectSpriteList;

    public ScriptableObjectSpriteList resourceIconList;

    [Header("Harvest Info")]
    public GameObject harvestInfo;
    public Text harvestLevel;

    [Header("LandScape Info")]
    public GameObject landScapeInfo;
    public Text envPoint;

    

    void Start()
    {

    }

    public void SetEnvObjSlot(EnvObject envObject, UnityAction< EnvObject> OnMoveToInvenBtnClicked)
    {
        var envObjectData = envObject.data;

        mainSlot.SetActive(true);
        emptySlot.SetActive(false);
        buySlot.SetActive(false);
        sellBtn.onClick.RemoveAllListeners();
        // The placed EnvObject is captured here so the sell button hands that exact instance back.
        sellBtn.onClick.AddListener(() => { OnMoveToInvenBtnClicked(envObject); });
        envObjcetSprite.sprite = envObjectSpriteList.get(envObjectData.key);


        if (envObjectData.objType == EnvObjType.harvest)
        {
            harvestInfo.SetActive(true);
            landScapeInfo.SetActive(false);
            harvestLevel.text = envObject.level;

        }
        else if (envObjectData.objType == EnvObjType.landscape)
        {
            harvestInfo.SetActive(false);
            landScapeInfo.SetActive(true);
            envPoint.text = "+" + envObjectData.envPoint;
        }
         
    }

    public void SetLockSlot(UnityAction<int> OnlockBtnClicked, int slotNum)
    {
        emptySlot.SetActive(true);
        mainSlot.SetActive(false);
        lockSlot.SetActive(true);
        buySlot.SetActive(false);

        lockBtn.onClick.RemoveAllListeners();
        lockBtn.onClick.AddListener(() => { OnlockBtnClicked(slotNum); });
    }

    public void SetBuySlot(ResourceType resourceType, int price, UnityAction<int> OnlockBtnClicked, int slotNum)
    {
        emptySlot.SetActive(true);
        mainSlot.SetActive(false);
        lockSlot.SetActive(false);
        buySlot.SetActive(true);

        // The icon key is the resource type's enum name.
        resourceTypeIcon.sprite = resourceIconList.get(resourceType.ToString());
        priceText.text = price.ToString();

        buyBtn.onClick.RemoveAllListeners();
        buyBtn.onClick.AddListener(() => { OnlockBtnClicked(slotNum); });
    }

    public void SetEmptySlot(EnvObjType objType , UnityAction OnEmptyBtnClicked)
    {
        emptySlot.SetActive(true);
        mainSlot.SetActive(false);
        lockSlot.SetActive(false);
        buySlot.SetActive(false);

        // The board sprite depends on the type; any other type keeps the sprite set earlier.
        if (objType == EnvObjType.harvest)
        {
            emptyBoard.sprite = emptyBoard_harvest;
        }
        else if(objType == EnvObjType.landscape)
        {
            emptyBoard.sprite = emptyBoard_landscape;
        }

        emptyBtn.onClick.RemoveAllListeners();
        // The caller's action is added directly and takes no slot number.
        emptyBtn.onClick.AddListener(OnEmptyBtnClicked);
    }
}

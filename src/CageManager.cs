/*
 * Owns the garden cages and routes most cage actions to the one currentCageIndex selects. Static
 * tables hold per-cage limits and prices, with one column per cage and, in slot tables, one row
 * per slot count already owned. Buying a cage checks account level, asks for confirmation, then
 * spends gems. Buying a slot charges the price for the next slot and raises that cage's slot
 * count. Many getters forward to the current cage or gather results across all cages.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class CageManager : MonoBehaviour
{
    public static float GREETING_POSITION_RADIUS = 1.5f;
    public static float ANIMAL_SPAWN_RADIUS = 3.5f;
    public static float ENV_SPAWN_RADIUS = 3.5f;

    /// <summary>
    /// Per-cage caps by cage index: AnimalNumMax limits bought animal slots, teacherAnimalNumMax
    /// limits teacher animals, and the two EnvObject arrays limit harvest and landscape slots.
    /// </summary>
    public static ScInt[] AnimalNumMax = { 6, 6 };
    public static ScInt[] teacherAnimalNumMax = { 4, 4 };
    public static ScInt[] EnvObjectHarvestNumMax = { 5, 5 };
    public static ScInt[] EnvObjectLandScapeNumMax = { 16, 16 };
    public static ScInt[,] animalSlotLock = {
            { 1,20 },
            { 1,20 },
            { 1,20 },
            { 1,26 },
            { 10,30 },
            { 14,34 },
            { 20,38 },
        };
    /// <summary>
    /// Row is the animal slots already owned, column the cage: cage 0 with 4 slots pays
    /// animalSlotPrice[4,0] = 50 for the fifth and 160 for the sixth.
    /// </summary>
    public static ScInt[,] animalSlotPrice = {
            { 50,50 },
            { 50,100 },
            { 50,200 },
            { 50,320 },
            { 50,400 },
            { 160,500 },
            { 320,600 },
            { 500,700 },
        };

    /// <summary>
    /// Starting slot counts restored by Reset, by cage index.
    /// </summary>
    static ScInt[] START_ANIMALTSLOT = { 4, 2 };
    public static ScInt[,] envHarvestSlotLock = {
            { 1,20 },
            { 2,24 },
            { 4,28 },
            { 9,32 },
            { 11,36 },
            { 13,40 },
            { 15,44 },
        };
    static ScInt[] START_HARVESTSLOT = { 3, 1 };
    /// <summary>
    /// Same layout: cage 0 with 3 harvest slots pays 110 for the fourth and 300 for the fifth,
    /// which reaches its cap.
    /// </summary>
    public static ScInt[,] envHarvestSlotPrice = {
            { 10,100},
            { 20,200},
            { 40,300},
            { 110,400},
            { 300,600},
            { 500,800},
            { 700,1000},
        };
    public static ScInt[,] envLandScapeSlotLock = {
            { 1,10 },
            { 1,10 },
            { 1,10 },
            { 1,20 },
            { 7,20 },
            { 11,20 },
            { 16,22 },
            { 22,26 },
            { 27,31 },
            { 32,36 },
            { 37,41 },
            { 42,46 },
            { 47,51 },
            { 52,56 },
            { 57,61 },
            { 62,66 },
            { 67,71 },
        };
    /// <summary>
    /// Same layout, charged in gold: cage 1 with 3 landscape slots pays 7000 for the next.
    /// </summary>
    public static ScInt[,] envLandScapeSlotPrice = {
            { 500,3000 },
            { 500,5000 },
            { 500,6000 },
            { 500,7000 },
            { 4000,8000 },
            { 8000,12000 },
            { 16000,20000 },
            { 32000,45000 },
            { 50000,70000 },
            { 80000,100000 },
            { 120000,150000 },
            { 170000,200000 },
            { 230000,260000 },
            { 300000,340000 },
            { 380000,420000 },
            { 470000,510000 },
            { 570000,610000 },
        };
    static ScInt[] START_ENVSLOT = { 3, 1 };
    /// <summary>
    /// Indexed by cage: cage 1 needs account level 20 and costs 800 gems.
    /// </summary>
    public static ScInt[] cageSlotLock = { 1, 20 };
    public static ScInt[] cageSlotPrice = { 100,800 };

    /// <summary>
    /// Index i reads column i of every table and START array, so those must cover at least as many
    /// cages as this array holds.
    /// </summary>
    public Cage[] CageArray;
    public static CageManager instance;
    /// <summary>
    /// Selects the cage that forwarding methods and slot purchases act on.
    /// </summary>
    public int currentCageIndex;
    public static float DESATUATION_INACTIVE = 0.8f;

    /// <summary>
    /// OutEnvObjectEvent fires after an object moves to inventory, buySlotEvent is raised by
    /// BuyLandScapeSlot, and CageMoveGuideEvent follows a cage purchase or a cage change.
    /// </summary>
    public static event Action<EnvObject> OutEnvObjectEvent;
    public static event Action<SlotType> buySlotEvent;
    public static event Action CageMoveGuideEvent;


    /// <summary>
    /// Keeps the first instance; a later duplicate removes only this component, not its GameObject.
    /// </summary>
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

    void OnEnable()
    {
    }

    void Start()
    {
        // Cage 0 is unlocked before the camera effect is chosen, so the starting view is not
        // desaturated.
        CageArray[0].isActiveCage = true;
        SetCageInactiveCameraEffect();
        for(int i =0; i < CageArray.Length; i++)
        {
            CageArray[i].SetCageBtnPrice(cageSlotPrice[i]);
        }
    }
    public void Init()
    {
        ScheduleManager.instance.SetSeason(ScheduleManager.GetSeasonType(ScheduleManager.instance.currentMonthIndex + 1));
    }

    public void Onclick_cageBuyBtn()
    {
        // Only account level is checked here; the gem check waits until BuyCage runs after the
        // player confirms.
        if(CheckCondition.Check(CheckType.accountLevel, cageSlotLock[currentCageIndex].ToString()))
        {
            msgPopupUIController.instance.openYesNoResourcePopup(
                TextHelper.GetText("BuyNewGarden"),
                ResourceType.gem,
                cageSlotPrice[currentCageIndex],
                BuyCage
                );            
        }
        else
        {
            LockConditionUIController.instance.OpenLockMode(CheckCondition.GetConditionText(CheckType.accountLevel, cageSlotLock[currentCageIndex].ToString()));
        }
    }

    public void BuyCage()
    {
        // Gems are checked again at confirm time, since the balance may have changed while the
        // popup was open.
        if (ResourceManager.instance.IsEnoughResource(ResourceType.gem, cageSlotPrice[currentCageIndex]))
        {
            CageInfoPopupUIController.instance.Close();
            CageArray[currentCageIndex].BuyCage_complete();
            ResourceManager.instance.SpendGem(cageSlotPrice[currentCageIndex]);
            StartCoroutine(ScreenEffectManager.instance.BuyCageDesatuarionEffect());
            if (CageMoveGuideEvent != null)
            {
                CageMoveGuideEvent();
            }
        }
        else
        {
            msgPopupUIController.instance.open(TextHelper.GetText("NotEnough_gem"));
        }
    }
    /// <summary>
    /// The same value BuyCage charges for the cage in view.
    /// </summary>
    public int GetCurrentCagePrice()
    {
        return cageSlotPrice[currentCageIndex];
    }

    public void Reset()
    {
        // Restores each cage and its starting slot counts from the START arrays, then selects and
        // unlocks cage 0.
        for (int i = 0; i < CageArray.Length; i++)
        {
            CageArray[i].Reset();
            CageArray[i].availableHarvestSlotNum = START_HARVESTSLOT[i];
            CageArray[i].availableLandScapeSlotNum = START_HARVESTSLOT[i];
            CageArray[i].availableAnimalSlotNum = START_ANIMALTSLOT[i];
        }
        currentCageIndex = 0;
        CageArray[0].isActiveCage = true;

    }

    public void ChangeCurrentCage(int cageIndex)
    {
        // Out-of-range requests snap to the nearest cage: with two cages, -1 becomes 0 and 5
        // becomes 1.
        cageIndex = Mathf.Clamp(cageIndex, 0, CageArray.Length - 1);
        currentCageIndex = cageIndex;
        CameraController.instance.MoveCameraToCage(currentCageIndex);
        SetCageInactiveCameraEffect();
        if (CageMoveGuideEvent != null)
        {
            CageMoveGuideEvent();
        }
    }
    /// <summary>
    /// An inactive cage is shown fully desaturated with ratio 1; an active one turns the lerp off
    /// and resets the ratio to 0.
    /// </summary>
    public void SetCageInactiveCameraEffect()
    {
        if (CageArray[currentCageIndex].isActiveCage)
        {
            CameraController.instance.desatuation_Lerp.enabled = false;
            CameraController.instance.desatuation_Lerp.Set_desatuationRatio(0);
        }
        else
        {
            CameraController.instance.desatuation_Lerp.enabled = true;
            CameraController.instance.desatuation_Lerp.Set_desatuationRatio(1);

        }
    }
    public Cage GetCurrentCage()
    {
        return CageArray[currentCageIndex];
    }
    public Cage GetCurrentCageWithAimalGameObject(GameObject go)
    {
        // Looks up from the given object rather than using currentCageIndex, so it finds whichever
        // cage holds it, or null if none does.
        return go.GetComponentInParent<Cage>();
    }
    public Transform GetCurrentCage_InviteStartPosition()
    {
        return CageArray[currentCageIndex].InvitedStartPosition;
    }
    public Transform GetCurrentCage_InvitedEndPosition()
    {
        return CageArray[currentCageIndex].InvitedEndPosition;
    }
    public Transform[] GetCurrentCage_GreetingPosition()
    {
        return CageArray[currentCageIndex].GreetingPosition;
    }
    public int GetActiveCageNum()
    {
        int num = 0;
        foreach (Cage cage in CageArray)
        {
            if (cage.isActiveCage) num++;
        }
        return num;
    }
    /// <summary>
    /// Sums normal animals over every cage; invited animals are counted by
    /// GetTotalInvitedAnimalNum.
    /// </summary>
    public int GetTotalAnimalNum()
    {
        int num = 0;
        foreach (Cage cage in CageArray)
        {
            num += cage.GetNormalAnimalNum();
        }
        return num;
    }

    public int GetTotalInvitedAnimalNum()
    {
        int num = 0;
        foreach (Cage cage in CageArray)
        {
            num += cage.GetInvitedAnimalNum();
        }
        return num;
    }
    /// <summary>
    /// Results are concatenated in CageArray order.
    /// </summary>
    public AnimalController[] GetAllAnimalControllers()
    {
        List<AnimalController> list = new List<AnimalController>();
        foreach (Cage cage in CageArray)
        {
            list.AddRange(cage.GetAllAnimalControllers());
        }
        return list.ToArray();
    }
    public AnimalController[] GetCurrentCageAnimalControllers()
    {
        return CageArray[currentCageIndex].GetAllAnimalControllers();
    }
    public AnimalStat[] GetAllCageAllAnimalStats()
    {
        List<AnimalStat> list = new List<AnimalStat>();
        foreach (Cage cage in CageArray)
        {
            list.AddRange(cage.GetAllAnimalStats());
        }
        return list.ToArray();
    }
    public AnimalStat[] GetAllCageNormalAnimalStats()
    {
        List<AnimalStat> list = new List<AnimalStat>();
        foreach (Cage cage in CageArray)
        {
            list.AddRange(cage.GetNormalAnimalStats());
        }
        return list.ToArray();
    }
    public AnimalStat[] GetAllCageTeacherAnimalStatsBySkill(SkillType type)
    {
        List<AnimalStat> list = new List<AnimalStat>();
        foreach (Cage cage in CageArray)
        {
            list.AddRange(cage.GetTeacerStatsBySkillType(type));
        }
        return list.ToArray();
    }
    public AnimalStat[] GetCurrentCageNormalAnimalStats()
    {
        return CageArray[currentCageIndex].GetNormalAnimalStats();
    }
    public AnimalFXrender[] GetCurrentCageAnimalFXrenders()
    {
        return CageArray[currentCageIndex].GetAllAnimalFXrenders();
    }
    /// <summary>
    /// Returns only normal animals' event makers, while GetAllCageAnimalEventMakers gathers all of
    /// them.
    /// </summary>
    public AnimalEventMaker[] GetCurrentCageAnimalEventMakers()
    {
        return CageArray[currentCageIndex].GetNormalAnimalEventMakers();
    }
    public AnimalEventMaker[] GetAllCageAnimalEventMakers()
    {
        List<AnimalEventMaker> list = new List<AnimalEventMaker>();
        foreach (Cage cage in CageArray)
        {
            list.AddRange(cage.GetAllAnimalEventMakers());
        }
        return list.ToArray();
    }
    public EnvObject[] GetAllCageEnvObjects()
    {
        List<EnvObject> list = new List<EnvObject>();
        foreach (Cage cage in CageArray)
        {
            list.AddRange(cage.GetAllEnvObjects());
        }
        return list.ToArray();
    }

    public bool CheckAndStartSpawnEvent(AnimalType animaltype)
    {

        // Three outcomes: locked cage, teacher animal against the per-cage teacher cap, or normal
        // animal against the cage's allowed slots; each refusal shows a message and returns false.
        if (GetCurrentCage().isActiveCage)
        {
            if(TeacherManager.instance.isTeacherAnimal(animaltype))
            {
                // Cage 0 allows 4 teacher animals, so a fifth is refused.
                if (CageArray[currentCageIndex].GetTeacherAnimalNum() < teacherAnimalNumMax[currentCageIndex])
                {
                    CageArray[currentCageIndex].SpawnAnimalAndStartSpawnEvent(animaltype);
                    return true;
                }
                else
                {
                    msgPopupUIController.instance.open(TextHelper.GetText("msg_fullTeacher"));
                    return false;
                }
            }
            else
            {
                // The normal-animal cap comes from the cage's GetCurrentAllowedAnimalSlot.
                if (CageArray[currentCageIndex].GetNormalAnimalNum() < CageArray[currentCageIndex].GetCurrentAllowedAnimalSlot())
                {
                    CageArray[currentCageIndex].SpawnAnimalAndStartSpawnEvent(animaltype);
                    return true;
                }
                else
                {
                    msgPopupUIController.instance.open(TextHelper.GetText("NotEnough_animalSlot"));
                    return false;
                }
            }
            
        }
        else
        {
            msgPopupUIController.instance.open(TextHelper.GetText("thisGardenIsLocked"));
            return false;
        }
        
    }

    public void StartInviteGraduatedAnimalSpawnEvent(AnimalSaveData animalSaveData)
    {
        CageArray[currentCageIndex].StartInviteGraduatedAnimalSpawnEvent(animalSaveData);
    }

    /// <summary>
    /// Returns at the first cage that reports a match.
    /// </summary>
    public bool CheckHasSameInvitedAnimal(AnimalSaveData animalSaveData)
    {
        foreach (Cage cage in CageArray)
        {
            if (cage.CheckHasSameInvitedAnimal(animalSaveData))
            {
                return true;
            }
        }
        return false;
    }

    public Vector3 GetRandomGreetingPosition()
    {
        return CageArray[currentCageIndex].GetRandomGreetingPosition();
    }
    public Vector3 GetRandomAnimalPoint()
    {
        return CageArray[currentCageIndex].GetRandomAnimalPoint();
    }

    /// <summary>
    /// Uses the given cage index, not the current cage.
    /// </summary>
    public GameObject SpawnAnimalWithCageIndex(int index, AnimalType animaltype, AnimalInviteType inviteType)
    {
        return CageArray[index].SpawnAnimal(animaltype, inviteType);
    }

    public void SpawnAnimalAndStartSpawnEventWithCageIndex(int index,AnimalType animaltype, AnimalInviteType inviteType)
    {
        CageArray[index].SpawnAnimalAndStartSpawnEvent(animaltype);
    }

    public void UpdateEnvPoint()
    {
        CageArray[currentCageIndex].UpdateEnvPoint();
    }
    public int GetEnvObjectNum(EnvObjType type)
    {
        return CageArray[currentCageIndex].GetEnvObjectNum(type);
    }

    public int GetCurrentAllowedEnvSlot(EnvObjType type)
    {
        return CageArray[currentCageIndex].GetCurrentAllowedEnvSlot(type);
    }
    public GameObject SpawnEnvObjectWithCageIndex(int cageindex, string objName, Vector3 spawnPoint)
    {
        return CageArray[cageindex].SpawnEnvObject(objName, spawnPoint);
    }

    public GameObject BuyEnvObject(string objName, Vector3 spawnPoint, int level)
    {
        return CageArray[currentCageIndex].BuyEnvObject(objName, spawnPoint, level);
    }

    public void KeepInven_EnvObject(EnvObject envObject)
    {
        // The object is added to inventory before it despawns, and listeners are told last.
        ResourceManager.instance.AddETC_EnvObject(envObject);
        envObject.Despawn();

        if (OutEnvObjectEvent != null)
        {
            OutEnvObjectEvent(envObject);
        }
    }

    public bool BuyHarvestSlot()
    {
        // The price is read before the count rises, so it matches what GetNextHarvestSlotPrice
        // showed.
        if (CageArray[currentCageIndex].availableHarvestSlotNum < EnvObjectHarvestNumMax[currentCageIndex])
        {
            ResourceManager.instance.SpendGem(GetNextHarvestSlotPrice());
            Debug.Log("Gem_spend:BuyHarvestSlot " + GetNextHarvestSlotPrice());

            CageArray[currentCageIndex].availableHarvestSlotNum++;
            return true;
        }
        else
        {
            return false;
        }
    }
    public int GetNextHarvestSlotPrice()
    {
        // Row is the harvest slots already owned, column the current cage.
        return envHarvestSlotPrice[CageArray[currentCageIndex].availableHarvestSlotNum, currentCageIndex];
    }

    public bool BuyLandScapeSlot()
    {
        if (CageArray[currentCageIndex].availableLandScapeSlotNum < EnvObjectLandScapeNumMax[currentCageIndex])
        {
            // Landscape slots cost gold, not gems; listeners and the slot alarm are updated after
            // the count rises.
            ResourceManager.instance.spendGold(GetNextLandscapeSlotPrice());

            CageArray[currentCageIndex].availableLandScapeSlotNum++;
            if (buySlotEvent != null)
                buySlotEvent(SlotType.LandScapeSlot);

            CageInfoPopupUIController.instance.SetBuyEnvObjSlotAlam(false);
            return true;
        }
        else
        {
            return false;
        }
    }

    public int GetNextLandscapeSlotPrice()
    {
        return envLandScapeSlotPrice[CageArray[currentCageIndex].availableLandScapeSlotNum, currentCageIndex];
    }

    public bool BuyAnimalSlot()
    {
        // Cage 1 starting with 2 slots can buy up to 6, paying 200, 320, 400 and 500 gems in turn.
        if (CageArray[currentCageIndex].availableAnimalSlotNum < AnimalNumMax[currentCageIndex])
        {
            ResourceManager.instance.SpendGem(GetNextAnimalSlotPrice());
            Debug.Log("Gem_spend:BuyAnimalSlot " + GetNextAnimalSlotPrice());
            CageArray[currentCageIndex].availableAnimalSlotNum++;

            return true;
        }
        else
        {
            return false;
        }
    }

    public int GetNextAnimalSlotPrice()
    {
        // Row is the animal slots already owned, column the current cage.
        return animalSlotPrice[CageArray[currentCageIndex].availableAnimalSlotNum, currentCageIndex];
    }
}

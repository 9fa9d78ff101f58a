using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One garden: the parent of its animals (directly under this transform) and of its env objects
/// (under envObjectParent), with the garden's slot counts and env point.
/// </summary>
public class Cage : MonoBehaviour
{
    static float INVITE_MOVE_SPEED = 2.0f;

    public GameObject envObjectParent;
    public Transform InvitedStartPosition;
    public Transform InvitedEndPosition;
    /// <summary>
    /// Must hold at least one entry.
    /// </summary>
    public Transform[] GreetingPosition;
    /// <summary>
    /// One prefab per env object key, each carrying EnvObject on its root.
    /// </summary>
    public ScriptableObjectGameObjectList envObjectPrefabList;

    [Header("Buy Garden")]
    public GameObject cageBuyBtn;
    public Text cagePriceText;

    public ScInt availableAnimalSlotNum;
    public ScInt availableHarvestSlotNum;
    public ScInt availableLandScapeSlotNum;
    public ScInt envPoint = 0;

    public static event Action<AnimalStat> InvitedAnimal;
    public static event Action<EnvObject> BuyEnvObjectEvent;

    List<AnimalStat> animalList = new List<AnimalStat>();
    List<EnvObject> envObjectList = new List<EnvObject>();
    bool _isActiveCage;

    /// <summary>
    /// An unlocked garden hides its buy button.
    /// </summary>
    public bool isActiveCage
    {
        get { return _isActiveCage; }
        set
        {
            _isActiveCage = value;
            cageBuyBtn.SetActive(!value);
        }
    }

    public void SetCageBtnPrice(int price)
    {
        cagePriceText.text = price.ToString();
    }

    public void BuyCage_complete()
    {
        isActiveCage = true;
    }

    /// <summary>
    /// Removes every animal and env object and locks the garden. CageManager sets the slot counts
    /// afterwards.
    /// </summary>
    public void Reset()
    {
        StopAllCoroutines();
        foreach (AnimalStat stat in GetAnimals())
        {
            Destroy(stat.gameObject);
        }
        foreach (EnvObject envObject in GetAllEnvObjects())
        {
            Destroy(envObject.gameObject);
        }
        animalList.Clear();
        envObjectList.Clear();
        envPoint = 0;
        isActiveCage = false;
    }

    /// <summary>
    /// Animals and objects destroyed elsewhere (a guest leaving, a duplicate music box) drop out
    /// here.
    /// </summary>
    List<AnimalStat> GetAnimals()
    {
        animalList.RemoveAll(stat => stat == null);
        return animalList;
    }

    IEnumerable<AnimalStat> GetAnimals(AnimalInviteType inviteType)
    {
        return GetAnimals().Where(stat => stat.animalInviteType == inviteType);
    }

    public Vector3 GetRandomGreetingPosition()
    {
        Vector3 center = GreetingPosition[UnityEngine.Random.Range(0, GreetingPosition.Length)].position;
        return center + new Vector3(UnityEngine.Random.Range(-CageManager.GREETING_POSITION_RADIUS, CageManager.GREETING_POSITION_RADIUS), 0, UnityEngine.Random.Range(-CageManager.GREETING_POSITION_RADIUS, CageManager.GREETING_POSITION_RADIUS));
    }

    public Vector3 GetRandomAnimalPoint()
    {
        return transform.position + new Vector3(UnityEngine.Random.Range(-CageManager.ANIMAL_SPAWN_RADIUS, CageManager.ANIMAL_SPAWN_RADIUS), 0, UnityEngine.Random.Range(-CageManager.ANIMAL_SPAWN_RADIUS, CageManager.ANIMAL_SPAWN_RADIUS));
    }

    /// <summary>
    /// Instantiates the "CH/&lt;type&gt;" prefab under this cage with the shared common object, and
    /// starts it as a new animal of that invite type. Loaders then replace stat.data.
    /// </summary>
    public GameObject SpawnAnimal(AnimalType type, AnimalInviteType invite)
    {
        GameObject animalPrefab = Resources.Load("CH/" + type.ToString()) as GameObject;
        GameObject animalObj = Instantiate(animalPrefab, GetRandomAnimalPoint(), Quaternion.identity);
        animalObj.transform.SetParent(transform);

        GameObject animalCommonObjPrefab = Resources.Load("CH/animalCommonPrefab") as GameObject;
        GameObject animalCommonObject = Instantiate(animalCommonObjPrefab, Vector3.zero, Quaternion.identity);
        animalCommonObject.transform.SetParent(animalObj.transform);
        animalCommonObject.transform.localPosition = Vector3.zero;
        animalObj.GetComponent<AnimalFXrender>().SetAnimalCommonObjectHolder(animalCommonObject.GetComponent<AnimalCommonObjectHolder>());

        AnimalStat stat = animalObj.GetComponent<AnimalStat>();
        stat.SetSimulateMode(invite);
        stat.firstInit(type, invite);
        animalList.Add(stat);
        return animalObj;
    }

    /// <summary>
    /// Teacher types come in as teachers, all others as garden animals.
    /// </summary>
    public void SpawnAnimalAndStartSpawnEvent(AnimalType type)
    {
        AnimalInviteType invite = TeacherManager.instance.isTeacherAnimal(type) ? AnimalInviteType.teacher : AnimalInviteType.normal;
        GameObject animalObj = SpawnAnimal(type, invite);
        StartCoroutine(SpawnEventSequence(animalObj.GetComponent<AnimalStat>()));
    }

    public void StartInviteGraduatedAnimalSpawnEvent(AnimalSaveData data)
    {
        GameObject animalObj = SpawnAnimal(data.animalType, AnimalInviteType.graduatedAnimalInvite);
        AnimalStat stat = animalObj.GetComponent<AnimalStat>();
        // The guest gets a copy, so its visit does not write into the graduation record.
        stat.data = JsonUtility.FromJson<AnimalSaveData>(JsonUtility.ToJson(data));
        stat.Set_InviteCondition();
        StartCoroutine(SpawnEventSequence(stat));
    }

    /// <summary>
    /// The animal walks in from the start position to the end position, then to a greeting spot.
    /// InvitedAnimal is raised once it has arrived.
    /// </summary>
    IEnumerator SpawnEventSequence(AnimalStat stat)
    {
        AnimalController animalController = stat.GetComponent<AnimalController>();
        AnimalMovement animalMovement = stat.GetComponent<AnimalMovement>();
        animalController.OnGoingSequence = true;
        stat.transform.position = InvitedStartPosition.position;
        yield return animalMovement.WalkTo(InvitedEndPosition.position, INVITE_MOVE_SPEED);
        yield return animalMovement.WalkTo(GetRandomGreetingPosition(), INVITE_MOVE_SPEED);
        animalController.OnGoingSequence = false;

        if (InvitedAnimal != null)
        {
            InvitedAnimal(stat);
        }
    }

    /// <summary>
    /// A guest is the same when type and name match.
    /// </summary>
    public bool CheckHasSameInvitedAnimal(AnimalSaveData data)
    {
        return GetAnimals(AnimalInviteType.graduatedAnimalInvite).Any(stat => stat.data.animalType == data.animalType && stat.data.animalName == data.animalName);
    }

    public int GetNormalAnimalNum()
    {
        return GetAnimals(AnimalInviteType.normal).Count();
    }

    public int GetInvitedAnimalNum()
    {
        return GetAnimals(AnimalInviteType.graduatedAnimalInvite).Count();
    }

    public int GetTeacherAnimalNum()
    {
        return GetAnimals(AnimalInviteType.teacher).Count();
    }

    public int GetCurrentAllowedAnimalSlot()
    {
        return availableAnimalSlotNum;
    }

    public AnimalController[] GetAllAnimalControllers()
    {
        return GetAnimals().Select(stat => stat.GetComponent<AnimalController>()).ToArray();
    }

    public AnimalController[] GetTeacherAnimalControllers()
    {
        return GetAnimals(AnimalInviteType.teacher).Select(stat => stat.GetComponent<AnimalController>()).ToArray();
    }

    public AnimalStat[] GetAllAnimalStats()
    {
        return GetAnimals().ToArray();
    }

    public AnimalStat[] GetNormalAnimalStats()
    {
        return GetAnimals(AnimalInviteType.normal).ToArray();
    }

    public AnimalStat[] GetTeacherAnimalStats()
    {
        return GetAnimals(AnimalInviteType.teacher).ToArray();
    }

    /// <summary>
    /// Read from the table, since a teacher's baseStat is only set in its Start.
    /// </summary>
    public IEnumerable<AnimalStat> GetTeacerStatsBySkillType(SkillType skillType)
    {
        return GetAnimals(AnimalInviteType.teacher).Where(stat => GameDataManager.Instance.gameData.animalBaseStatTable[stat.data.animalType].skillType == skillType).ToArray();
    }

    public AnimalFXrender[] GetAllAnimalFXrenders()
    {
        return GetAnimals().Select(stat => stat.GetComponent<AnimalFXrender>()).ToArray();
    }

    public AnimalEventMaker[] GetNormalAnimalEventMakers()
    {
        return GetAnimals(AnimalInviteType.normal).Select(stat => stat.GetComponent<AnimalEventMaker>()).ToArray();
    }

    public IEnumerable<AnimalEventMaker> GetAllAnimalEventMakers()
    {
        return GetAnimals().Select(stat => stat.GetComponent<AnimalEventMaker>()).ToArray();
    }

    public EnvObject[] GetAllEnvObjects()
    {
        envObjectList.RemoveAll(envObject => envObject == null);
        return envObjectList.ToArray();
    }

    public int CheckHasSameEnvObject(string key)
    {
        return GetAllEnvObjects().Count(envObject => envObject.data.key == key);
    }

    public int GetEnvObjectNum(EnvObjType type)
    {
        return GetAllEnvObjects().Count(envObject => envObject.data.objType == type);
    }

    public int GetCurrentAllowedEnvSlot(EnvObjType type)
    {
        if (type == EnvObjType.harvest)
        {
            return availableHarvestSlotNum;
        }
        return availableLandScapeSlotNum;
    }

    /// <summary>
    /// The sum of the table env points of the garden's objects.
    /// </summary>
    public void UpdateEnvPoint()
    {
        int total = 0;
        foreach (EnvObject envObject in GetAllEnvObjects())
        {
            total += envObject.data.envPoint;
        }
        envPoint = total;
    }

    /// <summary>
    /// Places the object for the key under envObjectParent at pos, its harvest timer starting now.
    /// </summary>
    public GameObject SpawnEnvObject(string objName, Vector3 pos)
    {
        GameObject obj = Instantiate(envObjectPrefabList.get(objName), pos, Quaternion.identity);
        obj.transform.SetParent(envObjectParent.transform);

        EnvObject envObject = obj.GetComponent<EnvObject>();
        envObject.data = GameDataManager.Instance.gameData.envObjectTable[objName];
        envObject.lastHarvestTime = DateTime.Now;
        envObjectList.Add(envObject);
        UpdateEnvPoint();
        return obj;
    }

    public GameObject BuyEnvObject(string objName, Vector3 pos, int level)
    {
        GameObject obj = SpawnEnvObject(objName, pos);
        EnvObject envObject = obj.GetComponent<EnvObject>();
        envObject.level = level;

        if (BuyEnvObjectEvent != null)
        {
            BuyEnvObjectEvent(envObject);
        }
        return obj;
    }

    /// <summary>
    /// Called by EnvObject.Despawn, so envPoint is already lowered when removal listeners run.
    /// </summary>
    public void RemoveEnvObject(EnvObject envObject)
    {
        envObjectList.Remove(envObject);
        UpdateEnvPoint();
    }
}

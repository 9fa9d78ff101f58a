/*
 * Spawns a display-only copy of an animal into a UI slot, hands its movement and effects
 * components to callers, and shows a speech balloon over it. SpawnAnimal loads the animal prefab
 * from Resources by type name, turns off its controller and puts its stat into UI simulation. It
 * then attaches the common-object prefab, applies saved costume parts and switches every billboard
 * to UI mode. animalGO, animalMovement and animalFXrender are updated only when the prefab loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExploreAnimalSlot : MonoBehaviour
{
    [HideInInspector]
    public GameObject animalGO;
    public Transform animalSpawnTransform;
    public GameObject animalTalkBalloon;
    public  Text animalTalkBalloonText;
    
    [HideInInspector]
    public AnimalMovement animalMovement;
    [HideInInspector]
    public AnimalFXrender animalFXrender;


    void Awake()
    {
        // The balloon starts hidden until OpenTalkBalloon is called.
        CloseTalkBalloon();
    }
    public void CloseSlot()
    {
        gameObject.SetActive(false);
    }


    public void OpenTalkBalloon(string text)
    {
        animalTalkBalloon.SetActive(true);
        animalTalkBalloonText.text = text;
    }

    public void CloseTalkBalloon()
    {
        animalTalkBalloon.SetActive(false);
    }

    public void SpawnAnimal(AnimalType animalType, AnimalSaveData animalSaveData)
    {
        TransformHelper.RemoveAllChild(animalSpawnTransform);

        // The Resources path is "CH/" followed by the enum name of the animal type.
        string animalPrefabRouting = "CH/" + animalType.ToString();

        var animalPrefab = Resources.Load(animalPrefabRouting) as GameObject;

        GameObject animalInstance;

        if (animalPrefab != null)
        {
            animalInstance = Instantiate(animalPrefab, animalSpawnTransform.position, Quaternion.identity);
            animalInstance.transform.SetParent(animalSpawnTransform);
            animalInstance.transform.localPosition = new Vector3(0, 0, 0);
            animalInstance.transform.localScale = new Vector3(110, 110, 110);
            animalInstance.GetComponent<AnimalController>().enabled = false;
            animalInstance.GetComponent<AnimalStat>().SetSimulateMode(AnimalInviteType.UI);
            animalInstance.GetComponent<AnimalMovement>().ToIdle();

            // The common object is parented under the animal before the billboard search, so its
            // billboards are switched to UI mode too.
            var animalCommonObjPrefab = Resources.Load("CH/animalCommonPrefab") as GameObject;

            GameObject animalCommonObject = Instantiate(animalCommonObjPrefab, Vector3.zero, Quaternion.identity);
            animalCommonObject.transform.SetParent(animalInstance.transform);
            animalCommonObject.transform.localPosition = Vector3.zero;

            // The FX renderer gets the holder component from the common object just created, so
            // this step has to follow that instantiation.
            animalInstance.GetComponent<AnimalFXrender>().SetAnimalCommonObjectHolder(animalCommonObject.GetComponent<AnimalCommonObjectHolder>());

            animalGO = animalInstance;

            // Costume parts are applied only when save data is given and the prefab has a
            // CostumeSet component.
            if (animalSaveData != null)
            {
                CostumeSet temp = animalGO.GetComponent<CostumeSet>();

                if (temp != null)
                {
                    animalGO.GetComponent<CostumeSet>().SetCostumePartsByCostumePartSaveData(animalSaveData.costumeParts);

                }
            }
            CameraBillboard[] cameraBillBoard =  animalInstance.GetComponentsInChildren<CameraBillboard>();

            foreach( CameraBillboard cb in cameraBillBoard)
                cb.UImode = true;


            animalMovement = animalGO.GetComponent<AnimalMovement>();
            animalFXrender = animalGO.GetComponent<AnimalFXrender>();

        }
        else
        {
            Debug.LogWarning("animalInstance가 없습니다" + animalType.ToString());
        }
    }
}

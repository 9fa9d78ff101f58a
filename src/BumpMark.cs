/*
 * Shows an animal's reaction to bee stings. Each sting sets a sad face, switches movement to ToPop
 * and reveals the next bump mark. Two seconds later it clears the face and returns to ToInvent.
 * The reaction starts either directly through StartBeeStingAction or at random through BeeStingAI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BumpMark : MonoBehaviour
{
    public GameObject[] bumpMark;
    int currentBumpNum;
    AnimalFXrender animalfxRender;
    AnimalMovement animalMovement;
    float currentCryTime;

    IEnumerator beeStingSequenceCoroutine;
    IEnumerator beeStingAICoroutine;

    float randomResult;
    /// <summary>
    /// Hides every mark and resets the count, so marks appear from index 0 in array order.
    /// </summary>
    void Awake()
    {
        currentBumpNum = 0;
        foreach (GameObject go in bumpMark)
        {
            go.SetActive(false);
        }
    }
    public void AddBump()
    {
        // Stings beyond the array length add no further marks.
        if (currentBumpNum < bumpMark.Length)
        {
            bumpMark[currentBumpNum].SetActive(true);
            currentBumpNum++;
        }
    }
    /// <summary>
    /// Components are fetched here, so a sting sequence must not run before this object's Start.
    /// </summary>
    void Start()
    {
        animalfxRender = GetComponent<AnimalFXrender>();
        animalMovement = GetComponent<AnimalMovement>();
    }

    public void StartBeeStingAction()
    {
        // Restarting cuts off a running sequence; the new one sets the face again and clears it
        // two seconds later.
        if (beeStingSequenceCoroutine != null)
        {
            StopCoroutine(beeStingSequenceCoroutine);
        }
        beeStingSequenceCoroutine = BeeStingSequence();
        StartCoroutine(beeStingSequenceCoroutine);
    }
    public void EndBeeStingAction()
    {
        if (beeStingSequenceCoroutine != null)
        {
            StopCoroutine(beeStingSequenceCoroutine);
        }
    }

    public void Start_BeeStingAI()
    {
        if (beeStingAICoroutine != null)
        {
            StopCoroutine(beeStingAICoroutine);
        }
        beeStingAICoroutine = BeeStingAI();
        StartCoroutine(beeStingAICoroutine);
    }
    public void End_BeeStingAI()
    {
        if (beeStingAICoroutine != null)
        {
            StopCoroutine(beeStingAICoroutine);
        }
    }

    IEnumerator BeeStingAI()
    {
        yield return new WaitForSeconds(3f);
        while (true)
        {
            randomResult = Random.Range(0f, 1f);
            // After the first 3 s, each 0.5 s roll has a 5 percent chance, about one sting per 10
            // s on average.
            if (randomResult < 0.05f)
            {
                StartBeeStingAction();
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator BeeStingSequence()
    {
        animalfxRender.faceRenderer.SetFace(FaceType.sad, true);
        animalMovement.ToPop();
        AddBump();
        currentCryTime = 0f;
        // The cry lasts 2 s of accumulated frame time.
        while (currentCryTime < 2f)
        {
            currentCryTime += Time.deltaTime;
            yield return null;
        }
        currentCryTime = 0f;
        animalfxRender.faceRenderer.clearFace();
        animalMovement.ToInvent(100f);
    }
}

using UnityEngine;

/// <summary>
/// The petting target of an animal, in the children of its "animal" layer collider. Stroking fills
/// the animal's pet gauge over PET_STROKE_TIME seconds; a full gauge is a pet success.
/// </summary>
public class PetObject : MonoBehaviour
{
    static float PET_STROKE_TIME = 1.0f;

    private AnimalStat animalStat;
    private AnimalFXrender animalFXrender;

    void Awake()
    {
        animalStat = GetComponentInParent<AnimalStat>();
        animalFXrender = GetComponentInParent<AnimalFXrender>();
    }

    public bool PetEnable()
    {
        return animalStat.IsPetEnable();
    }

    /// <summary>
    /// The animal laughs while it is stroked.
    /// </summary>
    public void OnTouchEnter()
    {
        if (PetEnable())
        {
            animalFXrender.faceRenderer.SetFace(FaceType.laugh, true);
        }
    }

    /// <summary>
    /// Leaving before the gauge is full starts it over.
    /// </summary>
    public void OnTouchExit()
    {
        animalStat.data.petGuageAmount = 0f;
        animalFXrender.faceRenderer.clearFace();
    }

    public void RenderPetProgress()
    {
        if (PetEnable() == false)
            return;

        animalStat.data.petGuageAmount = (float)animalStat.data.petGuageAmount + Time.deltaTime / PET_STROKE_TIME;
        PetUIController.instance.EmittParticle();
        if ((float)animalStat.data.petGuageAmount >= 1f)
        {
            animalStat.PetSuccess();
        }
    }
}

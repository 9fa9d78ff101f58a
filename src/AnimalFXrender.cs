using UnityEngine;

/// <summary>
/// The animal's face and the effects shown over it. The common object holder is a child of the
/// animal (given by the spawner, or found among the children).
/// </summary>
public class AnimalFXrender : MonoBehaviour
{
    public FaceRenderer faceRenderer;
    public Transform transform_fx_top;

    private AnimalCommonObjectHolder commonObjectHolder;

    /// <summary>
    /// Null when the animal has no common object.
    /// </summary>
    public AnimalCommonObjectHolder animalCommonObjectHolder
    {
        get
        {
            if (commonObjectHolder == null)
            {
                commonObjectHolder = GetComponentInChildren<AnimalCommonObjectHolder>();
            }
            return commonObjectHolder;
        }
    }

    void Awake()
    {
        if (faceRenderer == null)
        {
            faceRenderer = GetComponentInChildren<FaceRenderer>();
        }
    }

    public void SetAnimalCommonObjectHolder(AnimalCommonObjectHolder holder)
    {
        commonObjectHolder = holder;
    }

    /// <summary>
    /// Floats the gained (or lost) experience over the animal.
    /// </summary>
    public void RenderAnimalExpPoint(int exp)
    {
        if (animalCommonObjectHolder != null)
        {
            animalCommonObjectHolder.worldRewardUI.renderReward(RewardSpriteType.animalExp, exp);
        }
    }
}

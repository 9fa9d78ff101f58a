using UnityEngine;

/// <summary>
/// The animal's face and the effects shown over it. The spawner gives it the common object holder.
/// </summary>
public class AnimalFXrender : MonoBehaviour
{
    public FaceRenderer faceRenderer;
    public Transform transform_fx_top;

    /// <summary>
    /// Null when the animal has no common object.
    /// </summary>
    [HideInInspector]
    public AnimalCommonObjectHolder animalCommonObjectHolder;

    public void SetAnimalCommonObjectHolder(AnimalCommonObjectHolder holder)
    {
        animalCommonObjectHolder = holder;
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

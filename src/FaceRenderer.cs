using UnityEngine;

/// <summary>
/// Draws an animal's expression: the Animator state named after the FaceType, or "default" when
/// cleared, with the face's particle effect.
/// </summary>
public class FaceRenderer : MonoBehaviour
{
    public Animator faceAnimator;
    public ParticleSystem faceParticle;

    /// <summary>
    /// FaceType has no neutral member, so after clearFace this keeps the last expression set.
    /// </summary>
    [HideInInspector]
    public FaceType currentFace;

    public void SetFace(FaceType face, bool playParticle)
    {
        currentFace = face;
        faceAnimator.Play(face.ToString(), 0, 0f);
        if (playParticle)
        {
            faceParticle.Play();
        }
    }

    public void clearFace()
    {
        faceAnimator.Play("default", 0, 0f);
    }

    /// <summary>
    /// Hides the face particles, those of later faces too, e.g. for a picture.
    /// </summary>
    public void PauseParticleEffect(bool pause)
    {
        faceParticle.gameObject.SetActive(!pause);
    }
}

/*
 * A camera image effect that blits each rendered frame through the base class's material. It
 * passes the mask texture and the blend ratio to the shader on every frame.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
   /// <summary>
   /// Also runs outside play mode, so the effect shows while editing.
   /// </summary>
   [ExecuteInEditMode]
   [AddComponentMenu("Image Effects/Color Adjustments/Desatuation_Lerp")]
    public class Desatuation_Lerp : ImageEffectBase
    {
        public Texture lerpTexture;
        public float desatuationRatio;

        // Called by camera to apply image effect
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // Set on every frame, so changes from the inspector or from Set_desatuationRatio show
            // up on the next render.
            material.SetTexture("_LerpMask", lerpTexture);
            material.SetFloat("_Lerp", desatuationRatio);
            Graphics.Blit(source, destination, material);
        }

        public void Set_desatuationRatio(float desatuationRatio)
        {
            this.desatuationRatio = desatuationRatio;
        }
    }
}

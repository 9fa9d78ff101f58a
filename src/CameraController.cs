using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The main camera rig. Gardens sit cageOffset_X apart along x. Blur, colour ramp and vignette
/// keep their state here; desatuation_Lerp is the effect component on the camera.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController instance;

    public float cageOffset_X = 10f;
    public Desatuation_Lerp desatuation_Lerp;

    [Header("Blur")]
    public bool blurOn;
    public float blurSize;
    public float blurRatio;

    [Header("Color Correction Ramp")]
    public bool colorCorrectionRampOn;
    public float colorCorrectionRamp;
    public float colorCorrectionDesaturation;

    [Header("Vignette And Chromatic Aberration")]
    public bool vignetteOn;
    public float vignetteAmount;

    Vector3 startPosition;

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
        startPosition = transform.position;
    }

    /// <summary>
    /// Garden 0 is seen from the camera's starting position.
    /// </summary>
    public void MoveCameraToCage(int cageIndex)
    {
        transform.position = new Vector3(startPosition.x + cageIndex * cageOffset_X, startPosition.y, startPosition.z);
    }

    /// <summary>
    /// blurSize runs 0 to 4 and ratio 0 to 1.
    /// </summary>
    public void SetBlur(float blurSize, float ratio)
    {
        blurOn = true;
        this.blurSize = blurSize;
        blurRatio = ratio;
    }

    public void OffBlur()
    {
        blurOn = false;
        blurSize = 0;
        blurRatio = 0;
    }

    /// <summary>
    /// ramp runs 0 to 1 and desaturation 0 to 0.7.
    /// </summary>
    public void SetColorCorrectionRamp(float ramp, float desaturation)
    {
        colorCorrectionRampOn = true;
        colorCorrectionRamp = ramp;
        colorCorrectionDesaturation = desaturation;
    }

    public void OffColorCorrectionRamp()
    {
        colorCorrectionRampOn = false;
        colorCorrectionRamp = 0;
        colorCorrectionDesaturation = 0;
    }

    public void SetVignetteAndChromaticAberration(float amount)
    {
        vignetteOn = true;
        vignetteAmount = amount;
    }

    public void OffVignetteAndChromaticAberration()
    {
        vignetteOn = false;
        vignetteAmount = 0;
    }
}

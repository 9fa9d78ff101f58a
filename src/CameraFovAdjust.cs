/*
 * Sets the camera's vertical field of view once from its aspect ratio, blending from 34.5 at 4:3
 * down to 26 at 2463:1125, so wider screens get a narrower vertical view.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraFovAdjust : MonoBehaviour
{
    Camera mainCamera;
    public float aspectRaitio;
    float ratio4_3 = 4f/3f;
    float ratio18_9 = 2f;
    float ratio2463_1125 = 2463f/1125f;
    void Awake()
    {
        mainCamera = GetComponent<Camera>();
    }

    void Start()
    {
        AdjustFOV();        
    }
    void Update()
    {

    }

    void AdjustFOV()
    {
        aspectRaitio = mainCamera.aspect;
        // Aspect 2 gives t ≈ 0.78 and a FOV of about 27.9; Mathf.Lerp clamps t, so aspects outside
        // the range keep 34.5 or 26.
        float interpoRate = (aspectRaitio - ratio4_3) / (ratio2463_1125 - ratio4_3);
        float FOV = Mathf.Lerp(34.5f, 26, interpoRate);
        mainCamera.fieldOfView = FOV;
    }
}

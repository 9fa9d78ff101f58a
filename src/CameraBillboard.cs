/*
 * Orients this object once, at Start, and never again: it copies the local rotation of the object
 * tagged "MainCamera", or in UImode resets its local rotation to identity.
 */
using UnityEngine;

public class CameraBillboard : MonoBehaviour
{
    GameObject cam;
    public bool UImode;
    // Use this for initialization
    private void Awake()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }
    void Start ()
    {
        if (UImode)
            Set2DMode();
        else
            SetBillboardRatarion();
    }
	void SetBillboardRatarion ()
    {
        transform.localRotation = cam.transform.localRotation;
    }

    //이름은 set이지만 사실상 billboard를 끄는 역할만 함
    public void Set2DMode ()
    {
        transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
}

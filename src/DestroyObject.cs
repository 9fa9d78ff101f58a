using UnityEngine;

public class DestroyObject : MonoBehaviour {

    public float time;

    // Use this for initialization
    void Start () {
        // Removes the whole GameObject time seconds after Start; a time of 0 removes it after the
        // current frame's updates.
        Destroy(this.gameObject, time);
	}
	


}

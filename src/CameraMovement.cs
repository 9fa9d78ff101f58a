/*
 * Steps the camera by a fixed spacing: left and right shift x by cageOffset_X, up and down shift z
 * by cageOffset_Z, and y stays unchanged.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{

    /// <summary>
    /// Distance moved per call; moves are relative and have no bounds, so repeated calls keep
    /// stepping.
    /// </summary>
    public float cageOffset_X = 10f;
    public float cageOffset_Z = 10f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void moveLeft()
    {
        transform.position = new Vector3(transform.position.x - cageOffset_X, transform.position.y, transform.position.z);
    }

    public void moveRight()
    {
        transform.position = new Vector3(transform.position.x + cageOffset_X, transform.position.y, transform.position.z);
    }

    public void moveUp()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + cageOffset_Z);
    }

    public void moveDown()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - cageOffset_Z);
    }

}

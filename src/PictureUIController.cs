/*
 * Shows and hides a picture panel with a title and an editable text field, and remembers a camera
 * target. Open(Vector3) stores that target. OnFadeOut moves the main camera there, so it relies on
 * Open(Vector3) having run first; otherwise it moves to the zero vector. Close hides both the
 * panel and its follow-up panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PictureUIController : MonoBehaviour {

	public static PictureUIController instance;
	public GameObject PictureUI;
    public GameObject overNextUI_pictureUI;
    public Text title;
    public InputField ment;
    public BadgeUI badgeUI;
    public Camera mainCamera;

    private Vector3 cameraposition;

	void Awake() {
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(this);
		}

        ment.text = string.Empty;
    }

    public void Open() {
		PictureUI.SetActive (true);
	}

    public void Open(Vector3 targetPosition)
    {
        Open();
        // Keeps the camera's current z, so the later move only pans in x and y.
        cameraposition = new Vector3(targetPosition.x, targetPosition.y, mainCamera.transform.position.z);
    }

    public void Close() {
        PictureUI.SetActive (false);
        overNextUI_pictureUI.SetActive (false);
	}

	public void SetTitleText(string text) {
		title.text = text;
	}

	public void SetMentText(string text) {
		ment.text = text;
	}

    public void OnFadeOut()
    {
        mainCamera.transform.position = cameraposition;
    }

    public void OpenOverMoveNextUI()
    {
        overNextUI_pictureUI.SetActive(true);
    }

    public void EditMent()
    {
    }

    private void SetMentText()
    {
    }

    private void DoNothing()
    {
    }
}

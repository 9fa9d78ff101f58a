/*
 * Opens the platform's achievements and leaderboards screens. On iPhone the icon becomes the Game
 * Center sprite, and Open goes straight to achievements instead of showing the sub-menu. Each
 * click handler passes a login callback and Cancel to Platform.instance.CheckLoadSavePrecondition,
 * and opens the Social UI at once only when that returns true. Each login callback shows a
 * logging-in message, calls Platform.StartAuthAsync, then opens the same UI on success or shows a
 * failure popup.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PlatformMenuUIController : MonoBehaviour {
	public static PlatformMenuUIController instance;
    public GameObject platformSubMenuUI;
    public UnityEngine.UI.Image platformImage;
    public Sprite iOS_gameCenterIcon;

    void Awake() {
		if (instance == null) {
			instance = this;
		}
		else if (instance != this) {
			Destroy(this);
		}

		// Hidden at startup so that only Open, on platforms other than iPhone, shows the sub-menu.
		platformSubMenuUI.SetActive(false);
	}

	void Start() {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
            platformImage.sprite = iOS_gameCenterIcon;
        }
    }

	public void Open() {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Onclick_achievement();
        } else {
            platformSubMenuUI.SetActive(true);
        }
    }

    // 업적보기
    public void Onclick_achievement()
    {
        // The login callback and the empty Cancel are handed over; the achievements UI opens here
        // only if the precondition call returns true.
        if (Platform.instance.CheckLoadSavePrecondition(null, StartLoginAndOpenAchievements, Cancel))
        {
            Social.ShowAchievementsUI();
            return;
        }
    }

    /// <summary>
    /// Passed as the cancel callback; it does nothing, so cancelling leaves the menu as it is.
    /// </summary>
    private void Cancel()
    {

    }

    private void StartLoginAndOpenAchievements()
    {
        CentralSystemMessageUIcontroller.instance.Open(TextHelper.GetText("platform_logging_in"), false);
        Platform.StartAuthAsync(
            (bool b, string reason) =>
            {
                // FOR UI... may need to make it easy to just show lower level popup in all cases
                CentralSystemMessageUIcontroller.instance.close();
                if (b)
                {
                    Social.ShowAchievementsUI();
                }
                else
                {
                    Debug.LogError("StartLoginAndOpenAchievements() -> StartGooglePlayAuthAsync()");
                    msgPopupUIController.instance.open(Platform.GetText("platform_login_failed_popup"));
                }
            });
    }

    private void StartLoginAndOpenLeaderboards()
    {
        CentralSystemMessageUIcontroller.instance.Open(TextHelper.GetText("platform_logging_in"), false);
        Platform.StartAuthAsync(
            (bool b, string reason) =>
            {
                // FOR UI... may need to make it easy to just show lower level popup in all cases
                CentralSystemMessageUIcontroller.instance.close();
                if (b)
                {
                    Social.ShowLeaderboardUI();
                }
                else
                {
                    Debug.LogError("StartLoginAndOpenAchievements() -> StartGooglePlayAuthAsync()");
                    msgPopupUIController.instance.open(Platform.GetText("platform_login_failed_popup"));
                }
            });
    }

    public void Onclick_leaderboard()
    {
        if (Platform.instance.CheckLoadSavePrecondition(null, StartLoginAndOpenLeaderboards, Cancel))
        {
            Social.ShowLeaderboardUI();
        }
    }

    public void Onclick_close() {
		platformSubMenuUI.SetActive(false);
	}
}

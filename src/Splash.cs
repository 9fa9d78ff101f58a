/*
 * Drives the startup screen: keeps the display awake, shows a random loading tip and the logo for
 * the current language, then runs the platform login unless the last attempt failed. Whatever the
 * login outcome, it loads the main scene in the background and updates the percentage and bar
 * until the scene activates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

public class Splash : MonoBehaviour
{

    public Text loginStateText;
    public Text loadingPercentText;
    public Image loadingBarImage;
    public Text loadingTip;
    public Transform logoTitleParent;

	// Use this for initialization
    void Start () 
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		loadingTip.text = TextHelper.GetRandomText ("loadingTips");
        SelectLogoTitle();
        StartLoginAsync ();
	}

    /// <summary>
    /// Hides every logo child, then shows the one named after the current language, falling back to
    /// the child named English, which must exist.
    /// </summary>
    public void SelectLogoTitle()
    {
        //로고 타이틀을 비활성화
        for (int i=0;i<logoTitleParent.childCount;++i)
        {
            logoTitleParent.GetChild(i).gameObject.SetActive(false);
        }
        //현재 언어에 맞는 로고 타이틀을 활성화
        var activeChild = logoTitleParent.Find(TextHelper.currentLanguage.ToString());
        if(activeChild != null)
		{
			
            activeChild.gameObject.SetActive(true);
        }
        else
		{
			activeChild = logoTitleParent.transform.Find (SystemLanguage.English.ToString());
            activeChild.gameObject.SetActive(true);
        }
    }

    public void StartLoginAsync ()
    {
        loginStateText.text = Platform.GetText("platform_splash_google_login_started"); //"구글 서비스 로그인 중..";

        // After a failed previous login the auth call is skipped; the auth result only changes the
        // status text, and loading starts in both cases.
        if (!Platform.instance.LoginFailedLastTime() )
        {
            System.Action<bool, string> onAuthenticate = (bool b, string reason) =>
            {
                Debug.LogFormat ("Social.localUser.Authenticate result={0}, reason={1}", b, reason);

                if (b)
                {
                    loginStateText.text = Platform.GetText("platform_splash_google_login_success"); // "구글 서비스 로그인 성공";
                }
                else
                {
                    loginStateText.text = Platform.GetText("platform_splash_google_login_fail"); //"구글 서비스 로그인 실패";
                }

                StartCoroutine(StartLoadingMainSceneCoro());
            };

            Platform.StartAuthAsync (onAuthenticate);
        }
        else
        {
            Debug.Log ("Login skipped since LoginFailedLastTime (GOOGLE_LOGIN_FAILED_FLAG_PREF_KEY, ...) is not zero.");

            loginStateText.text = Platform.GetText("platform_splash_google_login_skip"); // "구글 서비스 로그인 생략";
            StartCoroutine (StartLoadingMainSceneCoro ());
        }
    }

	/// <summary>
	/// With activation held back, progress stops at 0.9, so the loop ends there; a progress of
	/// 0.456 shows as 46% because the n0 format rounds to whole numbers.
	/// </summary>
	IEnumerator StartLoadingMainSceneCoro()
    {
        var loadingAsync = SceneManager.LoadSceneAsync("main");
        loadingAsync.allowSceneActivation = false;

        while (loadingAsync.progress < 0.9f)
        {
            var loadingPercent = loadingAsync.progress * 100.0f;
            loadingPercentText.text = string.Format ("{0:n0}%", loadingPercent);
            loadingBarImage.fillAmount = loadingAsync.progress;
            yield return null;
        }

        loadingPercentText.text = "100%";
        loadingBarImage.fillAmount = 1.0f;

        // Activation is released only after the bar is drawn full, and the coroutine then waits
        // until the load is done.
        loadingAsync.allowSceneActivation = true;

        while (!loadingAsync.isDone)
        {
            yield return loadingAsync;
        }
    }
}

/*
 * Runs the splash loading screen. Start launches LoadSceneInBack, which first awaits
 * LoadingHardMethod: a per-frame bar fill plus a solneNiaSeasonManager.getInstance() call. It then
 * loads scene index 1 asynchronously with activation held back. Once load progress passes 0.8 the
 * bar is set full, the loading text is cleared and the mode buttons appear. Choosing VR or non-VR
 * sets GlobalMultiplayerValues.isVRModeEnable and releases the held scene. On devices without a
 * gyroscope, the non-VR choice is made automatically at the moment the buttons would be shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class SplashScreenImage : MonoBehaviour
{
    public Slider m_SliderLoading;
    public Text TapToContinueText;


	public Button ButtonVR;
	public Button ButtonNormal;

    public GameObject Popup;

    public GameObject GameModePanel;

    float _val;


    AsyncOperation async = null;

    bool GetGyroHave()
    {
        var val = SystemInfo.supportsGyroscope;
        return val;
    }

    void Start()
    {
        StartCoroutine(LoadSceneInBack());

        authenticateUserToGoolePlay();

        if (ButtonNormal != null)
        {
            // Gives the normal button its highlighted sprite, so it looks preselected.
            ButtonNormal.GetComponent<Image>().sprite = ButtonNormal.spriteState.highlightedSprite;
        }
    }

	IEnumerator FakeLoadingHardMethod()
	{
		
		// The bar grows by 0.02 per frame, so it fills in about 50 frames. This coroutine runs
		// alongside LoadingHardMethod and is not awaited.
		while (_val < 1.0f)
		{
			
			_val += 0.02f;
			SetSliderVal(_val);
			yield return new WaitForEndOfFrame();
		}
	}

	IEnumerator LoadingHardMethod()
    {
		StartCoroutine(FakeLoadingHardMethod());

		// Five end-of-frame waits let the loading text and bar draw before the
		// solneNiaSeasonManager call below.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Debug.LogError("HARD METHOD WARNING");
        solneNiaSeasonManager.getInstance();

		yield return new WaitForEndOfFrame();
    }

    void ShowLoading(bool isShow)
    {
        ShowButtons(!isShow);

        if (isShow)
        {
            if (TapToContinueText != null)
                TapToContinueText.text = "Loading...";
        }
        else
        {
            if (TapToContinueText != null)
                TapToContinueText.text = string.Empty;
        }
    }

    void ShowButtons(bool isShow)
    {
		if (isShow) 
		{
			bool hasGyro = GetGyroHave();
			// Without a gyroscope VR is not offered: non-VR is chosen and the scene released, and
			// the return leaves both buttons hidden.
			if (hasGyro == false) 
			{
				OnClickedNonVr ();
				return;
			}
		}

		if (ButtonNormal)
			ButtonNormal.gameObject.SetActive (isShow);

		if (ButtonVR)
			ButtonVR.gameObject.SetActive (isShow);
    }

    void SetSliderVal(float _v) 
    {
        if (m_SliderLoading)
        {
            m_SliderLoading.value = _v;
        }
        else
        {
            Debug.LogError("SplashScreenImage : SetSliderVal : m_SliderLoading == null");
        }
    }

    IEnumerator LoadSceneInBack()
    {

        ShowLoading(true);

        yield return StartCoroutine(LoadingHardMethod());
		// Setting _val to 1 ends the fill loop on its next check, even if the bar has not
		// finished.
		_val = 1.0f;

		async = SceneManager.LoadSceneAsync(1, LoadSceneMode.Single);
		// With activation disallowed, Unity stops the load's progress at 0.9. The loop below
		// therefore ends once progress passes 0.8, and the scene waits until ShowNextLoadedScene
		// allows activation.
		async.allowSceneActivation = false;
        while (async.progress <= 0.8f)
        {
            // The factor 1.5 stretches progress onto the bar, so a progress of 0.5 shows as 0.75.
            SetSliderVal(async.progress * 1.5f);
            yield return null;
        }
        SetSliderVal(1.0f);
        ShowLoading(false);
        yield return null;
    }

    void ShowNextLoadedScene()
    {
        // async is still null if a button is clicked before LoadSceneInBack reaches
        // LoadSceneAsync, for example during LoadingHardMethod.
        if (async != null)
        {
            async.allowSceneActivation = true;
        }
        else
        {
            Debug.LogError("SplashScreenImage : ShowNextLoadedScene : async == null");
        }
    }

    public void LoadLevel()
    {
        ShowLoading(true);
        // This loads scene 1 synchronously, without going through the held async load.
        SceneManager.LoadScene(1);
    }


	public void OnClickedVr()
	{
		GlobalMultiplayerValues.isVRModeEnable = true;
		ShowNextLoadedScene();
	}

	public void OnClickedNonVr()
	{
		GlobalMultiplayerValues.isVRModeEnable = false;
		ShowNextLoadedScene();
	}

    void authenticateUserToGoolePlay()
    {
        GooglePlayLeaderboardManager.getInstance().AutheticateUserIfNotAuthenticated();
    }
}

/*
 * Holds the in-race UI windows and widgets, exposes itself through a static instance set in Start,
 * and resets audio pause and time scale when the race scene starts. It keeps the latest race
 * results (rank, suffix, finish time, score, skill) in private fields, with getters for other
 * code. Running totals for race points, coins and character health are read and written through
 * the PrefsManager singleton. The health flow runs in order: OnHealthBuy opens the popup, then
 * PurchaseHelth or DontPurchaseHelth closes it. EnableUI reopens the last window passed to
 * ShowWnd, so ShowWnd must have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMenuManager : MonoBehaviour
{
	/// <summary>
	/// Stays null until Start runs, and a later Start on another copy replaces it; OnNOSChange
	/// routes through it.
	/// </summary>
	public static InGameMenuManager instance;

	[Header("Windows")]
	public GameObject WndRacePassedScreenObj;
	public GameObject WndRaceDetailsScreenObj;
	public GameObject WndLoading;
	public GameObject GamePlayScreen;
	public GameObject SettingScreen;
	public GameObject PauseScreen;
	public GameObject ReplayVidoeScreen;
	public GameObject GameEndScreen;
	public GameObject FaidInScreenObj;
	public GameObject HealthPopupWin;

	[Header("Other...")]
	public Slider Nos;
	public Image StarsGained;
	public Sprite[] StarsSprite = new Sprite[5];
	public Text ScoreText;
	public Text CreditesText;
	public Text HelthText;
	public Text PopUPwindowText;
	public Text ResumeCountDownText;
	public bool PostScoreToLeaderboard = true;
	public GameObject ResumeAnimationPanel;
	public Text m_PositionUIText;
	public Text m_PositionSuffixUIText;
	public Text m_FinishTimeUiText;
	public EnergyBarHelper m_DriverSkillSlider;
	public GameSettings m_GameSettings;
	public bool ShowLeaderboardOnSubmit;
	public GameObject SubmitScoreButton;
	public GameObject ShowLeaderboardButton;

	public enum GameState
	{
		OnStart,
		OnPlay,
		Pause,
		OnReplay,
		End
	};

	private int PauseCounter = 3;
	private bool isCountDowntime = true;


	/// <summary>
	/// A value of -1 or a dashed string means no result has been recorded yet for this race.
	/// </summary>
	private int currentStars = -1;
	private int currentRank = -1;
	private double currentFinishTimeFloat = -1;
	private string currentFinishTimeFormatedString = "--:--:--";
	private string currentSufix = "--";
	private int currentScore = -1;
	private float currentSkill = -1f;
	private int currentMudra = -1;
	public RaceCityVehicleManager m_RaceCityVehicleManager;
	public GameObject m_InfoPopupScreen;

	private ToastScreen m_InfoToastScreen;
	private Transform MainRcer;

	private GameState gameState;

	private GameObject CurrentScreen;

	private void SubscribeEvents()
	{
	}

	// Use this for initialization
	void Start()
	{
		instance = this;

		// Always starts unpaused, with sound on and time at normal speed, whatever state came
		// before.
		AudioListener.pause = false;
		Time.timeScale = 1.0f;

        gameState = GameState.OnStart;


		gameState = GameState.OnStart;
		SubscribeEvents ();
		m_RaceCityVehicleManager = RaceCityVehicleManager.getinstance ();

		// The popup is optional, and m_InfoToastScreen stays null when it is not assigned.
		if (m_InfoPopupScreen != null) {
			m_InfoToastScreen = m_InfoPopupScreen.GetComponent<ToastScreen> ();
		}

		m_SubmitScores = 0;
	}

	void OnApplicationFocus(bool focusStatus)
	{
		if (gameState == GameState.OnPlay)
		{
		}
	}

	public void ShowWndFaidIn()
	{
		if (FaidInScreenObj)
		{
			FaidInScreenObj.SetActive(true);
		}
	}

	void ShowWnd(GameObject wndObj)
	{
		if (wndObj)
		{
			wndObj.SetActive(true);
			// The last window shown is remembered for EnableUI, and a null argument leaves the
			// earlier value in place.
			CurrentScreen = wndObj;
		}
		else
		{
			Debug.LogError("InGameMenuManager : ShowWndRacePassed : WndRacePassedObj == null");
		}
	}

	void SetCurrentRank(int val)
	{
		currentRank = val;
	}

	void SetCurrentSuffix(string val)
	{
		currentSufix = val;
	}

	void SetCurrentFinishTimeFloat(double val)
	{
		currentFinishTimeFloat = val;
	}

	public double GetCurrentFinishTimeFloat()
	{
		return currentFinishTimeFloat;
	}

	void SetCurrentFinishTimeString(string val)
	{
		currentFinishTimeFormatedString = val;
	}

	public string GetCurrentFinishTimeString()
	{
		return currentFinishTimeFormatedString;
	}

	void SetCurrentScore(int val)
	{
		currentScore = val;
	}

	public int GetCurrentScore()
	{
		return currentScore;
	}

	void SetCurrentSkill(float val)
	{
		currentSkill = val;
	}

	public float GetCurrentSkill()
	{
		return currentSkill;
	}


	// summing up race points for all rounds 
	void updateRacePoints(float currentRacePoints)
	{
		// Points of zero or less are ignored, so the total never drops; for example, a total of
		// 120 plus 35 stores 155.
		if (currentRacePoints > 0)
		{
			float totalPoints = PrefsManager.getInstance().getRCTotalRacePoints();
			totalPoints += currentRacePoints;
			PrefsManager.getInstance().setRCTotalRacePoints(totalPoints);
		}
	}

	// summing up coins for all rounds completed 
	void updateTotalCredits(int currentCredits)
	{
		// Credits of zero or less are ignored; for example, 500 stored coins plus 40 saves 540.
		if (currentCredits > 0)
		{
			int currentCoins = PrefsManager.getInstance().getTotalCoinsCollected();
			currentCoins += currentCredits;
			PrefsManager.getInstance().setTotalCoinsCollected(currentCoins);
		}
	}

	public void OnNOSChange(int value)
	{
		// Forwards to the registered instance, so calling this on any copy updates the slider of
		// that instance.
		instance.OnNOSChange_(value);
	}

	public void OnNOSChange_(int value)
	{
		// Each NOS unit is a quarter step; for example, 2 sets 0.5 and 4 sets 1.0.
		Nos.value = value * 0.25f;
	}

	public void OnHealthBuy()
	{
		if (HealthPopupWin != null)
		{
			HealthPopupWin.SetActive(true);
		}
	}

	public void PurchaseHelth()
	{
		if (PopUPwindowText != null)
		{
			PopUPwindowText.text = "Get Health Boost with 100 credits";
		}

		int currentCoins = PrefsManager.getInstance().getTotalCoinsCollected();
		int health = PrefsManager.getInstance().getHealthForThisCharacter(PrefsManager.getInstance().getSelectedAvatar(), 0, 4);
		// Buying needs health under 100 and coins strictly above 100: 100 coins is refused, while
		// 150 coins leaves 50 and sets health to 100.
		if (health < 100 && currentCoins > 100)
		{
			health = 100;
			if (HelthText != null)
			{
				HelthText.text = health + " %";
			}

			currentCoins -= 100;
			PrefsManager.getInstance().setTotalCoinsCollected(currentCoins);
			PrefsManager.getInstance().setHealthToChar(PrefsManager.getInstance().getSelectedAvatar(), 0, 4, 100);
			CreditesText.text = currentCoins + "";
		}

		// The popup closes whether or not the purchase went through.
		if (HealthPopupWin != null)
		{
			HealthPopupWin.SetActive(false);
		}
	}

	public void DontPurchaseHelth()
	{
		if (HealthPopupWin != null)
		{
			HealthPopupWin.SetActive(false);
		}
	}

	private int m_SubmitScores;

	public void EnableUI()
	{
		CurrentScreen.SetActive(true);
	}
} // InGameMenuManager

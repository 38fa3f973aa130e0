using UnityEngine;
using UnityEngine.SceneManagement;
using Mad;
using UnityStandardAssets.ImageEffects;
using I2.Loc;
using UnityEngine.UI;
using MadLevelManager;

/// <summary>
/// Menu manager. Main manager of the menu.
/// </summary>
public class MenuManager : MonoBehaviour
{
    float rayCastClickRange = 10;
    Ray rayCastClickRay;
    RaycastHit rayCastHit;
    bool IsInCarSelection = false;
    public Camera MainCamera;
    public GameObject SettingScreen, MainMenuScreen, LevelScreen, CarSelectionMenu, CharacterSelectionMenu, PopUp;
    public Text PopupText;

    public EnergyBarHelper m_DriverSkillSlider;
    public MenuLobby m_MenuLobby;
    public CameraMotionController m_HomeCameraMotionControler;
    public GameObject m_LoadingScreen;
    public ToggleGroup m_PlayMode;
    private GameObject CuurentScreen;
    public LevelSelectionMenuManger m_LevelmenuManager;
    public CarSelectionMenuManager m_CarSelectionManager;

    /**
     * Veichle unlock credit costs 
     * */
    int[] vehicleUnlockCredits = new int[] { 0, 10000, 20000, 350000, 5000000, 15000000 };

    void Start()
    {
        // Restores normal time and audio, which may have been paused when leaving a race.
        Time.timeScale = 1;
        AudioListener.pause = false;
        CuurentScreen = MainMenuScreen;
        if (m_DriverSkillSlider != null)
        {
            // The stored difficulty is on a 0–8 scale, turned into a percentage. Difficulty 4
            // gives 50.
            m_DriverSkillSlider.setEnergyBarValue(PrefsManager.getInstance().getDifficultyLevel() / 8f * 100f);
        }
        m_CarSelectionManager = FindObjectOfType<CarSelectionMenuManager>();
        // The handlers are removed in OnDestroy so that static events do not keep calling a
        // destroyed menu.
        registerCamEvents();
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// CuurentScreen must be set before these run. The first screen is set in Start.
    /// </summary>
    void LoadSettingScreen()
    {
        SettingScreen.gameObject.SetActive(true);
        CuurentScreen.gameObject.SetActive(false);
        CuurentScreen = SettingScreen;
    }
    void LoadLevelScreen()
    {
        CuurentScreen.gameObject.SetActive(false);
        LevelScreen.gameObject.SetActive(true);
        CuurentScreen = LevelScreen;
        hideMainMenu();
        if(m_LevelmenuManager != null)
        {
            m_LevelmenuManager.updatelevelSelectionScreen();
        }
    }

    public void LoadMainMenu()
    {
        // Going back from car or character select passes through their handlers. Every other
        // screen goes straight to the main menu.
        if (CuurentScreen == CarSelectionMenu)
        {
            CarSelection();
        }
        else if (CuurentScreen == CharacterSelectionMenu)
        {
            AvatarSelection();
        }
        else
            MainMenu();
    }

    /// <summary>
    /// Loads the car selection menu.
    /// </summary>
    public void LoadCarSelectionMenu()
    {
        LevelScreen.gameObject.SetActive(false);
        CarSelectionMenu.gameObject.SetActive(true);
        MainMenuScreen.gameObject.SetActive(false);
        CuurentScreen = CarSelectionMenu;
    }

    void LoadCharacterSelectionMenu()
    {
        CharacterSelectionMenu.gameObject.SetActive(true);
        MainMenuScreen.gameObject.SetActive(false);
        CuurentScreen = CharacterSelectionMenu;
    }

    /// <summary>
    /// Cars the selection.
    /// </summary>
    public void CarSelection()
    {
        // These values are read but not used. The method only returns to the main menu.
        int totalCoins = PrefsManager.getInstance().getTotalCoinsCollected();
        int currentCarId = PrefsManager.getInstance().getSelectedVehicle();

        MainMenu();
    }

    public void AvatarSelection()
    {

    }



    public void MainMenu()
    {
        CuurentScreen.gameObject.SetActive(false);
        MainMenuScreen.gameObject.SetActive(true);
        CuurentScreen = MainMenuScreen;
    }

    public void DisablePopup()
    {
        PopUp.SetActive(false);
    }

    public void OnExit()
    {
        Application.Quit();
    }

	public void OnModeTogggle(bool IsOn)
	{
		if (m_MenuLobby != null)
		{
			m_MenuLobby.OnMultiplayerMode(IsOn);
		}
    }
    
    public void showLoadingScreen(bool show)
    {
        if(m_LoadingScreen != null)
        {
            m_LoadingScreen.SetActive(show);
        }
    }

    /// <summary>
    /// Ons the back to main menu.
    /// </summary>
    public void OnBackToMainMenu()
    {
        hideAvatarSelection();
        hideLevelSelection();
        hideCarSelection();
        hideSettings();
        if (m_HomeCameraMotionControler != null)
        {
            m_HomeCameraMotionControler.OnBacktoDefaultCameraTransform();
        }

    }

    /// <summary>
    /// Ons the show character selection screen.
    /// </summary>
    public void OnShowCharacterSelectionScreen()
    {
        hideMainMenu();
        hideLevelSelection();
        hideCarSelection();
        hideSettings();
    }

    /// <summary>
    /// Ons the show level selection screen.
    /// </summary>
    public void OnShowLevelSelectionScreen()
    {
        hideMainMenu();
        hideAvatarSelection();
        hideCarSelection();
        hideSettings();
        if (m_HomeCameraMotionControler != null)
        {
            m_HomeCameraMotionControler.OnLevelSelect();
        }
    }

    /// <summary>
    /// Ons the show game settings screen.
    /// </summary>
    public void OnShowGameSettingsScreen()
    {
        hideMainMenu();
        hideAvatarSelection();
        hideCarSelection();
        hideLevelSelection();
        if (m_HomeCameraMotionControler != null)
        {
            m_HomeCameraMotionControler.OnSettingsSelect();
        }
    }

    /// <summary>
    /// Ons the show vehicle selection screen.
    /// </summary>
    public void OnShowVehicleSelectionScreen()
    {
        hideMainMenu();
        hideAvatarSelection();
        hideSettings();
        hideLevelSelection();
        if (m_HomeCameraMotionControler != null)
        {
            m_HomeCameraMotionControler.OnCarSelect();
        }
    }

    /// <summary>
    /// Ons the loadinglevel.
    /// </summary>
    public void OnLoadinglevel()
    {
        hideMainMenu();
        hideAvatarSelection();
        hideCarSelection();
        hideSettings();
        hideLevelSelection();
    }

    /// <summary>
    /// Hides the avatar selection.
    /// </summary>
    void hideAvatarSelection()
    {
        CharacterSelectionMenu.SetActive(false);
    }

    /// <summary>
    /// Hides the level selection.
    /// </summary>
    void hideLevelSelection()
    {
        LevelScreen.SetActive(false);
    }


    /// <summary>
    /// Hides the car selection.
    /// </summary>
    void hideCarSelection()
    {
        CarSelectionMenu.SetActive(false);
    }

    /// <summary>
    /// Hides the main menu.
    /// </summary>
    void hideMainMenu()
    {
        MainMenuScreen.SetActive(false);
    }

    /// <summary>
    /// Hides the settings.
    /// </summary>
    void hideSettings()
    {
        SettingScreen.SetActive(false);
    }
    #region Motion controller events handling
    /// <summary>
    /// Showmainmenu.
    /// </summary>
    void showMainmenu()
    {
        // MainMenu hides CuurentScreen, so pointing it at MainMenuScreen first means only the main
        // menu gets toggled. The screen that was open is hidden before that.
        CuurentScreen.gameObject.SetActive(false);
        CuurentScreen = MainMenuScreen;
        MainMenu();
    }

    /// <summary>
    /// Ons the show main menu.
    /// </summary>
    void OnShowMainMenu()
    {
        showMainmenu();
    }

    /// <summary>
    /// Ons the show level screen.
    /// </summary>
    void OnShowLevelScreen()
    {
        LoadLevelScreen();
    }

    /// <summary>
    /// Ons the show avatar screen.
    /// </summary>
    void OnShowAvatarScreen()
    {
        LoadCharacterSelectionMenu();
    }

    /// <summary>
    /// Ons the show settings screen.
    /// </summary>
    void OnShowSettingsScreen()
    {
        LoadSettingScreen();
    }

    /// <summary>
    /// Ons the show vehicle screen.
    /// </summary>
    void OnShowVehicleScreen()
    {
        LoadCarSelectionMenu();
    }

    /// <summary>
    /// Ons the show room details screen.
    /// </summary>
    void OnShowRoomDetailsScreen()
    {
    }
    #region Camera Motion Events manipulation functions

    /// <summary>
    /// Registers the cam events.
    /// </summary>
    void registerCamEvents()
    {
        RCEventHandler.EventToHomeMenu += OnShowMainMenu;
        RCEventHandler.EventToAvatarScreen += OnShowAvatarScreen;
        RCEventHandler.EventToLevelScreen += OnShowLevelScreen;
        RCEventHandler.EventToSettingsScreen += OnShowSettingsScreen;
        RCEventHandler.EventToVehicleScreen += OnShowVehicleScreen;
        RCEventHandler.EventToRoomDetailsScreen += OnShowRoomDetailsScreen;
    }

    /// <summary>
    /// Uns the register events.
    /// </summary>
    void unRegisterEvents()
    {
        RCEventHandler.EventToHomeMenu -= OnShowMainMenu;
        RCEventHandler.EventToAvatarScreen -= OnShowAvatarScreen;
        RCEventHandler.EventToLevelScreen -= OnShowLevelScreen;
        RCEventHandler.EventToSettingsScreen -= OnShowSettingsScreen;
        RCEventHandler.EventToVehicleScreen -= OnShowVehicleScreen;
        RCEventHandler.EventToRoomDetailsScreen -= OnShowRoomDetailsScreen;
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
        unRegisterEvents();
    }
    #endregion
    #endregion
}

/*
 * Switches the gameplay scene's UI windows: most Show methods first call HideAll and then activate
 * one window, so only the requested window of the nine in that set stays active. Awake sets the
 * static Instance, takes over the start screen's loading window if it still exists, and gives that
 * window this scene's sample pivots and canvases. Start subscribes to RCEventHandler race events,
 * and the GameOver event leads to the race-passed window. Restart and main-menu requests either
 * load scenes through SceneManager or go through the multiplayer manager. Ad calls to the ads
 * handler are made when gameplay starts, on replay and on race details.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GamePlay
{
    public class GamePlayRootUiCtrl : MonoBehaviour
    {

        /// <summary>
        /// Read only in Start, where it sets whether the debug window is active.
        /// </summary>
        public bool isShowDebugWnd = true;
        /// <summary>
        /// Assigned in Awake, so another instance that wakes later replaces it; GameRestart and
        /// GameMainMenu call ShowLoadingWnd through this reference rather than through this.
        /// </summary>
        public static GamePlayRootUiCtrl Instance;

        //wnd datas ----------------------
        public GameObject GamePlayGamePlayObj;
        /// <summary>
        /// HideAll clears the window roots from GamePlayGamePlayObj through GamePlayRaceDetailsObj
        /// plus GamePlayWaitingPlayerObj; the unlocked, multiplayer-message, debug and tutorial
        /// objects are switched only on their own.
        /// </summary>
        public GameObject GamePlayPauseObj;
        public GameObject GamePlaySettingsObj;
        public GameObject GamePlayLoadingObj;
        public GameObject GamePlayCountDownObj;
        public GameObject GamePlayReplayObj;
        public GameObject GamePlayRacePassedObj;
        public GameObject GamePlayRaceDetailsObj;
        public GameObject GamePlayUnlockedObj;
        public GameObject GamePlayWaitingPlayerObj;
        public GameObject m_GameplayMultiplayerMessages;
        public GameObject GamePlayDebugObj;
        public GameObject GamePlayWndTutorialPopupsObj;



        [Header("UI sounds")]
        public AudioSource m_SndButtonClick;

        /// <summary>
        /// The transforms and canvas settings of these scene references are passed to the loading
        /// window carried over from the start screen, so that window matches this scene's 2D and 3D
        /// layouts.
        /// </summary>
        [Header("For wnd loading from pre scene:")]
        public Canvas m_SampleCanvas_2D;
        public Canvas m_SampleCanvas_3D;

        public Transform m_SamplePivot_2D;
        public Transform m_SamplePivot_3D;

        /// <summary>
        /// Must be assigned whenever m_SampleCanvas_3D is, because ApplyNewCanvasSettings reads its
        /// transform directly to measure the canvas distance.
        /// </summary>
        public Camera m_VrCameraForCalcOffset;
        //--------------------------------

        private bool m_isRacePassedShowed = false;
        //Unlocked wnd
        private WndUnlocked _wndUnlockedComponent;
        //emd wnd datas --------------------

        [Header("Debug Is Vr mode :")]
        public bool isVrMode = false;

        /// <summary>
        /// Does nothing when no start-screen loading instance exists. Otherwise it parents that
        /// window under this root, moves it to the root's origin and reapplies the pivots and then
        /// the canvas settings.
        /// </summary>
        void RefreshLoading()
        {
            if (StartScreen.WndStartScreenLoading.Instance == null)
            {
                return;
            }

            GameObject _lObj = StartScreen.WndStartScreenLoading.Instance.transform.gameObject;
            // Assigning parent through the property keeps the world position, so the next lines
            // reset the local position and rotation to place the window at this root's origin.
            _lObj.transform.parent = transform;
            if (_lObj)
            {
                _lObj.transform.localPosition = Vector3.zero;
                _lObj.transform.localEulerAngles = Vector3.zero;
            }

            // Both helpers check the singleton again and check each sample reference; a missing
            // one logs an error and the other is still applied.
            ApplyNewPivotLoading();
            ApplyNewCanvasSettings();
        }

        void ApplyNewPivotLoading()
        {
            if (StartScreen.WndStartScreenLoading.Instance == null)
            {
                Debug.LogError("GamePlayRootUiCtrl : ApplyNewPivotLoading : WndStartScreenLoading.Instance");
                return;
            }

            // The 2D and 3D pivots are handled independently, so a missing 2D pivot does not
            // prevent the 3D one from being applied.
            if (m_SamplePivot_2D)
            {
                StartScreen.WndStartScreenLoading.Instance.ApplyNewWndPivot_2D(m_SamplePivot_2D);
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : ApplyNewPivotLoading : m_SamplePivot_2D == null");
            }

            if (m_SamplePivot_3D)
            {
                StartScreen.WndStartScreenLoading.Instance.ApplyNewWndPivot_3D(m_SamplePivot_3D);
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : ApplyNewPivotLoading : m_SamplePivot_3D == null");
            }
        }

        void ApplyNewCanvasSettings()
        {
            if (StartScreen.WndStartScreenLoading.Instance == null)
            {
                Debug.LogError("GamePlayRootUiCtrl : ApplyNewCanvasSettings : WndStartScreenLoading.Instance");
                return;
            }

            if (m_SampleCanvas_2D)
            {
                StartScreen.WndStartScreenLoading.Instance.ApplyCanvasSetup_2D(m_SampleCanvas_2D);
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : ApplyNewCanvasSettings : m_SampleCanvas_2D == null");
            }

            if (m_SampleCanvas_3D)
            {
                StartScreen.WndStartScreenLoading.Instance.ApplyCanvasSetup_3D(m_SampleCanvas_3D);

                //calc offset between canvas and camera
                var calcedOffset_z = Vector3.Distance(m_SampleCanvas_3D.transform.position, m_VrCameraForCalcOffset.transform.position);
                // The offset is the straight-line distance from the 3D sample canvas to the VR
                // camera, which is never negative; for example, a canvas at (0,0,3) and a camera
                // at the origin give 3.
                StartScreen.WndStartScreenLoading.Instance.ApplyCanvasCameraOffset(calcedOffset_z);
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : ApplyNewCanvasSettings : m_SampleCanvas_3D == null");
            }
        }

        //for game manager begin ---------------
        public void GameRestart()
        {
            // Restores normal time scale before leaving, because Time.timeScale persists across
            // scene loads and a scaled or zero value would carry into the reloaded scene.
            Time.timeScale = 1.0f;
            Instance.ShowLoadingWnd(); //show black
            RCEventHandler.Reset();

            // In multiplayer the restart goes to the multiplayer manager with the active scene's
            // build index; in single player the active scene is reloaded by name.
            if (GlobalMultiplayerValues.IsMultiplayer)
            {
                if (MultiplayerGameManager.Instance != null)
                {
                    MultiplayerGameManager.Instance.restartGame(SceneManager.GetActiveScene().buildIndex);
                }
                else
                {
                    Debug.LogError("GameRestart : MultiplayerGameManager.Instance == null");
                }
            }
            else
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
        public void GameMainMenu()
        {
            Time.timeScale = 1.0f;
            Instance.ShowLoadingWnd(); //show black
            if (GlobalMultiplayerValues.IsMultiplayer == false)
            {
                // Single player loads build index 1 directly; multiplayer only calls
                // leaveRacingRoom and loads no scene here.
                SceneManager.LoadScene(1);
            }
            else
            {
                if (MultiplayerGameManager.Instance != null)
                {
                    MultiplayerGameManager.Instance.leaveRacingRoom();
                }
                else
                {
                    Debug.LogError("GameMainMenu : MultiplayerGameManager.Instance == null");
                }
            }

        }
        //for game manager end -----------
        public bool IsGamePlayWndActived()
        {
            // Returns the object's own active flag rather than activeInHierarchy, so it stays true
            // even while a parent is disabled.
            return GamePlayGamePlayObj.activeSelf;
        }
        private void ShowDebugWnd(bool isShow)
        {
            if (GamePlayDebugObj)
            {
                GamePlayDebugObj.SetActive(isShow);
            }
        }

        public void PlaySnd_ButtonClick()
        {
            if (m_SndButtonClick)
            {
                m_SndButtonClick.Play();
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : PlaySnd_ButtonClick : m_SndButtonClick == null");
            }
        }

        private void ShowNetworkMessages(bool isShow)
        {
            if (m_GameplayMultiplayerMessages)
            {
                m_GameplayMultiplayerMessages.SetActive(isShow);
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : ShowNetworkMessages : m_GameplayMultiplayerMessages == null");
            }
        }

        public void ShowTutorialPopups(bool isShow)
        {
            if (GamePlayWndTutorialPopupsObj)
            {
                GamePlayWndTutorialPopupsObj.SetActive(isShow);
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : ShowTutorialPopups : WndTutorialPopupsObj == null");
            }
        }

        /// <summary>
        /// In addition to the window, this switches the camera manager to its replay camera; a
        /// missing camera manager only logs an error.
        /// </summary>
        public void ShowWaitingPlayer()
        {
            HideAll();
            ShowOneObj(GamePlayWaitingPlayerObj, true);

            if (RCCameraManager.Instance)
            {
                RCCameraManager.Instance.ShowCameraReplay();
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : ShowWaitingPlayer : RCCameraManager.Instance == null");
            }
        }

        /// <summary>
        /// After this call none of the HideAll windows are active, so the caller must show the next
        /// window.
        /// </summary>
        public void HideWaitingPlayer()
        {
            HideAll();
            ShowOneObj(GamePlayWaitingPlayerObj, false);
        }

        public void ShowCountDownWnd()
        {
            HideAll();
            ShowOneObj(GamePlayCountDownObj, true);
        }
        /// <summary>
        /// Requests an interstitial before switching windows, then calls the score controller's
        /// ScoreDo once on each call.
        /// </summary>
        public void ShowReplayWnd()
        {
            GetInterstitial();
            HideAll();
            ShowOneObj(GamePlayReplayObj, true);

            if (ScoresCtrl.Instance)
            {
                ScoresCtrl.Instance.ScoreDo();
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : OnReplayFinish : ScoresCtrl.Instance == null");
            }
        }

        /// <summary>
        /// The m_isRacePassedShowed flag makes repeated GameOver events show the window only once;
        /// Start resets the flag on each scene load.
        /// </summary>
        public void ShowRacePassedWnd()
        {
            if (m_isRacePassedShowed)
            { return; }

            HideAll();
            ShowOneObj(GamePlayRacePassedObj, true);
            m_isRacePassedShowed = true;
        }
        /// <summary>
        /// Shows the interstitial requested earlier only when VR mode is not enabled in the global
        /// multiplayer values.
        /// </summary>
        public void ShowRaceDetails()
        {
            HideAll();
            ShowOneObj(GamePlayRaceDetailsObj, true);
            if (!GlobalMultiplayerValues.isVRModeEnable)
                ShowInterstitial();
        }
        /// <summary>
        /// Not part of HideAll, so this window can overlay whichever window is showing. The
        /// WndUnlocked component is looked up on the first call and cached, and the text is set
        /// even when hiding, as Start does with an empty string.
        /// </summary>
        public void ShowUnlockedWnd(bool _isShow, string _txt)
        {
            ShowOneObj(GamePlayUnlockedObj, _isShow);
            if (_wndUnlockedComponent == null)
            {
                _wndUnlockedComponent = GamePlayUnlockedObj.transform.GetComponent<WndUnlocked>();
            }

            if (_wndUnlockedComponent)
            {
                _wndUnlockedComponent.SetUnlockText(_txt);
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : ShowUnlockedWnd : WndUnlocked == null");
            }
        }
        public void ShowSettingsWnd()
        {
            HideAll();
            ShowOneObj(GamePlaySettingsObj, true);

        }
        public void ShowLoadingWnd()
        {
            HideAll();
            ShowOneObj(GamePlayLoadingObj, true);
        }
        /// <summary>
        /// Deactivates only the loading window and leaves all other windows as they are.
        /// </summary>
        public void HideLoadingWnd()
        {
            ShowOneObj(GamePlayLoadingObj, false); //set loading false all time!

        }

        /// <summary>
        /// Entering gameplay hides the banner and then creates and requests an interstitial, ahead
        /// of ShowInterstitial in ShowRaceDetails.
        /// </summary>
        public void ShowGamePlayWnd()
        {
            HideAll();
            ShowOneObj(GamePlayGamePlayObj, true);
            HideBanner();
            CreateInterstitial();
            GetInterstitial();
        }

        public void ShowPauseWnd()
        {
            HideAll();
            ShowOneObj(GamePlayPauseObj, true);
        }

        /// <summary>
        /// A missing reference only logs through ShowOneObj and does not stop the remaining windows
        /// from being hidden.
        /// </summary>
        private void HideAll()
        {
            ShowOneObj(GamePlayGamePlayObj, false);
            ShowOneObj(GamePlayPauseObj, false);
            ShowOneObj(GamePlaySettingsObj, false);
            ShowOneObj(GamePlayLoadingObj, false);
            ShowOneObj(GamePlayCountDownObj, false);
            ShowOneObj(GamePlayReplayObj, false);
            ShowOneObj(GamePlayRacePassedObj, false);
            ShowOneObj(GamePlayRaceDetailsObj, false);
            ShowOneObj(GamePlayWaitingPlayerObj, false);
        }

        /// <summary>
        /// A null or destroyed reference is logged and skipped instead of throwing, because
        /// destroyed Unity objects test as false.
        /// </summary>
        void ShowOneObj(GameObject obj, bool isShow)
        {
            if (!obj)
            {
                Debug.LogError("GamePlayRootUiCtrl : ShowOneObj : obj == null when try iishow = " + isShow.ToString());
                return;
            }

            obj.SetActive(isShow);
        }

        public bool GetIsVrMode()
        {
            return isVrMode;
        }

        /// <summary>
        /// isVrMode is only stored and reported here; changing it does not move or reapply any
        /// window.
        /// </summary>
        public void SetMode_2d()
        {
            isVrMode = false;
        }
        public void SetMode_3d()
        {
            isVrMode = true;
        }


        //rc game manager bedin -----------------------------

        void SubscribeEvents()
        {
            // Each += here has a matching -= in UnSubscribeEvents, so a handler added to one list
            // must be added to the other, or the static event keeps a reference to this object.
            RCEventHandler.MainRacerEnter += OnRacerEnter;
            RCEventHandler.StartRace += OnCountDownFinish;
            RCEventHandler.GameOver += OnGameOver;
        }
        void UnSubscribeEvents()
        {
            RCEventHandler.MainRacerEnter -= OnRacerEnter;
            RCEventHandler.StartRace -= OnCountDownFinish;
            RCEventHandler.GameOver -= OnGameOver;
        }

        Transform MainRcer;
        /// <summary>
        /// Stores the main racer's transform when RCEventHandler raises MainRacerEnter.
        /// </summary>
        void OnRacerEnter(Transform Racer)
        {
            this.MainRcer = Racer;
        }
        void OnCountDownStart()
        {
            HideLoadingWnd();
        }
        void OnCountDownFinish()
        {
        }

        /// <summary>
        /// Goes straight to the replay window, which also requests an ad and triggers scoring.
        /// </summary>
        public void EndRace()
        {
            ShowReplayWnd();
        }

        public void OnGameOver()
        {
            ShowRacePassedWnd();
        }
        //rc game manager end -----------------------------

        private void HideBanner()
        {
            // Each ad helper checks the handler singleton and logs an error instead of throwing
            // when it is absent, so the UI flow continues without ads.
            if (GoogleAdmobAdsHandler.getInstance() != null)
            {
                GoogleAdmobAdsHandler.getInstance().HideBannerAds();
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : HideBanner: GoogleAdmobAdsHandler.getInstance == null");
            }
        }

        private void ShowBanner()
        {
            if (GoogleAdmobAdsHandler.getInstance() == null)
            {
                Debug.LogError("GamePlayRootUiCtrl : ShowBanner : GoogleAdmobAdsHandler.getInstance == null");
            }
        }

        private void CreateInterstitial()
        {
            if (GoogleAdmobAdsHandler.getInstance() != null)
            {
                GoogleAdmobAdsHandler.getInstance().CreateInterstitialAds();
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : GetInterstitial : GoogleAdmobAdsHandler.getInstance == null");
            }
        }

        private void GetInterstitial()
        {
            if (GoogleAdmobAdsHandler.getInstance() != null)
            {
                GoogleAdmobAdsHandler.getInstance().RequestInterstitialAds();
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : GetInterstitial : GoogleAdmobAdsHandler.getInstance == null");
            }
        }

        private void ShowInterstitial()
        {
            if (GoogleAdmobAdsHandler.getInstance() != null)
            {
                GoogleAdmobAdsHandler.getInstance().ShowInterstitialAds();
            }
            else
            {
                Debug.LogError("GamePlayRootUiCtrl : ShowInterstitial : GoogleAdmobAdsHandler.getInstance == null");
            }
        }

        /// <summary>
        /// Unity runs every Awake in a loaded scene before any Start, so other scripts can use
        /// Instance in their Start; the network message panel is shown only in multiplayer.
        /// </summary>
        private void Awake()
        {
            Instance = this;



            RefreshLoading();
            ShowNetworkMessages(GlobalMultiplayerValues.IsMultiplayer);

        }

        // Use this for initialization
        void Start()
        {
            // Resets the race-passed flag so each scene load can show that window once, and hides
            // the unlocked window with empty text.
            ShowDebugWnd(isShowDebugWnd);
            SubscribeEvents();
            m_isRacePassedShowed = false;

            ShowUnlockedWnd(false, string.Empty);
        }


    }

}//end namespace

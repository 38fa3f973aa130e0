using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System;

namespace StartScreen
{
    public class WndStartScreenMainMenu : MonoBehaviour
    {
        public static WndStartScreenMainMenu Instance;

        [Header("Social")]
        public NativeShare m_NativeSharePlugin;

        [Header("Button exit will hide on IOS:")]
        public GameObject m_ButtonExit;

        public bool isMultiplayer = false;

        [Header("Multiplayer 2D")]
        public GameObject PivotNowMultiplayer_2d;
        public GameObject PivotNowSinglePlayer_2d;

        [Header("Multiplayer 3D")]
        public GameObject PivotNowMultiplayer_3d;
        public GameObject PivotNowSinglePlayer_3d;

        [Header("Auto fill, not edit:")]
        public MenuLobby MenuLobbyComponent;

        [Space]
        public EnergyBarHelper m_SkillEnergyBar_2d;
        public EnergyBarHelper m_SkillEnergyBar_3d;

        [Header("Debug skill:")]
        public GameObject d_PivotAddSkillButtons;
        public bool m_ShareWithScreenShot = true;

        private GooglePlayLeaderboardManager m_leaderBoardsManager;

        private void InitOnStart()
        {
            isMultiplayer = GlobalMultiplayerValues.IsMultiplayer;
            RefreshMultiplayerUi(isMultiplayer);

            float skill = PrefsManager.getInstance().GetSkill();
            SetSkillToUi(skill);
        }


        private void RefreshMultiplayerUi(bool _isMultiplayer)
        {
            if (!PivotNowMultiplayer_2d)
            {
                Debug.LogError("WndStartScreenMainMenu : RefreshCurrentModeUI : PivotNowMyltyplayer_2d == null");                
            }

            if (!PivotNowSinglePlayer_2d)
            {
                Debug.LogError("WndStartScreenMainMenu : RefreshCurrentModeUI : PivotNowSinglePlayer_2d == null");
            }

            if (!PivotNowMultiplayer_3d)
            {
                Debug.LogError("WndStartScreenMainMenu : RefreshCurrentModeUI : PivotNowMyltyplayer_3d == null");
            }

            if (!PivotNowSinglePlayer_3d)
            {
                Debug.LogError("WndStartScreenMainMenu : RefreshCurrentModeUI : PivotNowSinglePlayer_3d == null");
            }

            if (PivotNowMultiplayer_2d)
            {
                PivotNowMultiplayer_2d.SetActive(_isMultiplayer);
            }

            if (PivotNowSinglePlayer_2d)
            {
                PivotNowSinglePlayer_2d.SetActive(!_isMultiplayer);
            }


            if (PivotNowMultiplayer_3d)
            {
                PivotNowMultiplayer_3d.SetActive(_isMultiplayer);
            }

            if (PivotNowSinglePlayer_3d)
            {
                PivotNowSinglePlayer_3d.SetActive(!_isMultiplayer);
            }
        }

        private void SwitchLanMode()
        {
            Debug.Log("WndStartScreenMainMenu : SwitchLanMode");

            isMultiplayer = !isMultiplayer;

            RefreshMultiplayerUi(isMultiplayer);

            GlobalMultiplayerValues.IsMultiplayer = isMultiplayer;

            if (MenuLobbyComponent)
            {
                MenuLobbyComponent.OnMultiplayerMode(isMultiplayer);
            }
            else
            {
                Debug.LogError("WndStartScreenMainMenu : SwitchLanMode : MenuLobbyComponent == null");
            }

            Debug.Log("IsMultiplayer = " + GlobalMultiplayerValues.IsMultiplayer);
        }


        public void OnMultiplayerError()
        {
            Debug.Log("WndStartScreenMainMenu : OnMultiplayerError");

            isMultiplayer = false;

            RefreshMultiplayerUi(isMultiplayer);

            GlobalMultiplayerValues.IsMultiplayer = isMultiplayer;

            if (MenuLobbyComponent)
            {
                MenuLobbyComponent.OnMultiplayerMode(isMultiplayer);
            }
            else
            {
                Debug.LogError("WndStartScreenMainMenu : SwitchLanMode : MenuLobbyComponent == null");
            }

        }

        private void SetSkillToUi(float val)
        {
            if (m_SkillEnergyBar_2d)
            {
                m_SkillEnergyBar_2d.setEnergyBarValue(val);
            }
            else
            {
                Debug.LogError("WndStartScreenMainMenu : SetValue : m_SkillEnergyBar_2d == null");
            }

            if (m_SkillEnergyBar_3d)
            {
                m_SkillEnergyBar_3d.setEnergyBarValue(val);
            }
            else
            {
                Debug.LogError("WndStartScreenMainMenu : SetValue : m_SkillEnergyBar_3d == null");
            }
        }


        public void Debug_OnClickSetSkill(float _skilVal)
        {
            Debug.Log("Debug_OnClickSetSkill_10 : " + _skilVal.ToString());
            DebugSetSkillVal(_skilVal);
        }

        private void DebugSetSkillVal(float _skill)
        {
            PrefsManager pm = PrefsManager.getInstance();
            pm.SetSkill(_skill);
            SetSkillToUi(_skill);
        }

        private void DebugShowPivotSkillButtons()
        {
            bool isDebug= true;
            if (StartScreenRootUiCtrl.Instance)
            {
                isDebug = StartScreenRootUiCtrl.Instance.m_isShowDebug;
            }

            if (d_PivotAddSkillButtons)
            {
                d_PivotAddSkillButtons.SetActive(isDebug);
            }
            else
            {
                Debug.LogError("WndStartScreenMainMenu : d_PivotAddSkillButtons == null");
            }
        }



        private void PostNative()
        {
            bool withScreenShot = m_ShareWithScreenShot;
            string postText = string.Empty;

            postText = "Playing solneNia";

            if (m_NativeSharePlugin == null)
            {
                Debug.LogError("WndStartScreenMainMenu : PostNative : m_NativeSharePlugin == null");

                return;
            }

            if (withScreenShot)
            {
                m_NativeSharePlugin.ShareScreenshotWithText(postText);
            }
            else
            {
                m_NativeSharePlugin.ShareText(postText);
            }
        }

        private void PostFB()
        {

        }



        private void PostTW()
        {

        }

        //Public methods

        public void OnClick_Exit()
        {
            Debug.Log("WndStartScreenMainMenu : OnClick_Exit");

            PlayClicklSnd();

            Application.Quit();
        }

        public void OnClickSettings()
        {         
            Debug.Log("WndStartScreenMainMenu : OnClickSettings");

            if (StartScreenCameraMotionCtrl.Instance)
            {
                StartScreenCameraMotionCtrl.Instance.PlayMainToSettings();
            }
            else
            {
                Debug.LogError("WndStartScreenMainMenu : OnClickPlay : StartScreenCameraMotionCtrl.Instance == null");
            }

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.ShowSettingsScreen();
            }
            else
            {
                Debug.LogError("WndStartScreenMainMenu : OnClickSettings : StartScreenRootUiCtrl.Instance == null");
            }

            PlayClicklSnd();
        }

        public void OnClickPlay()
        {
            Debug.Log("WndStartScreenMainMenu : OnClickPlay");

            if (StartScreenCameraMotionCtrl.Instance)
            {
                 StartScreenCameraMotionCtrl.Instance.PlayMain_SelectRace();
            }
            else
            {
                Debug.LogError("WndStartScreenMainMenu : OnClickPlay : StartScreenCameraMotionCtrl.Instance == null");
            }

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.Show_SelectRace();
            }
            else
            {
                Debug.LogError("WndStartScreenMainMenu : OnClickPlay : StartScreenRootUiCtrl.Instance == null");
            }

            PlayClicklSnd();
        }


        public void OnClickSwitchLanMode()
        {
            Debug.Log("WndStartScreenMainMenu : OnClickSwitchLanMode");

            SwitchLanMode();
            PlayClicklSnd();
        }

        public void OnClickSosial_TW()
        {
            Debug.Log("WndStartScreenMainMenu : OnClickSosial_TW");

            PlayClicklSnd();

            PostNative();
        }

        public void OnClickSosial_FB()
        {
            Debug.Log("WndStartScreenMainMenu : OnClickSosial_FB");

            PlayClicklSnd();

            PostNative();
        }

        public void OnClickStanding()
        {
            Debug.Log("WndStartScreenMainMenu : OnClickStanding");
            PlayClicklSnd();

            Action<bool> all = (bool success) =>
            {
                if (success)
                {
                    Debug.Log("AUTH OK");

                    GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
                }
                else
                {
                    Debug.LogError("AUTH ERROR");
                }
            };

            Social.localUser.Authenticate(all);
        }

        public void OnClickMultiPlayer()
        {
            Debug.Log("WndStartScreenMainMenu : OnClickMultyPlayer");

            SwitchLanMode();

            PlayClicklSnd();
        }




        private void PlayClicklSnd()
        {
            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.PlaySnd_ButtonClick();
            }
            else
            {
                Debug.LogError("PlayClicklSnd : tartScreenRootUiCtrl.Instance == null");
            }
        }



        private void ExitButtonShowRefresh()
        {
            bool isShow = true;

#if (UNITY_IOS)
            isShow = false;
#endif

            if (m_ButtonExit)
            {
                m_ButtonExit.SetActive(isShow);
            }
            else
            {
                Debug.LogError("WndStartScreenMainMenu : ExitButtonShowRefresh : m_ButtonExit == null");
            }
        }




        private void Awake()
        {
            Instance = this;
        }


        // Use this for initialization
        void Start()
        {
            ExitButtonShowRefresh();

            if (!MenuLobbyComponent)
            {
                MenuLobbyComponent = FindObjectOfType<MenuLobby>();
            }

            if (!MenuLobbyComponent)
            {
                Debug.LogError("WndStartScreenMainMenu : Start() : cant find MenuLobby for multiplayer");
            }

            GooglePlayGames.PlayGamesPlatform.Activate();

            if(GlobalMultiplayerValues.m_IsGameWas)
            {
                OnClickPlay();
            }
        }



        private void OnEnable()
        {
            InitOnStart();

            DebugShowPivotSkillButtons();
        }

    }
}

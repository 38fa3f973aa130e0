/*
 * Drives the in-race window's debug readouts: it copies stored player preferences into a settings
 * panel and, every frame, writes the gas, brake and handbrake values read from RCC_MobileButtons
 * into three texts. Unity calls Awake, then OnEnable, then Start, so on first activation the
 * settings panel is shown or hidden and refreshed twice, and again on each later re-enable. Other
 * code reaches the window through the static Instance to set the shader-name text, and a button
 * handler clears the tutorial-passed preference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GamePlay
{
    public class WndGamePlay : MonoBehaviour
    {
        // This
        public static WndGamePlay Instance;

        [Header("Tutorial")]
        public GameObject PivotTutor_Intro_Obj;
        public GameObject PivotTutor_Accelerate_Obj;
        public GameObject PivotTutor_TurnRight_Obj;
        public GameObject PivotTutor_TurnLeft_Obj;
        public GameObject PivotTutor_Brake_Obj;
        public GameObject PivotTutor_HandBrake_Obj;
        public GameObject PivotTutor_Camera_Obj;

        [Header("Boost")]
        public GameObject OnBoostWorkObj;
        public Text TextNosCurrentVal;


        [Header("Debug settings")]
        public bool IsShowDebugSettings = true;

        public GameObject dPivotSettings;
        public Text dTextSettingsVolume;
        public Text dTextSettingsVolumeFx;
        public Text dTextSettingsSens;
        public Text dTextSettingsMusStyle;
        public Text dTextSettingsInputAutoManual;
        public Text dTextSettingsCamEasyDizzy;

        

        [Header("Debug Car Input")]
        public bool ShowDebugInput = true;
        public Transform PivotShowInputDebug;

        [Header("Debug Gaz")]
        public Text TextGazDebugVal;

        [Header("Debug brake")]
        public Text TextBrakeDebugVal;

        [Header("Debug handbrake")]
        public Text TextHandBrakeDebugVal;

        [Header("Debug Shader name")]
        public Text TextShaderNameVal;

        void Awake()
        {
            Instance = this;
        }

        // Use this for initialization
        void Start()
        {
            InitInputDebug();

            ShowDebugSettings( IsShowDebugSettings );
            RefreshDebugSettings();
        }

        // Update is called once per frame
        void Update()
        {
            UpdateCarInputDebug();
        }


        public void OnPressedBrake() { }
        public void OnReleasedBrake() { }

        public void RefreshDebugSettings()
        {
            // When the panel is off the prefs are not read at all, so the texts keep whatever they
            // showed last.
            if (!IsShowDebugSettings)
            {
                return;
            }

            // Each getter is called with 1f or 1, and the results are shown raw through ToString,
            // so a volume of 0.5 appears as 0.5.
            float vol = PrefsManager.getInstance().getGameMusicVolume(1f);
            float fxVol = PrefsManager.getInstance().getGameFxVolume(1f);
            int track = PrefsManager.getInstance().getGameMusicTrackIndex(1);
            int sens = PrefsManager.getInstance().getGameSensitivityIndex(1);
            int cam = PrefsManager.getInstance().getGameCameraTypeIndex(1);
            int auto = PrefsManager.getInstance().getVehicleAccelerationModeIndex(1);

            SetDebugSettingsVolume(vol.ToString());
            SetDebugSettingsVolumeFx(fxVol.ToString());
            SetDebugSettingsMusStyle(track.ToString());
            SetDebugSettingsSensivity(sens.ToString());
            // The camera type index goes to the EasyDizzy text and the acceleration mode index to
            // the AutoManual text.
            SetDebugSettingsEasyDizzy(cam.ToString());
            SetDebugSettingsAutoManual(auto.ToString());
        }


        void ShowDebugSettings( bool isEnable )
        {
            // Unlike the SetDebugSettings helpers below, which skip a missing text silently, a
            // missing pivot here is logged.
            if ( dPivotSettings )
            {
                dPivotSettings.SetActive( isEnable );
            }
            else
            {
                Debug.LogError ( "WndGamePlay : ShowDebugSettings : isEnable == " + isEnable.ToString() + " dPivotSettings == null" );
            }
        }
      

        void SetDebugSettingsVolume( string val )
        {
            if (dTextSettingsVolume)
            {
                dTextSettingsVolume.text = val;
            }
        }

        void SetDebugSettingsVolumeFx( string val )
        {
            if (dTextSettingsVolumeFx)
            {
                dTextSettingsVolumeFx.text = val;
            }
        }

        void SetDebugSettingsSensivity( string val )
        {
            if(dTextSettingsSens)
            {
                dTextSettingsSens.text = val;
            }
        }
       
        void SetDebugSettingsMusStyle( string val )
        {
            if(dTextSettingsMusStyle)
            {
                dTextSettingsMusStyle.text = val;
            }
        }

        void SetDebugSettingsAutoManual( string val )
        {
            if(dTextSettingsInputAutoManual)
            {
                dTextSettingsInputAutoManual.text = val;
            }
        }

        void SetDebugSettingsEasyDizzy( string val )
        {
            if(dTextSettingsCamEasyDizzy)
            {
                dTextSettingsCamEasyDizzy.text = val;
            }
        }

        void InitInputDebug()
        {
            if (PivotShowInputDebug)
            {
                PivotShowInputDebug.gameObject.SetActive(ShowDebugInput);
            }
            else
            {
                Debug.LogError("WndGamePlay : InitInputDebug : PivotShowInputDebug == null");
            }
        }

        void UpdateCarInputDebug()
        {
            // All three texts show -1 whenever RCC_MobileButtons.Instance is absent, so a -1 on
            // screen points there rather than at real input.
            float gazVal = -1;
            float brakeVal = -1;
            float handBreakVal = -1;

            if (RCC_MobileButtons.Instance)
            {
                gazVal = RCC_MobileButtons.Instance.GetGasValue();
                brakeVal = RCC_MobileButtons.Instance.GetBrakevalue();
                handBreakVal = RCC_MobileButtons.Instance.GetHandBrakevalue();
            }
            else
            {
                // Reached from Update, so while the buttons are missing this message repeats every
                // frame.
                Debug.LogError("RCC_MobileButtons.Instance == null");   
            }

            if (TextGazDebugVal)
            {
                TextGazDebugVal.text = gazVal.ToString();
            }
            else Debug.LogError("debug text == null");

            if (TextBrakeDebugVal)
            {
                TextBrakeDebugVal.text = brakeVal.ToString();
            }
            else Debug.LogError("debug text == null");

            if (TextHandBrakeDebugVal)
            {
                TextHandBrakeDebugVal.text = handBreakVal.ToString();
            }
            else Debug.LogError("debug text == null");
        }

        public void SetShaderNameText( string s )
        {
            if ( TextShaderNameVal )
            {
                TextShaderNameVal.text = s;
            }
        }

        public void OnClickDeleteTutorialPrefs()
        {
            PrefsManager pref = PrefsManager.getInstance();
            // Only the tutorial flag in PrefsManager is cleared; nothing on this window changes.
            pref.SetTutorialPassed(false);
        }

        void OnEnable()
        {
            // OnEnable runs before Start, so on first activation these calls repeat what Start
            // does; on later re-enables they alone refresh the panel from current prefs.
            ShowDebugSettings( IsShowDebugSettings );
            RefreshDebugSettings();
        }
    }

}

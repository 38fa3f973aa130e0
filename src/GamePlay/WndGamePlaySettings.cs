/*
 * Drives the in-game settings window, keeping paired 2D and 3D widgets in step with values stored
 * through PrefsManager. On enable it unpauses the audio listener, mutes car sounds, hooks the
 * volume sliders and starts RefreshData. RefreshData reads the stored settings, lights the
 * matching indicator objects, and then sets the sliders after a frame wait. Click handlers step
 * one option index with wrap-around, redraw its indicators and write the new index back. Slider
 * changes write the volume to prefs and to AudioManager, and Update polls back input to return to
 * the pause window.
 */
using UnityEngine;
using System.Collections;
using GamePlay;

namespace  GamePlay{
    public class WndGamePlaySettings : MonoBehaviour {
        [Header("Current data values")]
        public int CurrentMusicStyle = 0;
        public int CurrentSens = 0;
        public int CurrentVehicleControl = 0;
        public int CurrentCamType = 0;
        /// <summary>
        /// Volumes kept on a 0–1 scale, which is the stored prefs value divided by ten.
        /// </summary>
        public float CurrentVolume;
        public float CurrentVolumeFx;
        [Header("Music Radial Sliders 2D")]
        public RadialSlider MusicVolumeRadialSlider_2d;
        public RadialSlider MusicFxRadialSlider_2d;

        [Header("Music Radial Sliders 3D")]
        public StartScreenVrRadialSlider MusicVolumeRadialSlider_3d;
        public StartScreenVrRadialSlider MusicFxRadialSlider_3d;

        [Header("Sensivity 2d")]
        public GameObject PivotSensivityLow_2d;
        public GameObject PivotSensivityMedium_2d;
        public GameObject PivotSensivityHigh_2d;

        [Header("Sensivity 3d")]
        public GameObject PivotSensivityLow_3d;
        public GameObject PivotSensivityMedium_3d;
        public GameObject PivotSensivityHigh_3d;

        [Header("Music style 2d")]
        public GameObject PivotMusicStyle_0_2d;
        public GameObject PivotMusicStyle_1_2d;
        public GameObject PivotMusicStyle_2_2d;

        [Header("Music style 3d")]
        public GameObject PivotMusicStyle_0_3d;
        public GameObject PivotMusicStyle_1_3d;
        public GameObject PivotMusicStyle_2_3d;

        [Header("Vehicle controls 2d")]
        public GameObject PivotVehicle_0_2d;
        public GameObject PivotVehicle_1_2d;

        [Header("Vehicle controls 3d")]
        public GameObject PivotVehicle_0_3d;
        public GameObject PivotVehicle_1_3d;

        [Header("Cam type 2d")]
        public GameObject PivotCamType_0_2d;
        public GameObject PivotCamType_1_2d;

        [Header("Cam type  3d")]
        public GameObject PivotCamType_0_3d;
        public GameObject PivotCamType_1_3d;

        /// <summary>
        /// Set by UpdateBackButton; the back action fires only once both are true, and both are
        /// then cleared.
        /// </summary>
        bool isBackDown = false;
        bool isBackUp = false;

        /// <summary>
        /// Highest index for each option: stepping up past it wraps to 0, and stepping down below 0
        /// wraps back to it.
        /// </summary>
        int maxSensivity = 2;
        int maxMusicStyle = 2;
        int maxVehicleControl = 1;
        int maxCamTypes = 1;
    
        IEnumerator RefreshData()
        {
            if(PrefsManager.getInstance() == null)
            {
                Debug.LogError("WndGamePlaySettings : RefreshData : PrefsManager.getInstance() == null");
                yield return null;
            }
            // Indices are read first so the indicator refreshes below draw the stored selection.
            CurrentCamType = PrefsManager.getInstance().getGameCameraTypeIndex(0);
            CurrentMusicStyle = PrefsManager.getInstance().getGameMusicTrackIndex(1);
            CurrentSens = PrefsManager.getInstance().getGameSensitivityIndex(1);

            CurrentVehicleControl = PrefsManager.getInstance().getVehicleAccelerationModeIndex(1);
            // Stored volumes use a 0–10 scale; dividing by ten gives the sliders' 0–1 range, e.g.
            // a stored 7 becomes 0.7.
            CurrentVolume = PrefsManager.getInstance().getGameMusicVolume(5.0f) / 10.0f;
            CurrentVolumeFx = PrefsManager.getInstance().getGameFxVolume(3.0f) / 10.0f;

            RefreshMusicStyleUi();
            RefreshSensivityUi();
            RefreshVehicleControlUi();
            RefreshCamTypeUi();

            // Time scale is 1 across the frame wait and is set to 0 afterwards, so the coroutine
            // ends with the game paused.
            Time.timeScale = 1.0f;

            // Slider values are applied only after the end of the current frame, unlike the
            // indicators above.
            yield return new WaitForEndOfFrame();             
            
            RefreshVolumeMusicUi(CurrentVolume);
            RefreshVolumeMusicUiFX(CurrentVolumeFx);         

            Time.timeScale = 0.0f;
        }

        /// <summary>
        /// Pushes a 0–1 music volume into both sliders; a missing 2D slider logs an error and
        /// returns before the 3D slider is set.
        /// </summary>
        void RefreshVolumeMusicUi(float val) // 0.0 - 1.0 
        {
            if (!MusicVolumeRadialSlider_2d)
            {
                Debug.LogError("WndGamePlaySettings : RefreshVolumeMusicUi : MusicVolumeRadialSlider_2d == null");
                return;
            }
            MusicVolumeRadialSlider_2d.Value = val;     

            if (!MusicVolumeRadialSlider_3d)
            {
                Debug.LogError("WndGamePlaySettings : RefreshVolumeMusicUi : MusicVolumeRadialSlider_3d == null");
                return;
            }
            MusicVolumeRadialSlider_3d.SetValue(val);
        }

        /// <summary>
        /// Same as RefreshVolumeMusicUi but for the effects sliders, with the same early return
        /// when the 2D slider is missing.
        /// </summary>
        void RefreshVolumeMusicUiFX(float val) // 0.0 - 1.0 
        {
            if (!MusicFxRadialSlider_2d)
            {
                Debug.LogError("WndGamePlaySettings : RefreshVolumeMusicUiFX : MusicVolumeRadialSlider_2d == null");
                return;
            }
            MusicFxRadialSlider_2d.Value = val;         

            if (!MusicFxRadialSlider_3d)
            {
                Debug.LogError("WndGamePlaySettings : RefreshVolumeMusicUiFX : MusicVolumeRadialSlider_3d == null");
                return;
            }
            MusicFxRadialSlider_3d.SetValue(val);
        }

        /// <summary>
        /// Both the 2D and 3D slider of each kind feed the same handler, so a change from either
        /// view updates prefs and audio identically.
        /// </summary>
        void RegisterMusicSliders()
        {
            MusicVolumeRadialSlider_2d.OnValueChange += OnMusicVolumeChange;
            MusicFxRadialSlider_2d.OnValueChange += OnFXVolumeChange;

            MusicVolumeRadialSlider_3d.OnValueChange += OnMusicVolumeChange;
            MusicFxRadialSlider_3d.OnValueChange += OnFXVolumeChange;


        }

        /// <summary>
        /// Takes a 0–1 value and stores it scaled to 0–10 (0.3 is saved as 3.0). It caches the
        /// unscaled value and passes it to AudioManager as the music volume.
        /// </summary>
        public void OnMusicVolumeChange(float Value)
        {
            PrefsManager.getInstance().setGameMusicVolume(Value * 10.0f);
            CurrentVolume = Value;
            AudioManager.I.SetMusicVolume(Value);
        }

        /// <summary>
        /// Effects counterpart of OnMusicVolumeChange: saves Value × 10, caches Value, and sets the
        /// SFX volume at 0–1.
        /// </summary>
        public void OnFXVolumeChange(float Value)
        {
            PrefsManager.getInstance().setGameFxVolume(Value * 10.0f);
            CurrentVolumeFx = Value;
            AudioManager.I.SetSFXVolume(Value);  

        }

        /// <summary>
        /// Cycles forward through 0..maxSensivity: from 2 the increment gives 3, which wraps to 0.
        /// The indicators are redrawn before the index is saved.
        /// </summary>
        void UpSensivity()
        {
            CurrentSens++;
            if (CurrentSens > maxSensivity) { CurrentSens = 0; }
            RefreshSensivityUi();

            PrefsManager.getInstance().setGameSensitivityIndex(CurrentSens); 
        
        }

        /// <summary>
        /// Cycles backward: from 0 the decrement gives -1, which wraps to maxSensivity, so 0
        /// becomes 2.
        /// </summary>
        void DownSensivity()
        {       
            CurrentSens--;
            if (CurrentSens < 0 ) { CurrentSens = maxSensivity; }
            RefreshSensivityUi();

            PrefsManager.getInstance().setGameSensitivityIndex(CurrentSens);
        
        }

        /// <summary>
        /// Clears all six indicators first so only the pair for the current index stays active; an
        /// index outside 0–2 leaves all of them hidden.
        /// </summary>
        void RefreshSensivityUi()
        {
            if (PivotSensivityLow_2d) { PivotSensivityLow_2d.SetActive(false); }
            if (PivotSensivityLow_3d) { PivotSensivityLow_3d.SetActive(false); }

            if (PivotSensivityMedium_2d) { PivotSensivityMedium_2d.SetActive(false); }
            if (PivotSensivityMedium_3d) { PivotSensivityMedium_3d.SetActive(false); }

            if (PivotSensivityHigh_2d) { PivotSensivityHigh_2d.SetActive(false); }
            if (PivotSensivityHigh_3d) { PivotSensivityHigh_3d.SetActive(false); }            

            if (CurrentSens == 0)
            {
                if (PivotSensivityLow_2d) { PivotSensivityLow_2d.SetActive(true); }
                if (PivotSensivityLow_3d) { PivotSensivityLow_3d.SetActive(true); }
            }

            if (CurrentSens == 1)
            {
                if (PivotSensivityMedium_2d) { PivotSensivityMedium_2d.SetActive(true); }
                if (PivotSensivityMedium_3d) { PivotSensivityMedium_3d.SetActive(true); }
            }

            if (CurrentSens == 2)
            {
                if (PivotSensivityHigh_2d) { PivotSensivityHigh_2d.SetActive(true); }
                if (PivotSensivityHigh_3d) { PivotSensivityHigh_3d.SetActive(true); }
            }
        }

        /// <summary>
        /// Same wrap over 0–2 as UpSensivity. AudioManager is asked to refresh its settings only
        /// after the new index has been saved.
        /// </summary>
        void UpMusicStyle()
        {
            CurrentMusicStyle ++;
            if (CurrentMusicStyle > maxMusicStyle) { CurrentMusicStyle = 0; }
            RefreshMusicStyleUi();
            PrefsManager.getInstance().setGameMusicTrackIndex(CurrentMusicStyle);

            AudioManager.I.RefreshSettings();
        }

        void DownMusicStyle()
        {       
            CurrentMusicStyle--;
            if (CurrentMusicStyle < 0) { CurrentMusicStyle = maxMusicStyle; }
            RefreshMusicStyleUi();
            PrefsManager.getInstance().setGameMusicTrackIndex(CurrentMusicStyle);

            AudioManager.I.RefreshSettings();
        }

        /// <summary>
        /// Same clear-then-activate pattern as RefreshSensivityUi, applied to the three music style
        /// pairs.
        /// </summary>
        void RefreshMusicStyleUi()
        {
            if (PivotMusicStyle_0_2d) { PivotMusicStyle_0_2d.SetActive(false); }
            if (PivotMusicStyle_0_3d) { PivotMusicStyle_0_3d.SetActive(false); }
            
            if (PivotMusicStyle_1_2d) { PivotMusicStyle_1_2d.SetActive(false); }
            if (PivotMusicStyle_1_3d) { PivotMusicStyle_1_3d.SetActive(false); }

            if (PivotMusicStyle_2_2d) { PivotMusicStyle_2_2d.SetActive(false); }
            if (PivotMusicStyle_2_3d) { PivotMusicStyle_2_3d.SetActive(false); }
            

            if (CurrentMusicStyle == 0)
            {
                if (PivotMusicStyle_0_2d) { PivotMusicStyle_0_2d.SetActive(true); }
                if (PivotMusicStyle_0_3d) { PivotMusicStyle_0_3d.SetActive(true); }
            }

            if (CurrentMusicStyle == 1)
            {
                if (PivotMusicStyle_1_2d) { PivotMusicStyle_1_2d.SetActive(true); }
                if (PivotMusicStyle_1_3d) { PivotMusicStyle_1_3d.SetActive(true); }
                
            }

            if (CurrentMusicStyle == 2)
            {
                if (PivotMusicStyle_2_2d) { PivotMusicStyle_2_2d.SetActive(true); }
                if (PivotMusicStyle_2_3d) { PivotMusicStyle_2_3d.SetActive(true); }                
            }
        }

        /// <summary>
        /// With maxVehicleControl at 1, each step toggles the index between 0 and 1.
        /// </summary>
        void UpVehicleControl()
        {
            CurrentVehicleControl++;
            if (CurrentVehicleControl > maxVehicleControl) { CurrentVehicleControl = 0; }
            RefreshVehicleControlUi();
            PrefsManager.getInstance().setVehicleAccelerationModeIndex(CurrentVehicleControl);
        }

        void DownVehicleControl()
        {       
            CurrentVehicleControl--;
            if (CurrentVehicleControl < 0) { CurrentVehicleControl = maxVehicleControl; }
            RefreshVehicleControlUi();
            PrefsManager.getInstance().setVehicleAccelerationModeIndex(CurrentVehicleControl);

        }

        /// <summary>
        /// Index 1 activates the _0 pivots and index 0 activates the _1 pivots; any other index
        /// leaves all four hidden.
        /// </summary>
        void RefreshVehicleControlUi()
        {
            if (PivotVehicle_0_2d) { PivotVehicle_0_2d.SetActive(false); }
            if (PivotVehicle_0_3d) { PivotVehicle_0_3d.SetActive(false); }

            if (PivotVehicle_1_2d) { PivotVehicle_1_2d.SetActive(false); }
            if (PivotVehicle_1_3d) { PivotVehicle_1_3d.SetActive(false); }
            
            if (CurrentVehicleControl == 1)
            {
                if (PivotVehicle_0_2d) { PivotVehicle_0_2d.SetActive(true); }
                if (PivotVehicle_0_3d) { PivotVehicle_0_3d.SetActive(true); }
            }

            if (CurrentVehicleControl == 0)
            {
                if (PivotVehicle_1_2d) { PivotVehicle_1_2d.SetActive(true); }
                if (PivotVehicle_1_3d) { PivotVehicle_1_3d.SetActive(true); }
                
            }
        }

        /// <summary>
        /// With maxCamTypes at 1, each step toggles the camera index between 0 and 1.
        /// </summary>
        void UpCamType()
        {
            CurrentCamType++;
            if (CurrentCamType > maxCamTypes) { CurrentCamType = 0; }
            RefreshCamTypeUi();
            PrefsManager.getInstance().setGameCameraTypeIndex(CurrentCamType);

        }

        void DownCamType()
        {       
            CurrentCamType--;
            if (CurrentCamType < 0) { CurrentCamType = maxCamTypes; }
            RefreshCamTypeUi();
            PrefsManager.getInstance().setGameCameraTypeIndex(CurrentCamType);

        }

        /// <summary>
        /// Here index 0 activates the _0 pivots and index 1 the _1 pivots.
        /// </summary>
        void RefreshCamTypeUi()
        {
            if (PivotCamType_0_2d) { PivotCamType_0_2d.SetActive(false); }
            if (PivotCamType_0_3d) { PivotCamType_0_3d.SetActive(false); }
            
            if (PivotCamType_1_2d) { PivotCamType_1_2d.SetActive(false); }
            if (PivotCamType_1_3d) { PivotCamType_1_3d.SetActive(false); }

            if (CurrentCamType == 0)
            {
                if (PivotCamType_0_2d) { PivotCamType_0_2d.SetActive(true); }
                if (PivotCamType_0_3d) { PivotCamType_0_3d.SetActive(true); }
            }

            if (CurrentCamType == 1)
            {
                if (PivotCamType_1_2d) { PivotCamType_1_2d.SetActive(true); }
                if (PivotCamType_1_3d) { PivotCamType_1_3d.SetActive(true); }
                
            }
        }

        /// <summary>
        /// Each option button plays the click sound and then steps its option forward with
        /// wrap-around.
        /// </summary>
        public void OnClickSensivity()
        {
            GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
            UpSensivity();
        }

        public void OnClickMusicStyle()
        {
            GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
            UpMusicStyle();
        }

        public void OnClickVehicleControl()
        {
            GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
            UpVehicleControl();
        }

        public void OnClickCameraType()
        {
            GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
            UpCamType();
        }

        /// <summary>
        /// Returns to the pause window through GamePlayRootUiCtrl and logs an error when no
        /// instance is present.
        /// </summary>
        public void OnClickBack()
        {
            GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
            if (GamePlayRootUiCtrl.Instance)
            {
                GamePlayRootUiCtrl.Instance.ShowPauseWnd();
            }
            else
            {
                Debug.LogError("WndGamePlaySettings : OnClickBack : StartScreenRootUiCtrl.Instance == null");
            }
             
        }

        /// <summary>
        /// Escape needs a press, which sets isBackDown, and a release, which sets isBackUp, and
        /// these may come in different frames. Releasing Jump or Cancel satisfies both checks in
        /// the same frame, so the back action fires at once. Both flags are cleared after firing.
        /// </summary>
        void UpdateBackButton()
        {
            if (Input.GetKeyDown(KeyCode.Escape) ||
                Input.GetButtonUp("Jump") ||
                Input.GetButtonUp("Cancel")
                )

                isBackDown = true;

            if (Input.GetKeyUp(KeyCode.Escape) ||
                Input.GetButtonUp("Jump") ||
                Input.GetButtonUp("Cancel")
                )

                isBackUp = true;

            if (isBackDown && isBackUp)
            {
                OnClickBack();
                isBackDown = false;
                isBackUp = false;
            }
        }

        /// <summary>
        /// Clears the global AudioListener pause flag so audio is not held paused while this window
        /// is open.
        /// </summary>
        void EnableSoundAfterPause()
        {
            AudioListener.pause = false;
        }

        /// <summary>
        /// Finds the active OneCarAudioDisabler objects in the scene and enables or disables sounds
        /// on each; OnEnable passes false, which mutes the cars.
        /// </summary>
        void EnableCarSounds(bool isEnabled)
        {
            OneCarAudioDisabler[] cars = FindObjectsOfType<OneCarAudioDisabler>();

            foreach (OneCarAudioDisabler car in cars)
            {
                if(isEnabled) { car.EnableSounds(); }
                if(!isEnabled) { car.DisableSounds(); }
            }
        }

        /// <summary>
        /// Polls back input each frame while the window is enabled.
        /// </summary>
        void Update()
        {
            UpdateBackButton();

        }

        /// <summary>
        /// Runs on every enable in this order: unpause the listener, mute cars, hook the sliders,
        /// then start RefreshData to load the stored values.
        /// </summary>
        void OnEnable()
        {
            EnableSoundAfterPause();
            EnableCarSounds(false);
            RegisterMusicSliders();
            StartCoroutine(RefreshData());
        }

        void OnDisable()
        {

        }
   
    }
}

/*
 * Drives the in-race HUD. It keeps paired 2D and 3D copies of each widget (mirror, reset-car
 * button, NOS counter and indicator) in step, and forwards touch presses and swipes to
 * RCC_MobileButtons and NosCtrl. It also tracks the popups for air time and offroad streaks. Awake
 * publishes the static Instance and hides the mirror and reset button, and Start caches the camera
 * and hides the NOS indicator and debug preset list. Each OnEnable refreshes the auto/manual
 * control pivots and turns car sounds back on, which OnClickedPause turns off. The lazily found
 * RCC_Camera is shared by the mirror and camera handlers, and a swipe-down handbrake runs as one
 * restartable coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlay {
   public class WndGamePlay2 : MonoBehaviour {

      /// <summary>
      /// Set in Awake to whichever instance woke last, so other code reaches this HUD through it.
      /// </summary>
      public static WndGamePlay2 Instance;

      /// <summary>
      /// Update3dPosition copies the rotation of the main camera's parent onto this object, so 3D
      /// widgets under it turn with the camera rig.
      /// </summary>
      public GameObject PivotForFollow3d;

      [Header("Mirror hide:")]
      public GameObject MirrorPivot_2d;
      public GameObject MirrorPivot_3d;

      [Header("Level map:")]
      public GameObject RaceMap_2d;
      public GameObject RaceMap_3d;
      /// <summary>
      /// Set after the first hide-wait-show cycle in ReshowRaceMap, so later enables of this window
      /// skip that cycle.
      /// </summary>
      bool _isMiniMapInited = false;

      [Header("Reset car:")]
      public GameObject ResetCarButtonPivot_2D;
      public GameObject ResetCarButtonPivot_3D;

      /// <summary>
      /// MirrorShow writes both pivots from this flag, and SwitchMirror toggles it, so the flag and
      /// the pivots' active state stay the same.
      /// </summary>
      public bool m_IsMirrorShowed = false;

      [Header("NOS")]
      public Text TextNosCount_2d;
      public Text TextNosCount_3d;

      public GameObject NosUsePivot_2d;
      public GameObject NosUsePivot_3d;

      /// <summary>
      /// Popup still showing the current airborne streak, or null. While it is null, the next
      /// SetOnAirTime call creates a new popup. OnDroppenLinkItem sets it back to null.
      /// </summary>
      private OnePopupItem OnAirCurrentItem;
      private OnePopupItem OffroadCurrentItem;

      public bool IsPaused = false;


      [Header("2d mode auto/manual controls")]
      public GameObject AutoPivot;
      public GameObject ManualPivot;


      /// <summary>
      /// Filled lazily with FindObjectOfType by Start, GetCamera and the click handlers. Unity's
      /// bool check treats a destroyed camera as missing, so a later call searches the scene again.
      /// </summary>
      RCC_Camera rccCam = null;
      [Header("DEBUG presets")]
      public GameObject DebugRootForPresetsList;
      public Text DebugTextCurrentNosMaxValue;
      public Text DebugTextCurrentNosTimeValue;
      public Text DebugTextCurrentNosBoostValue;
      public Text DebugTextCurrentNosWhenGetValue;
      bool isPresetsShowed = false;

      //====================
      //      HandBrake
      //-------------------
      float _timeToBrakeWork = 0.7f;
      float _lastBrakeTryTime = 0f;
      bool _isAllowUpdateBrakesTimer = false;
      /// <summary>
      /// Seconds the handbrake stays held after one swipe down. HandbrakeOnce passes it to
      /// HandBrakeCo.
      /// </summary>
      public float HandBrakeTime = 2f;
      /// <summary>
      /// Handle of the running handbrake coroutine. HandbrakeOnce stops the old coroutine before
      /// starting a new one. Otherwise the older coroutine's release would cut the newer hold
      /// short.
      /// </summary>
      Coroutine _handBrakeCo = null;







      /// <summary>
      /// The 2D and 3D pivots are always set together so both UI modes agree. A missing pivot is
      /// only logged, and the other one is still set.
      /// </summary>
      public void ShowResetCarButton( bool isShow ) {
         if( ResetCarButtonPivot_2D ) {
            ResetCarButtonPivot_2D.SetActive( isShow );
         }
         else {
            Debug.LogError( "WndGamePlay2 : ShowResetCarButton : ResetCarButtonPivot_2D == null" );
         }

         if( ResetCarButtonPivot_3D ) {
            ResetCarButtonPivot_3D.SetActive( isShow );
         }
         else {
            Debug.LogError( "WndGamePlay2 : ShowResetCarButton : ResetCarButtonPivot_3D == null" );
         }
      }



      /// <summary>
      /// The first time, it hides the map, waits time seconds and shows it again. After that it
      /// just yields one frame and ends. OnEnable starts it with 2 seconds.
      /// </summary>
      IEnumerator ReshowRaceMap( float time ) {
         if( _isMiniMapInited ) {
            yield return null;
         }
         else {
            RaceMapShow( false );
            yield return new WaitForSeconds( time );
            RaceMapShow( true );
            _isMiniMapInited = true;
         }
      }
      void RaceMapShow( bool _isShow ) {
         Debug.LogError( "DISABLED show/hide old minimap. need check later" );
      }
      /// <summary>
      /// Returns the cached camera and searches the scene only when none is cached. The result is
      /// still null when the scene has no RCC_Camera.
      /// </summary>
      public RCC_Camera GetCamera() {
         if( !rccCam ) {
            rccCam = FindObjectOfType<RCC_Camera>();
         }
         return rccCam;
      }

      /// <summary>
      /// Hides the mirror, waits time seconds, then shows it unless the camera is in FPS mode. If
      /// no camera is found after the wait, the mirror stays hidden.
      /// </summary>
      IEnumerator ReshowMirror( float time ) {
         MirrorShow( false );
         yield return new WaitForSeconds( time );
         if( !rccCam ) {
            rccCam = FindObjectOfType<RCC_Camera>();
         }
         if( rccCam ) {
            if( rccCam.cameraMode == RCC_Camera.CameraMode.FPS ) {
               MirrorShow( false );
            }
            else {
               MirrorShow( true );
            }
         }
      }
      /// <summary>
      /// The flag is written first and both pivots are then set from it, so SwitchMirror's next
      /// toggle starts from the state shown.
      /// </summary>
      void MirrorShow( bool isShow ) {
         m_IsMirrorShowed = isShow;
         if( MirrorPivot_2d ) {
            MirrorPivot_2d.SetActive( m_IsMirrorShowed );
         }
         else {
            Debug.LogError( "WndGamePlay2 : MirrorShow : MirrorPivot_2d == null" );
         }

         if( MirrorPivot_3d ) {
            MirrorPivot_3d.SetActive( m_IsMirrorShowed );
         }
         else {
            Debug.LogError( "WndGamePlay2 : MirrorShow : MirrorPivot_3d == null" );
         }
      }
      /// <summary>
      /// Only CLOSE hides the mirror. Every other mode leaves it as it was. Example: TPS to CLOSE
      /// hides it, and the next switch from CLOSE to FAR keeps it hidden until the player toggles
      /// it.
      /// </summary>
      void ShowMirrorWithCamMode( RCC_Camera.CameraMode cameraMode ) {
         Debug.Log( "WndGamePlay2 : SwitchMirror : " + cameraMode );
         switch( cameraMode ) {
            case RCC_Camera.CameraMode.TPS:
            case RCC_Camera.CameraMode.FPS:
            case RCC_Camera.CameraMode.WHEEL:
            case RCC_Camera.CameraMode.FIXED:
            case RCC_Camera.CameraMode.CINEMATIC:
            default: {
                  break;
               }
            case RCC_Camera.CameraMode.CLOSE: {
                  MirrorShow( false );
                  break;
               }
            case RCC_Camera.CameraMode.FAR: {
                  break;
               }
         }
      }
      void SwitchMirror() {
         MirrorShow( !m_IsMirrorShowed );
      }






      public void ShowWrongDirection( bool isShow ) {
         Debug.LogError( "ShowWrongDirection !!!!" );
      }

      /// <summary>
      /// Values below 1 show "--". Other values are rounded with Mathf.RoundToInt, which rounds
      /// halves to even: 0.6 gives "--", 2.5 gives "2" and 3.5 gives "4". The same text goes to
      /// both the 2D and 3D labels.
      /// </summary>
      public void SetNosValue( float val ) {
         string valueStr = string.Empty;
         if( val < 1 ) {
            valueStr = "--";
         }
         else {
            valueStr = Mathf.RoundToInt( val ).ToString();
         }

         if( TextNosCount_2d ) {
            TextNosCount_2d.text = valueStr;
         }
         else {
            Debug.LogError( "WndGamePlay2 : SetNosValue : TextNosCount_2d == null" );
         }

         if( TextNosCount_3d ) {
            TextNosCount_3d.text = valueStr;
         }
         else {
            Debug.LogError( "WndGamePlay2 : SetNosValue : TextNosCount_3d == null" );
         }
      }
      public void SetEnabledNosUseSprite( bool isShow ) {

         if( NosUsePivot_2d ) {
            NosUsePivot_2d.SetActive( isShow );
         }
         else {
            Debug.LogError( "WndGamePlay2 : SetEnabledNosUseSprite : NosUsePivot_2d == null" );
         }

         if( NosUsePivot_3d ) {
            NosUsePivot_3d.SetActive( isShow );
         }
         else {
            Debug.LogError( "WndGamePlay2 : SetEnabledNosUseSprite : NosUsePivot_3d == null" );
         }
      }


      /// <summary>
      /// Deactivates both UI roots held by the GamePlayWndModeRefresh on this same object. It
      /// returns early if that component is absent.
      /// </summary>
      public void HideAll() {
         Debug.Log( "WndGamePlay2 : HideAll. Be warning with it!!!" );
         GamePlayWndModeRefresh gmRefresh = transform.GetComponent<GamePlayWndModeRefresh>();
         if( !gmRefresh ) {
            Debug.LogError( "!!!!!" );
            return;
         }
         Debug.LogError( "1111" );

         GameObject uiPivot2d = gmRefresh.PivotUi2d;
         GameObject uiPivot3d = gmRefresh.PivotUi3d;

         if( uiPivot2d ) {
            uiPivot2d.SetActive( false );
         }
         else {
            Debug.LogError( "!" );
         }

         if( uiPivot3d ) {
            uiPivot3d.SetActive( false );
         }
         else {
            Debug.LogError( "!" );
         }

         Debug.LogError( "22222" );
      }





      /// <summary>
      /// When no popup is tracked, this call opens one and does not pass t to it. Later calls pass
      /// t to that popup until OnDroppenLinkItem releases it.
      /// </summary>
      public void SetOnAirTime( float t ) {
         if( OnAirCurrentItem == null ) {
            ShowNewPopupAirTime();
         }
         else {
            OnAirCurrentItem.SetValue(t);
         }
      }
      /// <summary>
      /// Same pattern as SetOnAirTime, using the offroad slot: the first call opens the popup and
      /// later calls update it.
      /// </summary>
      public void SetOffroadTime( float t ) {
         if( OffroadCurrentItem == null ) {
            ShowNewPopupOffroad();
         }
         else {
            OffroadCurrentItem.SetValue(t);
         }

      }

      void ShowNewPopupOffroad() {
         OffroadCurrentItem = PopupGamePlayMngr.Instance.ShowItemPopup( true, PopupItemType.OFF_ROAD );
      }
      void ShowNewPopupAirTime() {
         OnAirCurrentItem = PopupGamePlayMngr.Instance.ShowItemPopup( true, PopupItemType.ON_AIR );
      }
      /// <summary>
      /// Called as a popup goes away. Each slot is cleared only if it holds the very same item, so
      /// the next time update opens a fresh popup for that streak alone.
      /// </summary>
      public void OnDroppenLinkItem( OnePopupItem itemDrop ) {
         if( itemDrop == OffroadCurrentItem ) {
            OffroadCurrentItem = null;
         }

         if( itemDrop == OnAirCurrentItem ) {
            OnAirCurrentItem = null;
         }
      }



      /// <summary>
      /// One-shot popups are not tracked, so each call shows a new one.
      /// </summary>
      public void ShowCollidedOponent() {
         PopupGamePlayMngr.Instance.ShowItemPopup( true, PopupItemType.OPONENT_CONTACT );
      }
      public void ShowPerfectDrive() {
         PopupGamePlayMngr.Instance.ShowItemPopup( true, PopupItemType.PERFECT_DRIVE );
      }
      public void ShowKnockOut() {
         PopupGamePlayMngr.Instance.ShowItemPopup( true, PopupItemType.KNOCKOUT );
      }




      /// <summary>
      /// Copies only rotation, not position, from the object that parents the main camera. It does
      /// nothing when no camera is tagged main.
      /// </summary>
      public void Update3dPosition() {
         if( !PivotForFollow3d ) {
            Debug.LogError( "WndGamePlay2 : Update3dPosition : PivotForFollow3d == null" );
            return;
         }

         Camera _cam = Camera.main;
         if( _cam ) {
            GameObject container = _cam.transform.parent.gameObject;
            if( container ) {
               PivotForFollow3d.transform.rotation = container.transform.rotation;
            }
         }
      }

      /// <summary>
      /// The flag starts false, so any acceleration mode other than AUTOMATIC shows ManualPivot.
      /// AutoPivot and ManualPivot are always set to opposite states.
      /// </summary>
      void Refresh2dControls() {
         bool _is2dAccelerationAuto = false;
         if( RCC_Settings.Instance.accelerationMode == RCC_Settings.AccelerationMode.AUTOMATIC ) {
            _is2dAccelerationAuto = true;
         }
         if( RCC_Settings.Instance.accelerationMode == RCC_Settings.AccelerationMode.MANUAL ) {
            _is2dAccelerationAuto = false;
         }

         if( AutoPivot ) {
            AutoPivot.SetActive( _is2dAccelerationAuto );
         }
         else {
            Debug.LogError( "WndGamePlay2 : Refresh2dControls : AutoPivot == null" );
         }

         if( ManualPivot ) {
            ManualPivot.SetActive( !_is2dAccelerationAuto );
         }
         else {
            Debug.LogError( "WndGamePlay2 : Refresh2dControls : AutoPivot == null" );
         }
      }

      /// <summary>
      /// In FPS mode the click is ignored and plays no sound. When no camera exists, the mirror is
      /// still toggled.
      /// </summary>
      public void OnClickedMirrorShow() {
         Debug.Log( "WndGamePlay2 : OnClickedMirrorShow" );
         if( !rccCam ) {
            rccCam = FindObjectOfType<RCC_Camera>();
         }
         if( rccCam ) {
            if( rccCam.cameraMode == RCC_Camera.CameraMode.FPS ) {
               return;
            }
         }
         else {
            Debug.LogError( "WndGamePlay2 : OnClickedMirrorShow : rccCam == null" );
         }
         SwitchMirror();
         GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
      }
      /// <summary>
      /// RCC cycles the camera first, and the mirror rule is then applied to the new mode. The
      /// click sound plays even when no camera is found.
      /// </summary>
      public void OnClickedCameraSwitch() {
         Debug.Log( "WndGamePlay2 : OnClickedCameraSwitch" );
         if( !rccCam ) {
            rccCam = FindObjectOfType<RCC_Camera>();
         }
         if( rccCam ) {
            rccCam.ChangeCamera();
            ShowMirrorWithCamMode(rccCam.cameraMode );
         }
         else {
            Debug.LogError( "RCC_MobileButtons : ChangeCamera : rccCam == null" );
         }
         GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
      }
      /// <summary>
      /// The only EnableCarSounds(true) here is in OnEnable, so car sounds come back when this
      /// component is enabled again.
      /// </summary>
      public void OnClickedPause() {
         Debug.Log( "WndGamePlay2 : OnClickedPause" );
         // hide the sounds of the car
         EnableCarSounds( false );
         GamePlayRootUiCtrl.Instance.ShowPauseWnd();
         GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
      }
      public void OnClickedCarReset() {
         Debug.Log( "WndGamePlay2 : OnClickedCarReset" );
         if( RCGameIntializer.Instance ) {
            RCGameIntializer.Instance.ResetMainCar();
         }
         else {
            Debug.LogError( "WndGamePlay2 : OnClickedCarReset : RCGameIntializer.Instance == null" );
         }
         GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
      }


      /// <summary>
      /// Releases the brake before pressing gas, so a held brake does not work against the
      /// throttle.
      /// </summary>
      public void OnPressedGas() {
         Debug.Log( "WndGamePlay2 : OnPressedGas" );
         OnReleasedBrakes();
         if( RCC_MobileButtons.Instance ) {
            RCC_MobileButtons.Instance.OnGasPressed();
         }
         else {
            Debug.LogError( "WndGamePlay2 : OnPressedGas : RCC_MobileButtons.Instance == null" );
         }
      }
      public void OnReleasedGas() {
         Debug.Log( "WndGamePlay2 : OnReleasedGas" );
         if( RCC_MobileButtons.Instance ) {
            RCC_MobileButtons.Instance.OnGasReleased();
         }
         else {
            Debug.LogError( "WndGamePlay2 : OnReleasedGas : RCC_MobileButtons.Instance == null" );
         }
      }

      public void OnPressedBrakes() {
         Debug.Log( "WndGamePlay2 : OnPressedBrakes" );
         if( RCC_MobileButtons.Instance ) {
            RCC_MobileButtons.Instance.OnBrakePressed();
         }
         else {
            Debug.LogError( "WndGamePlay2 : OnPressedBrakes : RCC_MobileButtons.Instance == null" );
         }
      }
      public void OnReleasedBrakes() {
         Debug.Log( "WndGamePlay2 : OnReleasedBrakes" );
         if( RCC_MobileButtons.Instance ) {
            RCC_MobileButtons.Instance.OnBrakeReleased();
         }
         else {
            Debug.LogError( "WndGamePlay2 : OnReleasedBrakes : RCC_MobileButtons.Instance == null" );
         }
         _isAllowUpdateBrakesTimer = false;
      }
      void UpdateBrakeDelayTimer() {
         if( !_isAllowUpdateBrakesTimer ) {
            return;
         }
         if( Time.time - _lastBrakeTryTime < _timeToBrakeWork ) {
            // nothing to do here, cos so early...
         }
         else {
            _isAllowUpdateBrakesTimer = true;
            OnPressedBrakes();
         }
      }

      /// <summary>
      /// Searches the scene on every call, so it reaches every OneCarAudioDisabler present at that
      /// moment, not a cached set.
      /// </summary>
      void EnableCarSounds( bool isEnabled ) {
         OneCarAudioDisabler[] carsSoundDisablers = GameObject.FindObjectsOfType<OneCarAudioDisabler>();
         foreach( var one in carsSoundDisablers ) {
            if( isEnabled ) {
               one.EnableSounds();
            }
            if( !isEnabled ) {
               one.DisableSounds();
            }
         }
      }


      /// <summary>
      /// Starts one NOS burst through NosCtrl. Without a NosCtrl it only logs.
      /// </summary>
      void BoostCar() {
         Debug.Log( "WndGamePlay : BoostCar" );
         if( NosCtrl.Instance ) {
            NosCtrl.Instance.StartNosOnce();
         }
         else {
            Debug.LogError( "WndGamePlay : BoostCar : NosCtrl.Instance == null" );
         }
      }



      /// <summary>
      /// A swipe up releases the brake, presses gas (which releases the brake again) and then fires
      /// NOS, so the boost starts with the throttle held.
      /// </summary>
      public void OnSwipeUp() {
         Debug.Log( "WndGamePlay : OnSwipeUp" );
         OnReleasedBrakes();
         OnPressedGas();
         BoostCar();
      }
      /// <summary>
      /// The timed handbrake fires only when NOS is not running, and NOS is stopped either way.
      /// With no NosCtrl, isNosInUse stays false, so the handbrake still fires.
      /// </summary>
      public void OnSwipedown() {
         Debug.Log( "WndGamePlay : OnSwipedown" );
         bool isNosInUse = false;
         if( NosCtrl.Instance ) {
            isNosInUse = NosCtrl.Instance.GetNosUseNow();
         }

         if( !isNosInUse ) {
            HandbrakeOnce();
         }

         if( NosCtrl.Instance ) {
            NosCtrl.Instance.StopNos();
         }
         else {
            Debug.LogError( "WndGamePlay : BoostCar : NosCtrl.Instance == null" );
         }
      }
      /// <summary>
      /// Stops any running hold, releases the brake and restarts the hold from zero. Example with
      /// HandBrakeTime 2: swipes at t=0 and t=1.5 hold the brake until t=3.5.
      /// </summary>
      void HandbrakeOnce() {
         Debug.Log( "WndGamePlay : HandbrakeOnce" );
         if( _handBrakeCo != null ) {
            StopCoroutine( _handBrakeCo );
         }
         SetHandBrakeEnabled( false );
         _handBrakeCo = StartCoroutine( HandBrakeCo( HandBrakeTime ) );
      }
      /// <summary>
      /// Presses the handbrake, waits time seconds, then releases it. Stopping this coroutine early
      /// skips the release, which is why HandbrakeOnce releases the brake itself.
      /// </summary>
      IEnumerator HandBrakeCo( float time ) {
         Debug.Log( "WndGamePlay : HandBrakeCo START, time=" + time );
         SetHandBrakeEnabled( true );
         yield return new WaitForSeconds( time );
         SetHandBrakeEnabled( false );
         Debug.Log( "WndGamePlay : HandBrakeCo END, time=" + time );
      }

      /// <summary>
      /// Maps the bool to RCC's press or release call. Nothing happens when RCC_MobileButtons is
      /// absent.
      /// </summary>
      void SetHandBrakeEnabled( bool isEnabled ) {
         Debug.Log( "SetHandBrakeEnabled : isEnabled = "+isEnabled );
         if( RCC_MobileButtons.Instance ) {
            if( isEnabled ) {
               RCC_MobileButtons.Instance.HandBrakesPress();
            }
            if( !isEnabled ) {
               RCC_MobileButtons.Instance.HandBrakeRelease();
            }
         }
         else {
            Debug.LogError( "WndGamePlay : SetHandBrakeEnabled : RCC_MobileButtons.Instance == null" );
         }
      }

      /// <summary>
      /// Starts from a new default preset so the labels are still filled when the manager is
      /// missing. Each label is optional and is skipped if unset.
      /// </summary>
      void DebugRefreshCurrentNOSPreset() {
         NOS_OnePreset currNosPreset = new NOS_OnePreset();
         if( NOS_PresetsManager.Instance ) {
            currNosPreset = NOS_PresetsManager.Instance.GetCurrentNosPreset();
         }
         else {
            Debug.LogError( "DebugRefreshCurrentNOSPreset : NOS_PresetsManager.Instance == null" );
         }

         if( DebugTextCurrentNosMaxValue ) {
            DebugTextCurrentNosMaxValue.text = currNosPreset.MaxNosValue.ToString();
         }
         if( DebugTextCurrentNosTimeValue ) {
            DebugTextCurrentNosTimeValue.text = currNosPreset.NosTime.ToString();
         }
         if( DebugTextCurrentNosBoostValue ) {
            DebugTextCurrentNosBoostValue.text = currNosPreset.BoostValue.ToString();
         }
         if( DebugTextCurrentNosWhenGetValue ) {
            DebugTextCurrentNosWhenGetValue.text = currNosPreset.NosWhenGetValue.ToString();
         }
      }
      /// <summary>
      /// Used at Start to force the debug list closed and fill its labels once.
      /// </summary>
      void HideNOSPresetsDebug() {
         isPresetsShowed = false;
         if( DebugRootForPresetsList ) {
            DebugRootForPresetsList.SetActive( isPresetsShowed );
         }
         DebugRefreshCurrentNOSPreset();
      }
      /// <summary>
      /// Toggles the debug list and refreshes the labels each time, so they show the preset current
      /// at that moment.
      /// </summary>
      public void OnClick_Debug_ShowNOSPresets() {
         isPresetsShowed = !isPresetsShowed;
         if( DebugRootForPresetsList ) {
            DebugRootForPresetsList.SetActive( isPresetsShowed );
         }
         DebugRefreshCurrentNOSPreset();
      }
      /// <summary>
      /// Each preset button selects a fixed index from 0 to 4 and then refreshes the labels. Any
      /// range check on the index is left to SelectPreset.
      /// </summary>
      public void OnClick_SelectPreset_0() {
         if( NOS_PresetsManager.Instance ) {
            NOS_PresetsManager.Instance.SelectPreset( 0 );
         }
         DebugRefreshCurrentNOSPreset();
      }
      public void OnClick_SelectPreset_1() {
         if( NOS_PresetsManager.Instance ) {
            NOS_PresetsManager.Instance.SelectPreset( 1 );
         }
         DebugRefreshCurrentNOSPreset();
      }
      public void OnClick_SelectPreset_2() {
         if( NOS_PresetsManager.Instance ) {
            NOS_PresetsManager.Instance.SelectPreset( 2 );
         }
         DebugRefreshCurrentNOSPreset();
      }
      public void OnClick_SelectPreset_3() {
         if( NOS_PresetsManager.Instance ) {
            NOS_PresetsManager.Instance.SelectPreset( 3 );
         }
         DebugRefreshCurrentNOSPreset();
      }
      public void OnClick_SelectPreset_4() {
         if( NOS_PresetsManager.Instance ) {
            NOS_PresetsManager.Instance.SelectPreset( 4 );
         }
         DebugRefreshCurrentNOSPreset();
      }

      /// <summary>
      /// Publishes Instance in Awake, before any Start runs, so other scripts can use it from their
      /// own Start.
      /// </summary>
      private void Awake() {
         Debug.Log( "WndGamePlay2 : Awake()" );
         Instance = this;

         MirrorShow( false );
         RaceMapShow( false );
         ShowResetCarButton( false );
      }

      // Use this for initialization
      void Start() {
         if( !rccCam ) {
            rccCam = FindObjectOfType<RCC_Camera>();
         }

         SetEnabledNosUseSprite( false );

         HideNOSPresetsDebug();
      }

      /// <summary>
      /// Runs on every activation. Of the steps here, ReshowRaceMap acts only the first time.
      /// </summary>
      private void OnEnable() {
         Refresh2dControls();
         StartCoroutine( ReshowRaceMap( 2f ) );
         EnableCarSounds( true );
      }
      /// <summary>
      /// Removes all gameplay popup messages whenever this window is disabled.
      /// </summary>
      private void OnDisable() {
         if( PopupGamePlayMngr.Instance ) {
            PopupGamePlayMngr.Instance.DestroyForceAllMessages();
         }
      }
      // Update is called once per frame
      void Update() {
      }
      private void FixedUpdate() {
      }
   }
}

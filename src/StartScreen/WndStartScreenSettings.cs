/*
 * Runs the start screen's settings window, holding one cached index or volume per setting in the
 * Current* fields. On each enable it subscribes the volume sliders, reads every setting from
 * PrefsManager, and mirrors it into paired 2D and 3D widgets: radial sliders for volumes, and
 * pivot GameObjects where only the pair matching the index is left active. A click on a setting
 * button steps its index forward with wrap-around, redraws its pivots, saves the index and plays
 * the click sound. Slider changes are saved on a 0–10 scale and pushed to AudioManager at once.
 * The back button, Escape, Jump or Cancel moves the camera and UI back to the main menu.
 */
using UnityEngine;

namespace StartScreen
{
public class WndStartScreenSettings : MonoBehaviour {
	
    [Header("Current data values")]
	public int    CurrentMusicStyle=0;
	public int    CurrentSens;
	public int    CurrentVehicleControl=0;
	public int    CurrentCamType=0;
	public float  CurrentVolume;
	public float  CurrentVolumeFx;
	
	// Radial sliders
    [Header("Music Radial Sliders 2D")]
	public RadialSlider  MusicVolumeRadialSlider_2d;
	public RadialSlider  MusicFxRadialSlider_2d;
	
    [Header("Music Radial Sliders 3D")]
	public StartScreenVrRadialSlider MusicVolumeRadialSlider_3d;
	public StartScreenVrRadialSlider MusicFxRadialSlider_3d;

	// Sensivity 
    [Header("Sensivity 2d")]
	public GameObject  PivotSensivityLow_2d;
	public GameObject  PivotSensivityMedium_2d;
	public GameObject  PivotSensivityHigh_2d;
    [Header("Sensivity 3d")]
	public GameObject  PivotSensivityLow_3d;
	public GameObject  PivotSensivityMedium_3d;
	public GameObject  PivotSensivityHigh_3d;
	/// <summary>
	/// Highest sensitivity index, so sensitivity has three values: 0 low, 1 medium and 2 high.
	/// Stepping up from 2 wraps to 0, and stepping down from 0 wraps to 2.
	/// </summary>
	private int maxSensivity=2;
	public CustomButtonImage m_SensivityCustomImage;
		
	// Music style
    [Header("Music style 2d")]
 	public GameObject  PivotMusicStyle_0_2d;
	public GameObject  PivotMusicStyle_1_2d;
	public GameObject  PivotMusicStyle_2_2d;
    [Header("Music style 3d")]
 	public GameObject  PivotMusicStyle_0_3d;
	public GameObject  PivotMusicStyle_1_3d;
	public GameObject  PivotMusicStyle_2_3d;
	 /// <summary>
	 /// Highest music style index, giving three styles, 0 to 2, that map to the three pivot pairs
	 /// above.
	 /// </summary>
	 private int maxMusicStyle=2;
	
    // Vehicle controls style
    [Header("Vehicle controls 2d")]
 	public GameObject  PivotVehicle_0_2d;
	public GameObject  PivotVehicle_1_2d;
    [Header("Vehicle controls 3d")]
 	public GameObject  PivotVehicle_0_3d;
	public GameObject  PivotVehicle_1_3d;
    /// <summary>
    /// Only indices 0 and 1 exist for vehicle control, so each step simply toggles between them.
    /// </summary>
    private int maxVehicleControl=1;
	
	// Cam type
    [Header("Cam type 2d")]
	public GameObject  PivotCamType_0_2d;
	public GameObject  PivotCamType_1_2d;
	
    [Header("Cam type  3d")]
    public GameObject  PivotCamType_0_3d;
	public GameObject  PivotCamType_1_3d;
	
	 /// <summary>
	 /// Two camera types, 0 and 1, so stepping either way toggles between them.
	 /// </summary>
	 private int maxCamTypes =1;

	/// <summary>
	/// Loads every setting from prefs into the Current* fields, then redraws all widgets from them.
	/// If PrefsManager has no instance, it logs and leaves both the fields and the widgets as they
	/// were.
	/// </summary>
	void RefreshData()
	{
		if(PrefsManager.getInstance() == null)
		{
			Debug.LogError("WndStartScreenSettings : RefreshData : PrefsManager.getInstance() == null");
			return;	
		}
		                   
		
		CurrentCamType      =PrefsManager.getInstance().getGameCameraTypeIndex(0);
		CurrentMusicStyle   =PrefsManager.getInstance().getGameMusicTrackIndex(1);
		CurrentSens         =PrefsManager.getInstance().getGameSensitivityIndex(1);
		CurrentVehicleControl = PrefsManager.getInstance().getVehicleAccelerationModeIndex(1);
		// Prefs hold volumes on a 0–10 scale and the sliders use 0–1, so a stored 5 becomes 0.5
		// here. The change handlers multiply by ten, so the two conversions must stay in step.
		CurrentVolume =PrefsManager.getInstance().getGameMusicVolume(5.0f)/10.0f;
		CurrentVolumeFx =PrefsManager.getInstance().getGameFxVolume(3.0f)/10.0f;
		
		// The redraws run only after all fields are loaded, because each Refresh*Ui method reads
		// the Current* fields rather than taking arguments.
		RefreshMusicStyleUi();
		RefreshSensivityUi();
		RefreshVehicleControlUi();
		RefreshCamTypeUi();
		RefreshVolumeMusicUi(CurrentVolume);
		RefreshVolumeMusicUiFX(CurrentVolumeFx);
	}
	
	
	
	// ------------------------------
	
	void RefreshVolumeMusicUi(float val)
	{
		if(this.MusicVolumeRadialSlider_2d==null)
		{
			Debug.LogError("WndStartScreenSettings : RefreshVolumeMusicUi : MusicVolumeRadialSlider_2d == null");
			return;
		}
		this.MusicVolumeRadialSlider_2d.Value = val;
		
		if(this.MusicVolumeRadialSlider_3d==null)
		{
			Debug.LogError("WndStartScreenSettings : RefreshVolumeMusicUi : MusicVolumeRadialSlider_3d == null");
			return;
		}	
		this.MusicVolumeRadialSlider_3d.SetValue( val );
	}
	
	// ------------------------------
	
	void RefreshVolumeMusicUiFX(float val)
	{
		if(this.MusicFxRadialSlider_2d==null)
		{
			Debug.LogError("WndStartScreenSettings : RefreshVolumeMusicUiFX : MusicVolumeRadialSlider_2d == null");
			return;
		}
		this.MusicFxRadialSlider_2d.Value=val;
		
		if(this.MusicFxRadialSlider_3d==null)
		{
			Debug.LogError("WndStartScreenSettings : RefreshVolumeMusicUiFX : MusicVolumeRadialSlider_3d == null");
			return;
		}	
	    this.MusicFxRadialSlider_3d.SetValue( val );
	}
	
	// ------------------------------

	void RegisterMusicSliders()
	{
		
		MusicVolumeRadialSlider_2d.OnValueChange += OnMusicVolumeChange;
		MusicFxRadialSlider_2d.OnValueChange     += OnFXVolumeChange;
		   
	
		MusicVolumeRadialSlider_3d.OnValueChange += OnMusicVolumeChange;
		MusicFxRadialSlider_3d.OnValueChange     += OnFXVolumeChange;
		    


	}
	
	// ------------------------------	
	
	public void OnMusicVolumeChange(float Value)
	{
		PrefsManager.getInstance().setGameMusicVolume( Value * 10.0f );
		CurrentVolume=Value;
		AudioManager.I.SetMusicVolume(Value);

	}
	
	// ------------------------------	


	public void OnFXVolumeChange(float Value)
	{
		PrefsManager.getInstance().setGameFxVolume( Value * 10.0f );
		CurrentVolumeFx=Value;
		AudioManager.I.SetSFXVolume(Value);
 
	}
	
	
	// -------------------------------
	void UpSensivity()
	{
		CurrentSens++;
		if(CurrentSens>maxSensivity)
		{
			CurrentSens=0;
		}	
		RefreshSensivityUi();
		
		PrefsManager.getInstance().setGameSensitivityIndex(CurrentSens);
		
	}
	
	// -------------------------------
	void DownSensivity()
	{
		CurrentSens--;
		if(CurrentSens <0)
		{
			CurrentSens=maxSensivity;
		}	
		RefreshSensivityUi();
		PrefsManager.getInstance().setGameSensitivityIndex(CurrentSens);
	}
	
	// -------------------------------
	void RefreshSensivityUi()
	{
		// Pivot 2d
		if(PivotSensivityLow_2d!=null)
		{ 
			PivotSensivityLow_2d.SetActive(false);
		} 
		if(PivotSensivityLow_3d!=null)
		{ 
			PivotSensivityLow_3d.SetActive(false);
		} 
		
		
		if(this.PivotSensivityMedium_2d!=null)
		{ 
			PivotSensivityMedium_2d.SetActive(false);
		} 
		if(this.PivotSensivityMedium_3d!=null)
		{ 
			PivotSensivityMedium_3d.SetActive(false);
		} 
		
		
		if(PivotSensivityHigh_2d!=null)
		{ 
			PivotSensivityHigh_2d.SetActive(false);
		} 
		if(PivotSensivityHigh_3d!=null)
		{ 
			PivotSensivityHigh_3d.SetActive(false);
		} 
		//-----------
		if(this.CurrentSens ==0)
		{
			if(PivotSensivityLow_2d!=null)
			{ 
				PivotSensivityLow_2d.SetActive(true);
			} 
			if(PivotSensivityLow_3d!=null)
			{ 
				PivotSensivityLow_3d.SetActive(true);
			} 
		}
		
		if(this.CurrentSens ==1)
		{
			if(this.PivotSensivityMedium_2d!=null)
			{ 
				PivotSensivityMedium_2d.SetActive(true);
			} 	
			if(this.PivotSensivityMedium_3d!=null)
			{ 
				PivotSensivityMedium_3d.SetActive(true);
			} 	
		}
		
		if(this.CurrentSens ==2)
		{
			if(PivotSensivityHigh_2d!=null)
			{ 
				 PivotSensivityHigh_2d.SetActive(true);
			} 
			if(PivotSensivityHigh_3d!=null)
			{ 
				 PivotSensivityHigh_3d.SetActive(true);
			} 
		}
		
		
	}
	
	// -------------------------------
	public void OnPoinerExit_Sensivity()
	{
	}
	
	// ----------
		void UpMusicStyle()
	{
		
		CurrentMusicStyle++;
		if(CurrentMusicStyle >maxMusicStyle)
		{
			CurrentMusicStyle=0;
		}	
		RefreshMusicStyleUi();
		PrefsManager.getInstance().setGameMusicTrackIndex(CurrentMusicStyle);
		AudioManager.I.RefreshSettings();
	}
	
	// -------------------------------
	void DownMusicStyle()
	{
		CurrentMusicStyle--;
		if(CurrentMusicStyle <0)
		{
			CurrentMusicStyle=maxMusicStyle;
		}	
		RefreshMusicStyleUi();
		PrefsManager.getInstance().setGameMusicTrackIndex(CurrentMusicStyle);
		AudioManager.I.RefreshSettings();
	}
	
	// -------------------------------
	void RefreshMusicStyleUi()
	{
		
		if(PivotMusicStyle_0_2d!=null)
		{ 
			PivotMusicStyle_0_2d.SetActive(false);
		} 
		if(PivotMusicStyle_0_3d!=null)
		{ 
			PivotMusicStyle_0_3d.SetActive(false);
		} 
		
		if(PivotMusicStyle_1_2d!=null)
		{ 
			PivotMusicStyle_1_2d.SetActive(false);
		} 
		if(PivotMusicStyle_1_3d!=null)
		{ 
			PivotMusicStyle_1_3d.SetActive(false);
		} 
		
		if(PivotMusicStyle_2_2d!=null)
		{ 
			PivotMusicStyle_2_2d.SetActive(false);
		} 
		if(PivotMusicStyle_2_3d!=null)
		{ 
			PivotMusicStyle_2_3d.SetActive(false);
		} 
		//-----------
		
		
		if(this.CurrentMusicStyle == 0)
		{
			if(PivotMusicStyle_0_2d!=null)
			{ 
				PivotMusicStyle_0_2d.SetActive(true);
			} 
			if(PivotMusicStyle_0_3d!=null)
			{ 
				PivotMusicStyle_0_3d.SetActive(true);
			} 
		}
		
		if(this.CurrentMusicStyle == 1)
		{
			
			if(PivotMusicStyle_1_2d!=null)
			{ 
				PivotMusicStyle_1_2d.SetActive(true);
			} 
			if(PivotMusicStyle_1_3d!=null)
			{ 
				PivotMusicStyle_1_3d.SetActive(true);
			} 
		}
		
		if(this.CurrentMusicStyle == 2)
		{
			
			if(PivotMusicStyle_2_2d!=null)
			{ 
				PivotMusicStyle_2_2d.SetActive(true);
			} 
			if(PivotMusicStyle_2_3d!=null)
			{ 
				PivotMusicStyle_2_3d.SetActive(true);
			} 
		}
		
	} 
	
	//---
	
	void UpVehicleControl()
	{
		
		CurrentVehicleControl++;
		if(CurrentVehicleControl >maxVehicleControl)
		{
			CurrentVehicleControl=0;
		}	
		
		RefreshVehicleControlUi();
		PrefsManager.getInstance().setVehicleAccelerationModeIndex(CurrentVehicleControl);
	}
	
	// -------------------------------
	void DownVehicleControl()
	{
		CurrentVehicleControl--;
		if(CurrentVehicleControl <0)
		{
			CurrentVehicleControl=maxVehicleControl;
		}	
		RefreshVehicleControlUi();
		PrefsManager.getInstance().setVehicleAccelerationModeIndex(CurrentVehicleControl);
	}
	
	// -------------------------------
	void RefreshVehicleControlUi()
	{
		if(PivotVehicle_0_2d!=null)
		{ 
			PivotVehicle_0_2d.SetActive(false);
		} 
		if(PivotVehicle_0_3d!=null)
		{ 
			PivotVehicle_0_3d.SetActive(false);
		} 
		
		if(PivotVehicle_1_2d!=null)
		{ 
			PivotVehicle_1_2d.SetActive(false);
		} 
		if(PivotVehicle_1_3d!=null)
		{ 
			PivotVehicle_1_3d.SetActive(false);
		} 
		
		
		if(this.CurrentVehicleControl ==1)
		{
			if(this.PivotVehicle_0_2d!=null)
			{ 
				PivotVehicle_0_2d.SetActive(true);
			} 
			if(this.PivotVehicle_0_3d!=null)
			{ 
				PivotVehicle_0_3d.SetActive(true);
			} 
		}
		
		if(this.CurrentVehicleControl ==0)
		{
			if(this.PivotVehicle_1_2d!=null)
			{ 
				PivotVehicle_1_2d.SetActive(true);
			} 
			if(this.PivotVehicle_1_3d!=null)
			{ 
				PivotVehicle_1_3d.SetActive(true);
			} 
		}
		
	}
	
	//----------------------------
	void UpCamType()
	{
		
		CurrentCamType++;
		if(CurrentCamType >maxCamTypes)
		{
			CurrentCamType=0;
		}	
		
		RefreshCamTypeUi();
		PrefsManager.getInstance().setGameCameraTypeIndex(CurrentCamType);
	}
	
	// -------------------------------
	void DownCamType()
	{
		CurrentCamType--;
		if(CurrentCamType <0)
		{
			CurrentCamType=maxCamTypes;
		}	
		RefreshCamTypeUi();
		PrefsManager.getInstance().setGameCameraTypeIndex(CurrentCamType);
	}
	
	// -------------------------------
	void RefreshCamTypeUi()
	{
		
		if(PivotCamType_0_2d!=null)
		{ 
			PivotCamType_0_2d.SetActive(false);
		} 
		if(this.PivotCamType_0_3d!=null)
		{ 
			PivotCamType_0_3d.SetActive(false);
		} 
		
		if(PivotCamType_1_2d!=null)
		{ 
			PivotCamType_1_2d.SetActive(false);
		} 
		if(this.PivotCamType_1_3d!=null)
		{ 
			PivotCamType_1_3d.SetActive(false);
		} 
		
		if(this.CurrentCamType ==0)
		{
			if(PivotCamType_0_2d!=null)
			{ 
				PivotCamType_0_2d.SetActive(true);
			} 
			if(this.PivotCamType_0_3d!=null)
			{ 
				PivotCamType_0_3d.SetActive(true);
			} 
		}
		
		if(this.CurrentCamType ==1)
		{
			if(PivotCamType_1_2d!=null)
			{ 
				PivotCamType_1_2d.SetActive(true);
			} 
			if(this.PivotCamType_1_3d!=null)
			{ 
				PivotCamType_1_3d.SetActive(true);
			} 
		}
	}
	// oN CLICk
	
	public void OnClickSensivity()
	{
		UpSensivity();
		PlayClicklSnd();
	}
	
	public void OnClickMusicStyle()
	{
		UpMusicStyle();
		PlayClicklSnd();
	}
	
	public void OnClickVehicleControl()
	{
		UpVehicleControl();
		PlayClicklSnd();
	}
	
	public void OnClickCameraType()
	{
		UpCamType();
		PlayClicklSnd();
	}
	
	/// <summary>
	/// Starts the camera move back to the main menu and switches the root UI to the main screen.
	/// Each singleton is checked on its own, so if one is missing the other step still runs. The
	/// click sound always plays last.
	/// </summary>
	public void OnClickBack()
	{
		if(StartScreenCameraMotionCtrl.Instance)
		{
			StartScreenCameraMotionCtrl.Instance.PlayBack_Settings_toMainMenu();
		}
		else
		{
			Debug.LogError("WndStartScreenSettings : OnClickBack : StartScreenCameraMotionCtrl.Instance == null");
		}
		
		
		
		if(StartScreenRootUiCtrl.Instance)
		{
			StartScreenRootUiCtrl.Instance.ShowMainScreen();
		}
		else
		{
			Debug.LogError("WndStartScreenSettings : OnClickBack : StartScreenRootUiCtrl.Instance == null");
		}
		PlayClicklSnd();
	}

	/// <summary>
	/// Plays the button click through the root UI controller, or logs if that controller has no
	/// instance.
	/// </summary>
	void PlayClicklSnd()
	{
		if(StartScreenRootUiCtrl.Instance)
		{
			StartScreenRootUiCtrl.Instance.PlaySnd_ButtonClick();
		}
		else
		{
			Debug.LogError("PlayClicklSnd : tartScreenRootUiCtrl.Instance == null"); 
		}
	}
	
	/// <summary>
	/// Latches that persist across frames, so a press and its release can fall in different frames.
	/// Back fires only once both are set.
	/// </summary>
	bool isBackDown = false, isBackUp = false;

	/// <summary>
	/// Escape must be pressed and then released, possibly over several frames, before back fires. A
	/// Jump or Cancel button-up sets both latches in the same frame, so it fires at once. Both
	/// latches are cleared after firing, so one gesture fires back only once.
	/// </summary>
	void UpdateBackButton() {
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonUp("Jump") || Input.GetButtonUp("Cancel")) {
			isBackDown = true;
		}

		if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Jump") || Input.GetButtonUp("Cancel")) {
			isBackUp = true;
		}

		if (isBackDown && isBackUp) {
			OnClickBack();
			isBackDown = false;
			isBackUp = false;

		}
	}
		
	// Update is called once per frame
	void Update () {
		UpdateBackButton();
	}
	
	/// <summary>
	/// Runs every time the window is shown. The sliders are subscribed first and then all values
	/// are re-read from prefs.
	/// </summary>
	void OnEnable()
	{   
    	RegisterMusicSliders();
		RefreshData();
	}
	
	}
}

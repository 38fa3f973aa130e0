using UnityEngine;
using System.Collections;

namespace StartScreen
{
	/// <summary>
	/// Switches start-screen windows and plays UI sounds; most screen changes call HideAll first so
	/// only one main window stays active, then set the car platform visibility and touch rotation
	/// to suit the new window.
	/// </summary>
	public class StartScreenRootUiCtrl : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake with no duplicate check, so a second instance in the scene replaces the
		/// first as the one other scripts reach.
		/// </summary>
		public static StartScreenRootUiCtrl Instance;

		// Launcher main menu - worked with buttons
		[Header ("Windows for show/hide")]
		public GameObject 			StartScreenMainMenuObj;
		public GameObject 			StartScreenSettings;
		public GameObject 			StartCarSelectObj;
		public GameObject 			StartScreenRaceSelectObj;
		public GameObject 			StartScreenLoadingObj;
		public GameObject 			StartScreenNetworkInfo;
		public GameObject 			StartScreenRoomDetailsObj;
		public GameObject 			StartScreenDaylyBonusObj;
		public GameObject 			StartScreenPurchaseObj;

		// Garage
		[Header ("Garage windows:")]
		public GameObject 			StartScreen_Garage;
		public GameObject 			StartScreen_PaintShop;
		public GameObject 			StartScreen_Wheels;
		public GameObject 			StartScreen_Engine;
		public GameObject 			StartScreen_Stickers;

		[Header ("UI sounds")]
		public AudioSource 			m_SndButtonClick;
		public AudioSource 			m_SndWindowShow;
		public AudioSource 			m_SndPegasCamMove;
		public AudioSource 			m_SndCarUnlocked;
		public AudioSource 			m_SndSelectMiniLevel;

		[Header ("Network wnd component")]
		public WndStartScreenNetworkInfo WndNetworkInfo;
	
		private WndStartScreenDaylyBonus _daylyBonusWnd;
		private bool _isPurchaseShowed = false;

	
		[Header("Debug on build:")]
		public bool 				m_isShowDebug = true;

		[Header("Debug Is Vr mode :")]
		public bool 				isVrMode = false;

		/// <summary>
		/// PlaySnd_UnlockCar this instance.
		/// </summary>
		public void PlaySnd_UnlockCar()
		{
			if (m_SndCarUnlocked) {
				m_SndCarUnlocked.Play ();
			} else {
				Debug.LogError ("PlaySnd_UnlockCar : m_SndCarUnlocked == null");
			}
		}

		/// <summary>
		/// PlaySnd_ButtonClick this instance.
		/// </summary>
	    public void PlaySnd_ButtonClick()
	    {
			if (m_SndButtonClick) {
				m_SndButtonClick.Play ();
			} else {
				Debug.LogError ("PlaySnd_ButtonClick : m_SndButtonClick == null");
			}
	    }

		/// <summary>
		/// plays sound window show.
		/// </summary>
		public void PlaySnd_WindowShow()
		{
			if (m_SndWindowShow) {
				m_SndWindowShow.Play ();
			} else {
				Debug.LogError ("PlaySnd_ButtonClick : m_SndWindowShow == null");
			}
		}
	
		/// <summary>
		/// Plaies sound cam move.
		/// </summary>
		public void PlaySnd_PegasCamMove()
		{
			if (m_SndPegasCamMove) {
				m_SndPegasCamMove.Play ();
			} else {
				Debug.LogError ("PlaySnd_ButtonClick : m_SndPegasCamMove == null");
			}
		}

		/// <summary>
		/// Plays sound mini level show.
		/// </summary>
		public void PlaySnd_MiniLevelShow()
		{
			if (m_SndSelectMiniLevel) {
				m_SndSelectMiniLevel.Play ();
			} else {
				Debug.LogError ("PlaySnd_MiniLevelShow : m_SndSelectMiniLevel == null");
			}
		}

		/// <summary>
		/// Shows the network info.
		/// </summary>
		/// <param name="issHow">If set to <c>true</c> iss how.</param>
		/// <param name="message">Message.</param>
		public void ShowNetworkInfo( bool issHow, string message, float time ){

			Debug.Log ("StartScreenRootUiCtrl : ShowNetworkInfo : isShow = " + issHow + " : message = " + message + " time = " + time );
	
			// The daily bonus window is closed whenever network info is shown or hidden, so the
			// two never stay open together.
			ShowDaylyBonus( false, -1, -1 );

			// A null window only logs an error; the message is still passed to WndNetworkInfo
			// below.
			ShowOneObj( StartScreenNetworkInfo, issHow );
			
			if (!WndNetworkInfo)
			{
				Debug.LogError("StartScreenRootUiCtrl : ShowNetworkInfo : wndNetwInfo == null");
			}
			else
			{
				WndNetworkInfo.SetMessage( message );
			}

			// Only a positive time with issHow true schedules auto-hide; -1 or 0 leaves the window
			// until it is hidden by hand.
			if (time > 0f && issHow) {
				// Stopping by name only ends coroutines started by that same name, and the one
				// below is started from the enumerator, so an earlier timer can keep running and
				// hide the window sooner than the new time.
				StopCoroutine ( "HideNetworkInfoTimed" );
				StartCoroutine (HideNetworkInfoTimed ( time ));
			}
		}

		/// <summary>
		/// Determines whether this instance is network info showed.
		/// </summary>
		/// <returns><c>true</c> if this instance is network info showed; otherwise, <c>false</c>.</returns>
		public bool IsNetworkInfoShowed()
		{
			// Throws if StartScreenNetworkInfo is not assigned, unlike ShowOneObj, which only
			// logs.
			bool res = StartScreenNetworkInfo.activeSelf;
			return res;
		}

		/// <summary>
		/// Hides the network info time.
		/// </summary>
		/// <returns>The network info time.</returns>
		/// <param name="t">T.</param>
		IEnumerator HideNetworkInfoTimed( float t )
		{
			yield return new WaitForSeconds (t);
			// Goes through ShowNetworkInfo, which also closes the daily bonus window and clears
			// the message text.
			ShowNetworkInfo(false, string.Empty, -1);
		}

		/// <summary>
		/// Shows the room details.
		/// </summary>
		/// <param name="isShow">If set to <c>true</c> is show.</param>
		public void ShowWndRoomDetails( bool isShow )
		{
			Debug.Log ("StartScreenRootUiCtrl : ShowSettingsScreen");

			HideAll ();
			ShowOneObj (StartScreenRoomDetailsObj, isShow);
		}

		/// <summary>
		/// Shows the banners.
		/// </summary>
		void ShowBanners()
		{
			if ( GoogleAdmobAdsHandler.Instance )
			{
				GoogleAdmobAdsHandler.Instance.ShowBannerAds();
			}
			else
			{
				Debug.LogError("StartScreenRootUiCtrl : HideBanners : GoogleAdmobAdsHandler.Instance == null");
			}
		}

		/// <summary>
		/// Hides the banners.
		/// </summary>
		void HideBanners()
		{
			if ( GoogleAdmobAdsHandler.Instance )
			{
				GoogleAdmobAdsHandler.Instance.HideBannerAds();
			}
			else
			{
				Debug.LogError("StartScreenRootUiCtrl : HideBanners : GoogleAdmobAdsHandler.Instance == null");
			}
		}

		/// <summary>
		/// Requests the banners.
		/// </summary>
		void RequestBanners()
		{
			if ( GoogleAdmobAdsHandler.Instance )
			{
				GoogleAdmobAdsHandler.Instance.RequestBannerAds();
			}
			else
			{
				Debug.LogError("StartScreenRootUiCtrl : HideBanners : GoogleAdmobAdsHandler.Instance == null");
			}
		}
		
		/// <summary>
		/// Shows the dayly bonus.
		/// </summary>
		/// <param name="_isShow">If set to <c>true</c> is show.</param>
		/// <param name="_loginVal">Login value.</param>
		/// <param name="_sessionVal">Session value.</param>
		public void ShowDaylyBonus(bool _isShow, int _loginVal, int _sessionVal)
		{
			Debug.Log ("StartScreenRootUiCtrl : ShowDaylyBonus");

			// The bonus window's component is looked up once on first show and cached; on hide the
			// credits are left as they were.
			ShowOneObj (StartScreenDaylyBonusObj, _isShow);
			
			if (_isShow) 
			{
				if (_daylyBonusWnd == null) 
				{
					_daylyBonusWnd = StartScreenDaylyBonusObj.transform.GetComponent<WndStartScreenDaylyBonus>();
				}
				
				if ( _daylyBonusWnd != null )
				{
					_daylyBonusWnd.SetCredits( _loginVal, _sessionVal );
				}
			} 
		}

		/// <summary>
		/// Shows the settings screen.
		/// </summary>
		public void ShowSettingsScreen()
		{
			Debug.Log ("StartScreenRootUiCtrl : ShowSettingsScreen");

			// HideAll does not touch the daily bonus window, so it is closed separately here.
			ShowDaylyBonus(false, -1, -1);

			HideAll ();
			ShowOneObj (StartScreenSettings, true);
			CarPlatformSetVisible ( false );
			SetAllowTouchRotateCarPlatform ( false );

			// Banners are hidden on the settings screen and requested and shown again only by
			// ShowMainScreen.
			HideBanners ();
		}

		/// <summary>
		/// Shows the loading screen.
		/// </summary>
		public void ShowLoadingScreen()
		{
			Debug.Log("StartScreenRootUiCtrl : ShowLoadingScreen");
			HideAll ();
			ShowOneObj (StartScreenLoadingObj, true);
			CarPlatformSetVisible ( false );
		}

		/// <summary>
		/// Hides the loading screen.
		/// </summary>
		public void HideLoadingScreen()
		{
			Debug.Log("StartScreenRootUiCtrl : HideLoadingSCreen");
			ShowOneObj(StartScreenLoadingObj, false);
		}

		/// <summary>
		/// Shows the main screen.
		/// </summary>
		public void ShowMainScreen()
		{
			Debug.Log ("StartScreenRootUiCtrl : ShowMainScreen");

			HideAll ();
			ShowOneObj (StartScreenMainMenuObj, true);
			CarPlatformSetVisible ( false );
			SetAllowTouchRotateCarPlatform ( false );

			RequestBanners ();
			ShowBanners ();
		}

		/// <summary>
		/// Shows the select car.
		/// </summary>
		public void Show_SelectCar()
		{
			Debug.Log ("StartScreenRootUiCtrl : ShowSelectCarScren");

			HideAll ();
			ShowOneObj (StartCarSelectObj, true);
			CarPlatformSetVisible ( true );
			SetAllowTouchRotateCarPlatform ( false );

			if (Garage.PaintShopCarManager.Instance)
			{
				Garage.PaintShopCarManager.Instance.RefreshCarLock();
			}
		}

		/// <summary>
		/// Shows the select race.
		/// </summary>
		public void Show_SelectRace()
		{
			Debug.Log ("StartScreenRootUiCtrl : Show_SelectRace");

			ShowDaylyBonus(false, -1, -1);

			HideAll ();

			ShowOneObj (StartScreenRaceSelectObj, true);
			CarPlatformSetVisible ( false );
			SetAllowTouchRotateCarPlatform ( false );
			// Throws if LevelSelectionMenuManger has no instance; no null check here.
			LevelSelectionMenuManger.Instance.ShowFirstCompetition ();
		}
		
		/// <summary>
		/// Shows the purchase screen.
		/// </summary>
		public void ShowPurchaseScreen()
		{
			Debug.Log ("StartScreenRootUiCtrl : ShowPurchaseScreen");

			// Toggles visibility; a call to ShowPurchaseScreen(bool) elsewhere keeps the flag in
			// sync, so the next toggle goes the right way.
			_isPurchaseShowed = !_isPurchaseShowed;
			ShowPurchaseScreen ( _isPurchaseShowed );
		}

		/// <summary>
		/// Shows the purchase screen.
		/// </summary>
		/// <param name="_isShow">If set to <c>true</c> is show.</param>
		public void ShowPurchaseScreen( bool _isShow )
		{
			Debug.Log ("StartScreenRootUiCtrl : ShowPurchaseScreen");
			
			ShowOneObj (StartScreenPurchaseObj, _isShow);
			
			_isPurchaseShowed = _isShow;
		}

		/// <summary>
		/// Hides all.
		/// </summary>
		void HideAll()
		{
			ShowOneObj (StartScreenMainMenuObj, false);
			ShowOneObj (StartScreenSettings, false);
			ShowOneObj (StartScreenRaceSelectObj, false);
			ShowOneObj (StartCarSelectObj, false);

			ShowOneObj (StartScreen_Stickers, false);
			ShowOneObj (StartScreen_PaintShop, false);
			ShowOneObj (StartScreen_Garage, false);
			ShowOneObj (StartScreen_Wheels, false);
			ShowOneObj (StartScreen_Engine, false);

			ShowOneObj (StartScreenLoadingObj, false);
			ShowOneObj (StartScreenRoomDetailsObj, false);
			ShowOneObj (StartScreenPurchaseObj, false);
		}

		/// <summary>
		/// Shows the one object.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <param name="isShow">If set to <c>true</c> is show.</param>
		void ShowOneObj(GameObject obj, bool isShow)
		{
			// Skips an unassigned window with a logged error instead of throwing, so a missing
			// reference never stops the rest of a screen switch.
			if (!obj)
			{
				Debug.LogError ( "StartScreenRootUiCtrl : ShowOneObj : obj == null when try iishow = " + isShow.ToString() );
				return;
			}

			obj.SetActive ( isShow );
		}

		/// <summary>
		/// Shows the garage.
		/// </summary>
		public void Show_Garage()
		{
			Debug.Log("StartScreenRootUiCtrl : ShowGarage");
			HideAll ();

			ShowOneObj (StartScreen_Garage, true);
			// Garage, wheels and engine allow touch rotation but leave platform visibility as it
			// was before.
			SetAllowTouchRotateCarPlatform ( true );
			PlaySnd_WindowShow ();
		}

		/// <summary>
		/// Shows the paint shop.
		/// </summary>
		public void Show_PaintShop()
		{
			Debug.Log("StartScreenRootUiCtrl : ShowPaintShopScreen");
			HideAll ();
			ShowOneObj (StartScreen_PaintShop, true);
			SetAllowTouchRotateCarPlatform ( true );
			CarPlatformSetVisible (true);
			PlaySnd_WindowShow ();
		}

		/// <summary>
		/// Shows the wheels.
		/// </summary>
		//ВИДЖЕТ : СТРАНИЦА ДИСКИ!
		public void Show_Wheels()
		{
			Debug.Log("StartScreenRootUiCtrl : Show_Wheels");
			HideAll ();

			ShowOneObj (StartScreen_Wheels, true);
			SetAllowTouchRotateCarPlatform ( true );
			PlaySnd_WindowShow ();
		}

		/// <summary>
		/// Shows the engine.
		/// </summary>
		public void Show_Engine()
		{
			Debug.Log("StartScreenRootUiCtrl : Show_");
			HideAll ();

			ShowOneObj (StartScreen_Engine, true);
			SetAllowTouchRotateCarPlatform ( true );
			PlaySnd_WindowShow ();
		}

		/// <summary>
		/// Shows the stickers screen.
		/// </summary>
		public void ShowStickersScreen()
		{
			Debug.Log("StartScreenRootUiCtrl : ShowStickersScreen");
			HideAll ();

			ShowOneObj (StartScreen_Stickers, true);
			SetAllowTouchRotateCarPlatform ( true );
			CarPlatformSetVisible (true);
		}

		/// <summary>
		/// Gets the is vr mode.
		/// </summary>
		/// <returns><c>true</c>, if is vr mode was gotten, <c>false</c> otherwise.</returns>
		public bool GetIsVrMode()
		{
			return isVrMode;
		}

		/// <summary>
		/// Sets the mode 2d.
		/// </summary>
		public void SetMode_2d()
		{
			isVrMode = false;
		}

		/// <summary>
		/// Sets the mode 3d.
		/// </summary>
		public void SetMode_3d()
		{
			isVrMode = true;
		}

		/// <summary>
		/// Sets the allow touch rotation car platform.
		/// </summary>
		/// <param name="_isAllow">If set to <c>true</c> is allow.</param>
		void SetAllowTouchRotateCarPlatform( bool _isAllow )
		{
			if (Garage.PaintShopCarZone.Instance) {
				Garage.PaintShopCarZone.Instance.SetTouchRotationAllow ( _isAllow );
			} else {
				Debug.LogError ("StartScreenRootUiCtrl : SetAllowTouchRotateCarPlatform : PaintShopCarZone.Instance == null");
			}
		}

		/// <summary>
		/// Cars the platform set visible.
		/// </summary>
		/// <param name="isVisible">If set to <c>true</c> is visible.</param>
		void CarPlatformSetVisible( bool isVisible )
		{
			if (Garage.PaintShopCarZone.Instance) {
				Garage.PaintShopCarZone.Instance.ShowPaintShopZone (isVisible);
			} else {
				Debug.LogError ("StartScreenRootUiCtrl : CarPlatformSetVisible : PaintShopCarZone.Instance == null");
			}
		}

		void Awake()
		{
			Instance = this;

			// Both overlays start hidden whatever their state in the scene.
			ShowNetworkInfo ( false, string.Empty, -1 );
			ShowDaylyBonus( false, -1, -1 );
		}

		// Use this for initialization
		void Start ()
		{
	
		}
	}
}

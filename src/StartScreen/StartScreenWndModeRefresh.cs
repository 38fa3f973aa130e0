using UnityEngine;
using Garage;


namespace StartScreen
{
	/// <summary>
	/// Swaps between the 2D and 3D pivots to match the VR flag held by StartScreenRootUiCtrl.
	/// </summary>
	public class StartScreenWndModeRefresh : MonoBehaviour
	{
		[Header ("Show hide 2d/3d")]
		public GameObject PivotUi2d;
		public GameObject PivotUi3d;

		// DEBUG VALUES
		[Header("DEBUG VALUES MODE :")]
		public bool isVrMode = false;

		/// <summary>
		/// Refreshs the mode.
		/// </summary>
		void RefreshMode()
		{
			if (StartScreenRootUiCtrl.Instance) 
			{
				// Without a root controller, the value set in the inspector is used.
				isVrMode = StartScreenRootUiCtrl.Instance.GetIsVrMode();
			}
			else 
			{
			}
			
			if (isVrMode) 
			{
				SetMode_3D();
			}
			else 
			{
				SetMode_2D();
			}
		}

		/// <summary>
		/// Sets the mode 3 d.
		/// </summary>
		public void SetMode_3D()
		{
			isVrMode = true;
			// Show_2d_ui and Show_3d_ui each set both pivots, so this second call gives the same
			// result; exactly one pivot ends up active.
			Show_2d_ui (!isVrMode);
			Show_3d_ui (isVrMode);
		}
		
		/// <summary>
		/// Sets the mode 2 d.
		/// </summary>
		public void SetMode_2D()
		{
			isVrMode = false;
			Show_2d_ui (!isVrMode);
			Show_3d_ui (isVrMode);
		}

		/// <summary>
		/// Show_2d_ui the specified isShow.
		/// </summary>
		/// <param name="isShow">If set to <c>true</c> is show.</param>
		void Show_2d_ui(bool isShow)
		{
			if (PivotUi2d) 
			{
				PivotUi2d.SetActive(isShow);
			}
			else
			{
				Debug.LogError("WndStartScreenMainMenu : Show_2d_ui :  PivotUi2d == null" );
			}
			
			if (PivotUi3d) 
			{
				PivotUi3d.SetActive(!isShow);
			}
			else
			{
				Debug.LogError("WndStartScreenMainMenu : Show_2d_ui :  PivotUi3d == null" );
			}
		}

		/// <summary>
		/// Show_3d_ui the specified isShow.
		/// </summary>
		/// <param name="isShow">If set to <c>true</c> is show.</param>
		void Show_3d_ui(bool isShow)
		{
			if (PivotUi2d) 
			{
				PivotUi2d.SetActive(!isShow);
			}
			else
			{
				Debug.LogError("WndStartScreenMainMenu : Show_3d_ui :  PivotUi2d == null" );
			}
			
			if (PivotUi3d) 
			{
				PivotUi3d.SetActive(isShow);
			}
			else
			{
				Debug.LogError("WndStartScreenMainMenu : Show_3d_ui :  PivotUi3d == null" );
			}
		}

		void OnEnable()
		{
			RefreshMode ();
		}

		/// <summary>
		/// Also refreshes on disable, so the pivots are set right before the window is next shown.
		/// </summary>
		void OnDisable()
		{
			RefreshMode ();
		}

		// Use this for initialization
		void Start ()
		{
		}
	}
}

/*
 * Sets up a gameplay scene for either VR or flat-screen play. Awake publishes the component as the
 * static Instance and settles the multiplayer and VR flags. When isOvverideValues is set, the
 * inspector values are written into the shared GlobalMultiplayerValues. Start then uses the
 * resolved IsVrEnabled to toggle the gaze input, switch the root UI between 2D and 3D modes, and
 * show or hide the VR viewer pivot and the main camera's VR components. The flags are settled in
 * Awake so that Start, and GetIsVr callers, all see the final value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GamePlay{
    public class GamePlayScenesInit : MonoBehaviour
    {

        public static GamePlayScenesInit Instance;

        public GameObject PivotVrViewerMain;

        public GazeInputModule ObjectWithGazeModule;

		//----------------------------------------
		[Header ("Ovveride emulate values:")]
		public bool isOvverideValues = false;
		[Space]
		public bool IsVrEnabledOvveride = false;
		[Space]
		public bool isMultiplayerEnabledOvveride = false;
		//----------------------------------------
		[Header ("Debug current values")]
		public bool IsVrEnabled = false;


        public GamePlayScenesInit()
        {

        }

        void Awake()
        {
            // Assigned in Awake so other components can reach this one from their own Start; a
            // second instance in the scene would replace the first.
            Instance = this;
            // The multiplayer override runs before the VR check; both leave the globals untouched
            // unless isOvverideValues is true.
            CheckMultiplayer();
            CheckVrValues();
        }

        // Use this for initialization
        void Start()
        {
            SceneInit();
			// Called after SceneInit so the UI mode and the camera mode follow the same resolved
			// IsVrEnabled.
			RefreshCameraMode (IsVrEnabled);

			StartCoroutine (ShowAllAudioListeners ( 3f ));

        }

		private void SceneInit()
        {

            if (ObjectWithGazeModule)
            {
                ObjectWithGazeModule.enabled = IsVrEnabled;
            }
            else
            {
                Debug.LogError("GamePlayScenesInit : SceneInit : ObjectWithGazeModule == null");
            }

            if (GamePlayRootUiCtrl.Instance)
            {
                // The two checks are exclusive, so exactly one UI mode is set when the controller
                // exists; without a controller nothing happens and no error is logged.
                if (IsVrEnabled == false)
                {
                    GamePlayRootUiCtrl.Instance.SetMode_2d();
                }

                if (IsVrEnabled)
                {
                    GamePlayRootUiCtrl.Instance.SetMode_3d();
                }
            }

        }
			

        private void CheckVrValues()
        {
			
			if (isOvverideValues == false) {
				IsVrEnabled = GlobalMultiplayerValues.isVRModeEnable;
			} else {

				Debug.LogError ("GamePlayScenesInit : SceneInit : WARNING! init values is ovverided! ");

				// Writing the override back into the global keeps code that reads
				// GlobalMultiplayerValues in agreement with this scene.
				GlobalMultiplayerValues.isVRModeEnable = IsVrEnabledOvveride;

				IsVrEnabled = IsVrEnabledOvveride;
			}
        }

        private void RefreshCameraMode(bool isVr)
        {
            if(PivotVrViewerMain){
                PivotVrViewerMain.SetActive(isVr);
            }else{
                Debug.LogError("GamePlayScenesInit : RefreshCameraMode : PivotVrViewerMain == null (inspector value)");
            }

            EnableVrComponents(isVr);

        }

        private void EnableVrComponents(bool isEnable){
            
            
            if (Camera.main)
            {
                // Each VR piece is looked up on the main camera and skipped if absent; with no
                // main camera nothing is toggled.
                GazeInputModule gazeInput = Camera.main.transform.GetComponent<GazeInputModule>();
                if(gazeInput){
                    gazeInput.enabled = isEnable;
                }

                GvrReticle gazeReticle = Camera.main.transform.GetComponentInChildren<GvrReticle>();
                if(gazeReticle){
                    gazeReticle.gameObject.SetActive(isEnable);
                }

                StereoController sereoController = Camera.main.transform.GetComponent<StereoController>();
                if(sereoController){
                    sereoController.enabled = isEnable;
                }
            }      

        }
			

		private void CheckMultiplayer(){

			if (isOvverideValues == false) {
				return;
			} else {

				GlobalMultiplayerValues.IsMultiplayer = isMultiplayerEnabledOvveride;

			}


		}



        public bool GetIsVr(){
            return IsVrEnabled;
        }

        // Update is called once per frame
        void Update()
        {

        }


		IEnumerator ShowAllAudioListeners (float secDelay){

			yield return new WaitForSeconds (secDelay);
			AudioListener[] allListeners = GameObject.FindObjectsOfType<AudioListener> ();

		}

    }
}

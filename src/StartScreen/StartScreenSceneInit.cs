/*
 * Prepares the start screen for VR or flat-screen use. Awake resolves IsVrEnabled from
 * GlobalMultiplayerValues, or from the inspector override, which is then written back to the
 * global. Start uses that value to enable the gaze input, put the root UI into 2D or 3D mode and
 * show its main screen. It also shows or hides the VR viewer pivot along with the main camera's
 * gaze, reticle and stereo components. Unlike the gameplay setup, it publishes no static instance
 * and leaves the multiplayer flag alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace StartScreen
{
    public class StartScreenSceneInit : MonoBehaviour
    {

        public GameObject PivotVrViewerMain;

        public GazeInputModule ObjectWithGazeModule;

		//----------------------------------------
		[Header ("Ovveride emulate values:")]
		public bool isOvverideValues = false;
		public bool IsVrEnabledOvveride = false;
		//----------------------------------------
		[Header ("Debug current values")]
		public bool IsVrEnabled = false;


        public StartScreenSceneInit()
        {

        }

        void Awake()
        {
            // Resolved in Awake so the value is settled before this Start, or another script's
            // Start, reads it.
            CheckVrMode();
        }

        // Use this for initialization
        void Start()
        {
            SceneInit();
            // Runs after SceneInit and uses the same flag, so UI and camera mode always agree.
            RefreshCameraMode(IsVrEnabled);
        }

        private void SceneInit()
        {

            if(ObjectWithGazeModule){
                ObjectWithGazeModule.enabled = IsVrEnabled;
            }else{
                Debug.LogError("StartScreenSceneInit : SceneInit : ObjectWithGazeModule == null");
            }

            // The UI mode is chosen before ShowMainScreen so the main screen opens in the matching
            // mode.
            if (StartScreenRootUiCtrl.Instance)
            {
                if (IsVrEnabled == false)
                {
                    StartScreenRootUiCtrl.Instance.SetMode_2d();
                }

                if (IsVrEnabled)
                {
                    StartScreenRootUiCtrl.Instance.SetMode_3d();
                }
            }

            // Instance is checked again so a missing controller is reported here; the mode block
            // above skips silently.
            if(StartScreenRootUiCtrl.Instance){
                StartScreenRootUiCtrl.Instance.ShowMainScreen();
            }else{
                Debug.LogError("StartScreenSceneInit : SceneInit : StartScreenRootUiCtrl.Instance == null");
            }


        }

		private void CheckVrMode(){

			if(isOvverideValues == false){
				IsVrEnabled = GlobalMultiplayerValues.isVRModeEnable;
			}else{
				
				Debug.LogError("StartScreenSceneInit : SceneInit : WARNING! init values is ovverided! ");

				// The override takes effect for this scene and is copied into the global on the
				// next line.
				IsVrEnabled = IsVrEnabledOvveride;

				GlobalMultiplayerValues.isVRModeEnable = IsVrEnabled;
			}

		}

        private void RefreshCameraMode(bool isVr){
            if(PivotVrViewerMain){
                PivotVrViewerMain.SetActive(isVr);
            }else{
                Debug.LogError("PaintShopSceneInit : RefreshCameraMode : PivotVrViewerMain == null (inspector value)");
            }

            EnableVrComponents(isVr);
        }

        private void EnableVrComponents(bool isEnable){
            
            
            // Every piece is optional: a missing main camera or component is skipped without
            // logging.
            if (Camera.main)
            {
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



        private void PlayFirstPegasTransition(){

            // Starts the main camera motion, or logs an error if no StartScreenCameraMotionCtrl
            // instance exists.
            if (StartScreenCameraMotionCtrl.Instance)
            {
                StartScreenCameraMotionCtrl.Instance.PlayAwake_Main();
            }
            else
            {
                Debug.LogError("StartScreenSceneInit : SceneInit : StartScreenCameraMotionCtrl.Instance == null");
            }
        }

        private IEnumerator RefreshCenterofInterest(float delay){

            // Waits the given number of seconds, then searches the whole scene for a
            // StereoController and logs an error if none is found.
            yield return new WaitForSeconds(delay);

            StereoController stereoCtrl = FindObjectOfType<StereoController>();

            if(!stereoCtrl){
                Debug.LogError("PaintShopSceneInit : RefreshCenterofInterest : stereoCtrl == null");
                yield return null;
            }
        }

        private void InitPegasPlugin(){
        }


        // Update is called once per frame
        void Update()
        {

        }
    }
}

/*
 * Keeps one networked car in sync over Photon. The owning client streams its pose, front-left
 * wheel rpm and steer angle, and lap progress. Every other client turns its copy into a passive
 * puppet: driving, AI, camera, map, replay and wrong-direction scripts are disabled, the rigidbody
 * becomes kinematic and the wheel colliders go inert. Update then eases that copy toward the last
 * received pose and spins its wheel meshes from the received rpm. Player names and profile images
 * travel separately by RPC: remote copies ask the owner, who replies with a display name and a
 * PNG-encoded picture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(PhotonView))]
public class NetworkPlayerController : Photon.MonoBehaviour
{
	// ****** Serialization *************
	public Text m_PlayerNameText;
	public RawImage m_PlayerProfileImage;
	public bool m_ShowMyNameOnCar = true;
	GameObject multiplayerGamemanagerPrefab;

	RaceCityGameCenterManager m_GameCenterManager;

	// vehicle component
	RCC_CarControllerV3 m_CarController;
	RCC_Camera m_CameraScript;
	RCC_CameraConfig m_CarCameraConfig;
	RCC_AICarController m_AICarController;
	RCVehicleMapHandler m_VehicleMapHandler;
	RCReplayHandler m_ReplayHandler;
	RCNotifyWrongDirection m_NotifyWrongDirection;
	RCCheckPointCounter m_CheckPointCounter;
	Rigidbody m_RigidBody;

	// Input data
	float m_GasInput;
	float m_BrakeInput;
	float m_SteerInput;
	float m_HandbrakeInput;
	float m_BoostInput;
	float m_ClutchInput;
	float m_IdleInput;
	int m_Gear;
	bool m_ChangingGear;
	bool m_EngineRunning;
	bool m_SemiAutomaticGear;
	bool m_LowBeamHeadLightsOn;
	bool m_HighBeamHeadLightsOn;
	RCC_CarControllerV3.IndicatorsOn m_IndicatorsOn;


	// ****** Extrapolation *************

	// the correct player position and rotation
	Vector3 m_PlayerCorrectPosition = Vector3.zero;
	Quaternion m_PlayerCorrectRotation = Quaternion.identity;
	Vector3 m_PlayerCurrentVelocity = Vector3.zero;

	// Check point extern debug trackers
	[Header ("Check point Multiplayer Debug:")]
	public int m_VehicleLaps;
	public int m_VehicleCounters;
	public float m_Vehicle_DistanceRemaining;

	float lastSynchronizationTime = 0f;
	// CAR LOGIC wheels data
	int m_Direction = 1;
	float m_FuelInput = 1;



	// Wheels transform
	[Header ("Whells colliders:")]
	public WheelCollider m_CarWheel_LeftForward;
	public WheelCollider m_CarWheel_RightForward;
	public WheelCollider m_CarWheel_LeftBack;
	public WheelCollider m_CarWheel_RightsBack;
	//
	[Header ("Whells meshes:")]
	public Transform m_CarWheelVisual_LeftForward;
	public Transform m_CarWheelVisual_RightForward;
	public Transform m_CarWheelVisual_LeftBack;
	public Transform m_CarWheelVisual_RightsBack;

	// Wheels Speed and Angular data
	[Header ("Whells DEBUG :")]
	public float m_CurRpm;
	public float m_CurrSteerAngle;
	private float m_VelMagnitute;

	[Header ("DEBUG lerp rate:")]
	public float m_PhotonLerprate;
	// III. MONOBEHAVIOR METHODS =======================================================================================
	void Awake() {

		string sceneName = SceneManager.GetActiveScene ().name;

		// Returning early skips caching, so every cached reference stays null in this case.
		// Disabling the component also keeps Start and the update methods from running unless it
		// is enabled again.
		if (GlobalMultiplayerValues.IsMultiplayer == false || sceneName == "StartScreen_2") {
			m_ShowMyNameOnCar = false;

			if (m_PlayerNameText) {
				m_PlayerNameText.enabled = false;
			}

			if (m_PlayerProfileImage) {
				m_PlayerProfileImage.enabled = false;
			}

			this.enabled = false;
			return;


		}

		// Cache references
		m_RigidBody = GetComponent<Rigidbody>();
		m_CarController = GetComponent<RCC_CarControllerV3>();
		m_CarCameraConfig = GetComponent<RCC_CameraConfig>();
		m_AICarController = GetComponent<RCC_AICarController>();
		m_VehicleMapHandler = GetComponent<RCVehicleMapHandler>();
		m_ReplayHandler = GetComponent<RCReplayHandler>();
		m_NotifyWrongDirection = GetComponent<RCNotifyWrongDirection>();
		m_CheckPointCounter = GetComponent<RCCheckPointCounter> ();
		m_CameraScript = GetComponent<RCC_Camera>();


	}

	void Start ()
	{

		// For smooth extrapolating
		m_LerpedPos = transform.position;

		// Find game manager
		multiplayerGamemanagerPrefab = GameObject.FindGameObjectWithTag ("MultiplayerGameManager");
		m_GameCenterManager =  GameObject.FindObjectOfType<RaceCityGameCenterManager> ();

		// Set as a client
		TransitionToClient ();

		// Acts only on remote copies; for the owner it does nothing.
		KillWheelColiders ();



	}

	// IV. FRAME RELATED METHODS / COROUTINE ===========================================================================


	public void Update ()
	{

		// Only for a client, lerp the player toward the correct position
		if (!photonView.isMine)
		{


			// Set the position and rotation
			transform.position = Vector3.Lerp( transform.position, m_PlayerCorrectPosition, Time.deltaTime * 5);
			// Position (above) and rotation each move Time.deltaTime * 5 of the remaining gap per
			// frame. At 60 fps that is about 0.083, so after six frames roughly 41% of a jump is
			// covered, giving smooth motion instead of snapping. Below 5 fps the factor passes 1,
			// Lerp clamps it, and the car snaps to the received pose.
			transform.rotation = Quaternion.Lerp(transform.rotation, m_PlayerCorrectRotation, Time.deltaTime * 5);


		}


		// Called for every copy, but the method only acts on remote ones.
		WheelsUpdateRpmSteerAngle ();
	}

	void LateUpdate ()
	{
	}
	public void FixedUpdate ()
	{

		// Remote copies learn lap and distance only through the stream, so the values read in
		// OnPhotonSerializeView are pushed into the local checkpoint counter every physics step.
		if (!photonView.isMine) {

			if (m_CheckPointCounter != null) {

				m_CheckPointCounter.Lap = m_VehicleLaps;
				m_CheckPointCounter.m_DistanceRemaining = m_Vehicle_DistanceRemaining;
			}

		}

	}


	private void OnDestroy() {
		// Removes this car's map marker. If Awake returned early, the handler was never cached and
		// nothing happens.
		destroyLocalObjects ();


	}

	private LayerMask m_CurReflectLayerMask;
	Vector3 m_LerpedPos;


	void KillWheelColiders() {

		// The owner keeps its physical wheels. On a remote copy, the RCC_WheelCollider script on
		// each assigned WheelCollider object is disabled, leaving the wheels to the values applied
		// in WheelsUpdateRpmSteerAngle.
		if (!photonView.isMine) {

			if (m_CarWheel_LeftForward) {

				RCC_WheelCollider _rc_WheelCollider = m_CarWheel_LeftForward.transform.GetComponent<RCC_WheelCollider> ();

				if (_rc_WheelCollider) {
					_rc_WheelCollider.enabled = false;
				}

			}

			if (m_CarWheel_RightForward) {

				RCC_WheelCollider _rc_WheelCollider = m_CarWheel_RightForward.transform.GetComponent<RCC_WheelCollider> ();

				if (_rc_WheelCollider) {
					_rc_WheelCollider.enabled = false;
				}

			}

			if (m_CarWheel_LeftBack) {

				RCC_WheelCollider _rc_WheelCollider = m_CarWheel_LeftBack.transform.GetComponent<RCC_WheelCollider> ();

				if (_rc_WheelCollider) {
					_rc_WheelCollider.enabled = false;
				}

			}

			if (m_CarWheel_RightsBack) {

				RCC_WheelCollider _rc_WheelCollider = m_CarWheel_RightsBack.transform.GetComponent<RCC_WheelCollider> ();

				if (_rc_WheelCollider) {
					_rc_WheelCollider.enabled = false;
				}

			}

		}

	}

	void WheelsUpdateRpmSteerAngle() {

		if (!photonView.isMine) {

			// Both front WheelCollider fields must be assigned on remote copies, since they are
			// used here without a null check.
			m_CarWheel_LeftForward.steerAngle = m_CurrSteerAngle;
			m_CarWheel_RightForward.steerAngle = m_CurrSteerAngle;

			if (m_CarWheelVisual_LeftForward != null) {

				m_CarWheelVisual_LeftForward.localEulerAngles = new Vector3(m_CarWheelVisual_LeftForward.localEulerAngles.x, m_CurrSteerAngle - m_CarWheelVisual_LeftForward.localEulerAngles.z, m_CarWheelVisual_LeftForward.localEulerAngles.z);
			}

			if (m_CarWheelVisual_RightForward != null) {
				m_CarWheelVisual_RightForward.localEulerAngles = new Vector3(m_CarWheelVisual_RightForward.localEulerAngles.x, m_CurrSteerAngle - m_CarWheelVisual_RightForward.localEulerAngles.z, m_CarWheelVisual_RightForward.localEulerAngles.z);

			}

			// Degrees per frame equal rpm / 60 * 360 * deltaTime; for example, 600 rpm at 60 fps
			// gives 600 / 60 * 360 / 60 = 60 degrees. All four meshes use the front-left rpm, the
			// only wheel value streamed.
			if (m_CarWheelVisual_LeftForward != null) m_CarWheelVisual_LeftForward.Rotate (((m_CurRpm / 60) * 360) * Time.deltaTime, 0, 0);
			if (m_CarWheelVisual_RightForward != null) m_CarWheelVisual_RightForward.Rotate (((m_CurRpm / 60) * 360) * Time.deltaTime, 0, 0);
			if (m_CarWheelVisual_LeftBack != null) m_CarWheelVisual_LeftBack.Rotate (((m_CurRpm / 60) * 360) * Time.deltaTime, 0, 0);
			if (m_CarWheelVisual_RightsBack != null) m_CarWheelVisual_RightsBack.Rotate (((m_CurRpm / 60) * 360) * Time.deltaTime, 0, 0);


		}

	}



	private void destroyLocalObjects() {

		if (m_VehicleMapHandler != null) {
			m_VehicleMapHandler.KillMarker ();
		}
	}

	// V. CUSTOM RELATED METHODS =======================================================================================


	/// <summary>
	/// Raises the photon serialize view event.
	/// </summary>
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{

		// Writing
		if (stream.isWriting)
		{

			// Write order is the wire format: position, rotation, rpm, steer angle, then lap and
			// distance. The reading branch must take values in exactly this order and with the
			// same types.
			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);

			if (m_CarWheel_LeftForward) {
				stream.SendNext (m_CarWheel_LeftForward.rpm);
				stream.SendNext (m_CarWheel_LeftForward.steerAngle);
			} else {
				// Two zero floats keep the slot count fixed when no front-left wheel is assigned,
				// so the reader's float casts still line up.
				stream.SendNext (0f);
				stream.SendNext (0f);
			}


			// The lap pair is sent only when a checkpoint counter exists, and the reader gates on
			// its own counter. Both copies of the car must agree on having one for the stream to
			// stay aligned.
			if (m_CheckPointCounter != null) {
				stream.SendNext (m_CheckPointCounter.Lap);
				stream.SendNext (m_CheckPointCounter.DistanceRemaining);
			}
		}
		// Reading
		else
		{

			m_PlayerCorrectPosition = (Vector3)stream.ReceiveNext();
			m_PlayerCorrectRotation = (Quaternion)stream.ReceiveNext();

			// Casts must match the sent types: rpm and steerAngle are floats, and Lap is read back
			// as an int.
			m_CurRpm =  (float)stream.ReceiveNext();
			m_CurrSteerAngle =  (float)stream.ReceiveNext();



			if (m_CheckPointCounter != null) {
				m_VehicleLaps = (int)stream.ReceiveNext();
				m_Vehicle_DistanceRemaining = (float)stream.ReceiveNext ();
			}

			lastSynchronizationTime = Time.time;
		}

	}

	/// <summary>
	/// FOR CLIENT -->
	/// </summary>
	private void TransitionToClient ()
	{


		// Only the owner drives the car; every other copy becomes display-only.
		if (!photonView.isMine)
		{

			// Make it kinematic
			if(m_CarController != null)
				m_CarController.enabled = false;
			if( m_RigidBody )
			{
				// Kinematic so physics does not fight the pose written each frame in Update.
				m_RigidBody.isKinematic = true;
			}

			// Kill or start the engine, depending the value of bool
			if (m_CarController != null)
				m_CarController.KillOrStartEngine();

			// disable other scripts
			if (m_CameraScript)
				m_CameraScript.gameObject.SetActive (false);

			if (m_CarCameraConfig != null)
				m_CarCameraConfig.enabled = false;
			if (m_AICarController != null)
				m_AICarController.enabled = false;
			
			
			if (m_VehicleMapHandler != null){
				m_VehicleMapHandler.enabled = false;
			}

			if (m_ReplayHandler != null)
				m_ReplayHandler.enabled = false;

			if (m_NotifyWrongDirection != null)
				m_NotifyWrongDirection.enabled = false;

			if (m_CheckPointCounter != null) {
				// Tell on others that had been sent over network
				m_CheckPointCounter.IsRemoteMultiplayer = true;

			} else {
				Debug.LogError ("NetworkPlayerController : TransitionToClient : m_CheckPointCounter == null");
			}



			SetDisableCarControls ();

			// owner is null-checked before its name is used.
			if (photonView.owner != null) {				
				// Renames the car's root object, not this object, after the owner.
				setGameObjectName (photonView.owner.name);
				setPlayerName (photonView.owner.name, true);
			}
			// Each remote copy sends its own request to all other clients, and only the owner's
			// instance answers. The owner replies to all others each time, so with several clients
			// the name and image can arrive more than once.
			requestGameCenterPlayerImage();



		} else {

			// --- Trigger my racer enter event to the GameplayMain Class
			RCEventHandler.TriggerMainRacerEnterEvent(transform);

			// This label is overwritten right after in handlePlayerGlobaldata with the leaderboard
			// display name.
			setPlayerName (photonView.owner.name, m_ShowMyNameOnCar);
			setCameraConfig ();

			handlePlayerGlobaldata ();

		}



	}

	public bool isPhotonViewMine() {

		// Returns false when no PhotonView is found instead of throwing.
		if (photonView) {
			return photonView.isMine;
		}

		return false;

	}

	private void setPlayerName(string playername , bool show) {
		if (m_PlayerNameText != null) {

			if (show) {
				m_PlayerNameText.text = playername;
				m_PlayerNameText.enabled = true;
			} else {
				m_PlayerNameText.text = string.Empty;
				m_PlayerNameText.enabled = false;
			}


		}
	}

	private void setGameObjectName(string objectName) {
		transform.root.name = objectName;
	}

	private void setCameraConfig() {

        // Uses whichever RCC_Camera is found in the scene, not necessarily one on this car, and
        // copies this car's distance and height onto it.
        RCC_Camera _currentRCcameraPostProcess = GameObject.FindObjectOfType<RCC_Camera>();

        if (!_currentRCcameraPostProcess)
        {
            return;
        }

        Camera _camera = GameObject.FindObjectOfType<RCC_Camera>().GetComponent<Camera>();

		if (!_camera) {
			return;
		}

		if (_camera.GetComponent<RCC_Camera>()) {
			_camera.GetComponent <RCC_Camera>().distance = m_CarCameraConfig.distance;
			_camera.GetComponent <RCC_Camera>().height = m_CarCameraConfig.height;
		}


	}

	private void SetDisableCarControls() {
		if (m_CarController != null) {
			m_CarController.canControl = false;
		}
	}

	private void handlePlayerGlobaldata() {

		// Runs for the owner only. A cached profile picture is used directly; otherwise LoadImage
		// downloads it and stores it in the manager for later calls.
		GooglePlayLeaderboardManager _googleManager = GooglePlayLeaderboardManager.getInstance ();

		setPlayerName (_googleManager.getUserGoogleDisplayName (), m_ShowMyNameOnCar);

		if (m_ShowMyNameOnCar) {
			if (_googleManager.GetProfilePicture () != null) {
				setPlayerImage (_googleManager.GetProfilePicture ());
			} else {
				StartCoroutine (LoadImage (_googleManager.getUserGoogleImageURL (), false));
			}
		} else {
			if (m_PlayerProfileImage != null) {
				m_PlayerProfileImage.enabled = false;
			}
		}
	}
		

	private void setPlayerImage(Texture2D playerImageTecture) {
		if (m_PlayerProfileImage != null) {

			if (playerImageTecture != null) {
				m_PlayerProfileImage.texture = playerImageTecture;
				m_PlayerProfileImage.enabled = true;
			} else {
				m_PlayerProfileImage.enabled = false;
			}
		}

	}


	private IEnumerator LoadImage(string googleImageURl, bool sendToPlayers){

		// LoadImageIntoTexture replaces the 4x4 size with the downloaded image's dimensions.
		Texture2D tex = new Texture2D (4, 4, TextureFormat.RGBA32, false);

		using(WWW www = new WWW(googleImageURl))
		{
			// Yielding the WWW suspends the coroutine until the download finishes.
			yield return www;
			www.LoadImageIntoTexture (tex);
			// sendToPlayers chooses between broadcasting the picture, when answering a request,
			// and showing it on this car's own label.
			if (sendToPlayers) {
				SendGameCenterPlayerImage (tex);
			}else{
				setPlayerImage (tex);
			}

			// tex was created above and is non-null, so the downloaded texture is stored in the
			// manager, sparing a later download.
			if(tex != null){
				GooglePlayLeaderboardManager.getInstance().SetProfilePicture(tex);
			}
		}

	}


    private void handleRecievedGameCenterPlayerImage(byte[] gamecenterPlayerImage)
	{
		if (gamecenterPlayerImage != null) {

            // Instanciate texture
            Texture2D texture = new Texture2D(700, 700);
            // LoadImage decodes the bytes and resizes the texture to the image, so 700x700 is only
            // the starting size.
            texture.LoadImage(gamecenterPlayerImage);

			setPlayerImage (texture);

        }

	}

	private void handleRecievedPlayerImageRequest(PhotonPlayer requestedPlayer) {

		// Only the client owning this car answers; copies on other clients ignore the request.
		if (photonView.isMine) {


			GooglePlayLeaderboardManager _googleManager = GooglePlayLeaderboardManager.getInstance ();

			sendGooglePlayerName (_googleManager.getUserGoogleDisplayName ());

			if (_googleManager.GetProfilePicture () != null) {
				SendGameCenterPlayerImage (_googleManager.GetProfilePicture ());
			} else {
				StartCoroutine (LoadImage (_googleManager.getUserGoogleImageURL (), true));
			}
		}


	}



	void OnPhotonInstantiate(PhotonMessageInfo info) {

	}

	/// <summary>
	/// /--------- RPC replacement for client only calls---------
	/// => USER PROFILE IMAGE LOGIC
	/// GC_PlayerIcon - the user profile image
	/// </summary>
	public void requestGameCenterPlayerImage ()
	{
		PhotonPlayer mPlayer = PhotonNetwork.player;
		photonView.RPC ("RecievedPlayerImageRequest", PhotonTargets.Others, mPlayer);
	}

	[PunRPC]
	public void RecievedPlayerImageRequest (PhotonPlayer requestedPlayer)
	{
		// Ignores a request carrying this client's own player; PhotonTargets.Others already keeps
		// the sender from receiving it.
		if (requestedPlayer == PhotonNetwork.player)
			return;

		handleRecievedPlayerImageRequest (requestedPlayer);
	}



	// =================================== SUBCLASSCALLS PLAYER NAME AND COUNTER NUMBER fROM GPGS ======================
	/// <summary>
	/// GPGS - the user player name
	/// </summary>
	public void sendGooglePlayerName (string googleplayerName)
	{
		if (googleplayerName != null) {
			PhotonPlayer mPlayer = PhotonNetwork.player;
			photonView.RPC ("RecievedGooglePlayerName", PhotonTargets.Others, mPlayer, googleplayerName);
		}
	}

	[PunRPC]
	public void RecievedGooglePlayerName (PhotonPlayer currentPlayer, string googlePlayerName)
	{
		// Received names are shown regardless of m_ShowMyNameOnCar, because this runs on the other
		// clients' copies of the car.
		if (googlePlayerName != null) {
			
			setPlayerName (googlePlayerName, true);

		}

	}

	public void SendGameCenterPlayerImage (Texture2D gcPlayerProfileImage)
	{
		// The image is PNG-encoded and sent whole as a byte array to every other client.
		if (gcPlayerProfileImage != null) {
			// Send image

			byte[] _imageData = gcPlayerProfileImage.EncodeToPNG ();

			PhotonPlayer mPlayer = PhotonNetwork.player;
			photonView.RPC ("RecievedGameCenterPlayerImage", PhotonTargets.Others, mPlayer, _imageData);
		}
	}

	[PunRPC]
	public void RecievedGameCenterPlayerImage (PhotonPlayer currentPlayer, byte[] gamecenterPlayerImageBytes)
	{
		// Ignores images tagged with this client's own player, so a client never applies its own
		// broadcast.
		if (currentPlayer == PhotonNetwork.player) {
			return;
		}
			
		handleRecievedGameCenterPlayerImage (gamecenterPlayerImageBytes);

	}

}

/*
 * Simpler ownership setup for a networked car. On copies owned by other clients, Start disables
 * the driving, camera config, AI, map, replay and wrong-direction scripts and labels the car with
 * the owner's name. The owner's copy only shows or hides its own name label. No car state is
 * exchanged over the network here.
 */
using UnityEngine;
using UnityEngine.UI;

public class TempPlayerMultiplayerController : Photon.MonoBehaviour {

	// ****** Serialization *************
	public Text m_PlayerNameText;
	public bool debug = false;

	public bool m_ShowMyNameOnCar = true;


	// vehicle component
	RCC_CarControllerV3 m_CarController;
	RCC_CameraConfig m_CarCameraConfig;
	RCC_AICarController m_AICarController;
	RCVehicleMapHandler m_VehicleMapHandler;
	RCReplayHandler m_ReplayHandler;
	RCNotifyWrongDirection m_NotifyWrongDirection;

	float m_MinDistanceToTeleport = 3f;
	Vector3 m_VehicleCorrectPos = Vector3.zero;
	Quaternion m_VehicleCorrectRot = Quaternion.identity;

	void Awake() {

		// Cache references
		m_CarController = GetComponent<RCC_CarControllerV3>();
		m_CarCameraConfig = GetComponent<RCC_CameraConfig>();
		m_AICarController = GetComponent<RCC_AICarController>();
		m_VehicleMapHandler = GetComponent<RCVehicleMapHandler>();
		m_ReplayHandler = GetComponent<RCReplayHandler>();
		m_NotifyWrongDirection = GetComponent<RCNotifyWrongDirection>();

	}

	private void setPlayerName(string playername , bool show) {
		if (m_PlayerNameText != null) {

			// Showing sets the text but does not re-enable the label, so a label hidden earlier
			// stays hidden.
			if (show) {
				m_PlayerNameText.text = playername;
			} else {
				m_PlayerNameText.text = string.Empty;
				m_PlayerNameText.enabled = false;
			}
		}
	}

	private void setGameObjectName(string objectName) {
		// Renames the root object, not this object.
		transform.root.name = objectName;
	}

	void Start ()
	{
		TransitionToClient ();
	}


	private void TransitionToClient ()
	{


		// Only the owning client's copy keeps its driving and helper scripts enabled.
		if (!photonView.isMine)
		{




			if (m_CarController != null)
				m_CarController.enabled = false;


			if (m_CarCameraConfig != null)
				m_CarCameraConfig.enabled = false;
			if (m_AICarController != null)
				m_AICarController.enabled = false;


			if (m_VehicleMapHandler != null)
				m_VehicleMapHandler.enabled = false;

			if (m_ReplayHandler != null)
				m_ReplayHandler.enabled = false;

			if (m_NotifyWrongDirection != null)
				m_NotifyWrongDirection.enabled = false;


			if (photonView.owner != null) {				
				setGameObjectName (photonView.owner.name);
			}
			setPlayerName (photonView.owner.name, true);

		} else {
			setPlayerName (photonView.owner.name, m_ShowMyNameOnCar);
		}



	}
}

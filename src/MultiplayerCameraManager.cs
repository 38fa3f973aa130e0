/*
 * Fills in the multiplayer main camera when none is assigned: Awake finds an RCC_Camera in the
 * scene and takes a Camera from it or its children.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerCameraManager : MonoBehaviour {

    public Camera m_MultiplayerMainCamera;

    private void Awake()
    {
        if(m_MultiplayerMainCamera == null)
        {
            RCC_Camera rccCam = GameObject.FindObjectOfType<RCC_Camera>();
            // Without an RCC_Camera in the scene, the field stays null.
            if(rccCam != null)
            {
                m_MultiplayerMainCamera = rccCam.gameObject.GetComponentInChildren<Camera>();
            }
        }
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

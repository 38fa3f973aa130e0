/*
 * Turns this object each frame so it faces the same way as a chosen camera.
 */
using UnityEngine;

public class CustomBillboard : MonoBehaviour {
    public Camera m_Camera;

    // Use this for initialization
    void Start ()
    {
        // Only when no camera is assigned: it first takes Camera.main, then, if m_IsMultiplayer is
        // set, prefers MultiplayerCameraManager's camera when one is found.
        if(m_Camera == null)
        {
            m_Camera = Camera.main;

            if (m_IsMultiplayer)
            {
                MultiplayerCameraManager _multiPlayerCameraManager = FindObjectOfType<MultiplayerCameraManager>();
                if(_multiPlayerCameraManager != null)
                {
                    m_Camera = _multiPlayerCameraManager.m_MultiplayerMainCamera;
                }
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (m_Camera != null)
        {
            // Position minus rotation × back equals position plus the camera's forward, so the
            // object's forward and up match the camera's.
            transform.LookAt(transform.position - m_Camera.transform.rotation * Vector3.back, m_Camera.transform.rotation * Vector3.up);
        }
	}

    public bool m_IsMultiplayer = true;
}

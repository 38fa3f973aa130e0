/*
 * Shows one network status message in both the 2D and 3D text labels, so it appears in whichever
 * UI mode is visible.
 */
using UnityEngine;
using UnityEngine.UI;


public class WndStartScreenNetworkInfo : MonoBehaviour {

    public Text m_TextMessage_2d;
    public Text m_TextMessage_3d;

    /// <summary>
    /// Each label is written on its own, and an error is logged for any label that is missing.
    /// </summary>
    public void SetMessage(string txt)
    {
        if(m_TextMessage_2d)
        {
            m_TextMessage_2d.text = txt;
        }
        else
        {
            Debug.LogError("WndStartScreenNetworkInfo : SetMessage : m_TextMessage_2d == null");
        }

        if (m_TextMessage_3d)
        {
            m_TextMessage_3d.text = txt;
        }
        else
        {
            Debug.LogError("WndStartScreenNetworkInfo : SetMessage : m_TextMessage_3d == null");
        }
    }




    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

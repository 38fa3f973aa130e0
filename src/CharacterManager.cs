using UnityEngine;

/// <summary>
/// Decides which character is to be used and which characters are shown in the home screens
/// </summary>
public class CharacterManager : MonoBehaviour {

    public CameraMotionController m_HomeCameraMotionControler;
    public GameObject[] Characters;

    public int selectedIndex;
	// Use this for initialization
	void Start () {
        selectedIndex = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Stops the selected character wandering before the camera frames it, 2 units up and 5 forward
    /// of it.
    /// </summary>
    public void OnCharcaterSelection()
    {
        if (m_HomeCameraMotionControler != null)
        {
            Characters[selectedIndex].GetComponent<RandomMotionScript>().isAllowedToMove = false;
            m_HomeCameraMotionControler.OnCharacterSelection(Characters[selectedIndex].transform.position + 2 * Vector3.up + 5 * Vector3.forward, Characters[selectedIndex].transform);
        }
    }

    public void showNextCharacter()
    {
        Characters[selectedIndex].GetComponent<RandomMotionScript>().isAllowedToMove = true;
        // Wraps to 0 after the last character; the previous one is released to move again first.
        selectedIndex = (selectedIndex + 1) % Characters.Length;
        OnCharcaterSelection();
    }
}

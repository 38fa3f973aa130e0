/*
 * Logs and then loads the JoystickTests scene by name whenever OnClick is invoked; Start and
 * Update are empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonToLoadJoyTests : MonoBehaviour
{
    public void OnClick()
    {
        Debug.Log("ButtonToLoadJoyTests : OnClick");
        SceneManager.LoadScene("JoystickTests");
    }
    void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}
}

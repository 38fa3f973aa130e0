/*
 * Button handler that loads the scene named "PaintShop" by name.
 */
using UnityEngine;

public class ForSplashLoadThisScene : MonoBehaviour 
{

	public void OnClickLoadDemo ()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene ("PaintShop");
	}

}

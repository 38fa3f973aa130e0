/*
 * Loads the scene at build index 1 when OnClick_LoadStartScene is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class FakeSplashSceneWndMain : MonoBehaviour
{
    public void OnClick_LoadStartScene()
    {
        // sceneManger ind is 1
        SceneManager.LoadScene(1);
    }


}

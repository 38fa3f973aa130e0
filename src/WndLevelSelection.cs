/*
 * Level-selection window holding an optional tutorial sub-window; OnClickOk and
 * CheckShowTutorialWnd both ask LevelSelectionMenuManger to load the tutorial.
 */
using UnityEngine;

public class WndLevelSelection : MonoBehaviour
{
    public GameObject SubWndTutorial;

    /// <summary>
    /// Shows or hides the tutorial sub-window, logging an error when none is assigned.
    /// </summary>
    void ShowTutorialWnd(bool isShow)
    {
        if(SubWndTutorial)
        {
            SubWndTutorial.SetActive(isShow);
        }
        else
        {
            Debug.LogError("WndLevelSelection : ShowTutorialWnd : SubWndTutorial == null");
        }
    }

    public void OnClickOk()
    {
        LevelSelectionMenuManger.Instance.LoadTutorial();
    }

    /// <summary>
    /// Loads the tutorial only when PrefsManager reports it has not been passed.
    /// </summary>
    void CheckShowTutorialWnd()
    {
        bool show = false;
      
        PrefsManager prefsManager = PrefsManager.getInstance();

        bool isTutorialDone = prefsManager.GetTutorialPassed();

        show = !isTutorialDone;

        if(show)
        {
            LevelSelectionMenuManger.Instance.LoadTutorial();
        }
    }

	void OnEnable () 
    {
       
    }

    void Start()
    {
        
    }
	
	void Update () 
    {
	
	}

}

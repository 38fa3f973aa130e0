/*
 * Drives one level entry on the level selection screen. Awake fills in any unassigned button and
 * manager references from the scene. Start then reads the saved lock state, stars and score for
 * this season and level from the selection manager and pushes them into the UI. A click records
 * the level in a shared static and passes it on to the race select window and the selection
 * manager. Without a level asset, Start logs an error and leaves the UI as authored.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// t torque level button implementation.
/// </summary>

public class solneNiaLevelButton : MonoBehaviour {

	public solneNiaLevel m_solneNialevel;//must assign
	public int SeasonId;

	public Button m_LevelButton;
	public Text m_LevelNameText;
	public Image m_LevelStarsImage ;
	public Text m_LevelCreditsText ;
	public GameObject m_LockScreen ;
	public Text m_LockScreen_UnlockStars;
	public Text m_LockScreen_UnlockCredits;

	public GameObject m_LockStatusImage ;
	public LevelSelectionMenuManger m_LevelSelectionManager ;
    MenuManager m_MenuManager;

	private int m_MaxLevelStars ;
	private int m_MaxLevelScore;
	private bool m_IsLevelLocked = true;



	/// <summary>
	/// Runs before Start, so the manager found here is already in place when setLevel asks it for
	/// saved state.
	/// </summary>
	void Awake()
	{
		if (m_LevelButton == null)
		{
			m_LevelButton = GetComponent<Button>();
		}
		if (m_LevelSelectionManager == null)
		{
			m_LevelSelectionManager = FindObjectOfType<LevelSelectionMenuManger>();
		}

        if (m_MenuManager == null)
        {
            m_MenuManager =FindObjectOfType<MenuManager>();
        }
	}

	// Use this for initialization
	void Start () {
		if (m_solneNialevel == null)
		{

			Debug.LogError ("==No Level Defined! Assign a Level Asset ==");
			return;
		}

		setLevel ();
	}

	private void setLevel()
	{
		solneNiaPrefsLevel m_PrefsLevel = m_LevelSelectionManager.getLevelPrefs (SeasonId, m_solneNialevel.LevelID);
		m_IsLevelLocked = m_PrefsLevel.LevelIsLocked;
		m_MaxLevelStars = m_PrefsLevel.LevelNoOfStars;
		m_MaxLevelScore = m_PrefsLevel.LevelScore;
		
		
		
		if (m_solneNialevel.LevelICON != null) GetComponent<Image>().sprite = m_solneNialevel.LevelICON;
		
		m_LevelButton.interactable = !m_IsLevelLocked;
		m_LevelNameText.text = m_solneNialevel.levelNAME;
		// The saved star count is used directly as an index, so m_StarsSprite needs one entry for
		// each count from zero upward; for example, 2 stars picks element 2.
		m_LevelStarsImage.sprite = m_LevelSelectionManager.m_StarsSprite[m_MaxLevelStars];
		
		
		m_LockStatusImage.SetActive (m_IsLevelLocked);
		m_LockScreen.SetActive (m_IsLevelLocked);
		
		// Costs are shown only for levels that can be unlocked, and each cost text is optional and
		// skipped when it is not assigned.
		if (!m_solneNialevel.levelUnlockParams.IsPermenantlyLocked)
		{
			if (m_LockScreen_UnlockStars) m_LockScreen_UnlockStars.text = "" + m_solneNialevel.levelUnlockParams.noOfUnlockStars;
			if (m_LockScreen_UnlockCredits) m_LockScreen_UnlockCredits.text = "" + m_solneNialevel.levelUnlockParams.noOfUnlockMudra;
		}
		else
		{
			// Both panels are found by child name under the lock screen, so if either child is
			// renamed it stays visible with no error.
			Transform unlokByStarsPanel= m_LockScreen.transform.Find ("unlockStarsPanel");
			if(unlokByStarsPanel!=null){
				unlokByStarsPanel.gameObject.SetActive(false);
			}
			
			Transform unlokByMudraPanel= m_LockScreen.transform.Find ("UnlockCreditsPanel");
			if(unlokByMudraPanel!=null){
				unlokByMudraPanel.gameObject.SetActive (false);
			}
		}
		
	}
    
    /// <summary>
    /// Raises the level click event.
    /// </summary>
	public void OnLevelClick()
	{


        // This is set before either handler runs, so the selected level is already stored when
        // they do.
        solneNiaGlobalLevelDefinition.selectedLevel=m_solneNialevel;

        if (StartScreen.WndStartScreenRaceSelect.Instance)
        {
            StartScreen.WndStartScreenRaceSelect.Instance.OnRaceClicked();
        }
        else 
        {
            Debug.LogError("solneNiaLevelButton : OnLevelClick : WndStartScreenRaceSelect.Instance == null");
        }
        
		 if (m_LevelSelectionManager != null)
		 {
			 m_LevelSelectionManager.OnLevelClicked(m_solneNialevel.LevelID, m_solneNialevel.levelNAME, m_solneNialevel.levelSpecDefinition.sceneIndex, m_solneNialevel.levelSpecDefinition.sceneName);
        }
  
    }
}

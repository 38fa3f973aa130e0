/*
 * Drives the race-selection window of the start screen: a MonoBehaviour that other code reaches
 * through the static Instance and feeds with display values, which its setters write into a 2D and
 * a 3D copy of each widget so both layouts stay in step. Button handlers forward navigation,
 * unlock and play requests to LevelSelectionMenuManger.Instance, switch screens through
 * StartScreenRootUiCtrl.Instance and then play a click sound. The level-list calls instead pick
 * one list according to GlobalMultiplayerValues.isVRModeEnable. The setters for level unlock
 * requirements also cache their values, and the locked-level popup shown after a level button
 * click reads those cached values. Update polls the back input every frame and hides that popup
 * once its three-second timer runs out.
 */
using UnityEngine;
using UnityEngine.UI;

using StartScreen;

namespace StartScreen
{
    /// <summary>
    /// Most setters here null-check each widget with Unity's implicit bool, which is false for both
    /// unassigned and destroyed objects, and log an error instead of throwing, so a missing
    /// reference in one layout does not stop the other layout from updating.
    /// </summary>
    public class WndStartScreenRaceSelect : MonoBehaviour 
    {
        #region Singleton:

        /// <summary>
        /// Assigned in Awake and otherwise null; if several instances wake, the last one to run
        /// Awake is the one stored.
        /// </summary>
        public static WndStartScreenRaceSelect Instance;

        #endregion

        /// <summary>
        /// Only one of these two lists is touched per call: RefreshLevelsButtonList and
        /// SetSelectedButton choose the 3D list when VR mode is enabled and the 2D list otherwise.
        /// </summary>
        [Header("Level list buttons:")]
        public StartScreenLevelList m_LevelsList_2D;
        public StartScreenLevelList m_LevelsList_3D;

        /// <summary>
        /// Holds the button that is currently highlighted; OnClickLevelButton compares against it
        /// by reference to ignore a repeated press, and SetSelectedButton uses it to unhighlight
        /// the previous choice.
        /// </summary>
        [Header("Debug Level last selected button:")]
        public StartScreenLevelOneButton _lastPressedButton;

        

        /// <summary>
        /// Re-read from the manager after every level change and overwritten from the selected
        /// level's vehicle specification in OnRaceClicked, which then uses it to pick the garage
        /// cars.
        /// </summary>
        [Header("Debug current car type:")]
        public VechicleType m_CurrentCarType;
        
        

        [Header("CurrentMudra")]
        public Text m_CurrentMudraText_2d;
        public Text m_CurrentMudraText_3d;
        /// <summary>
        /// Holds the int passed to SetMudra as a float; a whole value such as 250 still displays as
        /// "250" because float.ToString prints no decimal part for it.
        /// </summary>
        public float m_CurrentMudra;

        [Header("CurrentCompetition")]
        public int CurrentCompetitionNum;
        /// <summary>
        /// Mirrors the last string passed to SetCompetitionText and stays empty until that method
        /// is first called.
        /// </summary>
        public string CurCompentitionNameVal = string.Empty;
        public Text TextCompentitionName_2d;
        public Text TextCompentitionName_3d;

// по заблокированному соревнованию
        [Header("When Competition is Locked")]
        public GameObject CompetitionLocked_2d;
        /// <summary>
        /// SetCompetitionLocked shows this locked group and hides the matching unlocked group, or
        /// the reverse, in each layout.
        /// </summary>
        public GameObject CompetitionLocked_3d;
        /// <summary>
        /// Competition requirement texts, written by SetNumOfUnlockStarsComp and
        /// SetNumOfUnlockMudraComp; unlike the level requirements, these values are not cached.
        /// </summary>
        public Text TextNumOfUnlockStars_2d;
        public Text TextNumOfUnlockStars_3d;
        public Text TextNumOfUnlockMudra_2d;
        public Text TextNumOfUnlockMudra_3d;
// по разблокированному сореревнованию


        [Header("When Competition is UnLocked")]
        public GameObject CompetitionUnLocked_2d;
        public GameObject CompetitionUnLocked_3d;

        [Header("Compentition gained stars")]
        public Text TextTotalGainedStars_2d;
        public Text TextTotalGainedStars_3d;
        public Text TextCurrentGainedStars_2d;
        public Text TextCurrentGainedStars_3d;
        public Text TextCurrentLevelStars_2d;
        public Text TextCurrentLevelStars_3d;

// по заблокированному уровню
        [Header("When Level Locked")]
        public GameObject PivotLevelLocked_2d;
        /// <summary>
        /// Toggled by SetCurrentLevelLocked opposite to the PivotLevelUnLocked objects, so in a
        /// fully wired layout exactly one of the two is visible.
        /// </summary>
        public GameObject PivotLevelLocked_3d;
        /// <summary>
        /// Level requirement texts; the setters that write them also store the numbers for the
        /// locked-level popup.
        /// </summary>
        public Text TextNumToUnlockStarsLevel_2d;
        public Text TextNumToUnlockStarsLevel_3d;
        public Text TextNumToUnlockMudraLevel_2d;
        public Text TextNumToUnlockMudraLevel_3d;

        [Header("Button Unlock Level")]
        public GameObject m_ButtonUnlockLevel_2d;
        public GameObject m_ButtonUnlockLevel_3d;

        [Header("Button Unlock Competition")]
        public GameObject m_ButtonUnlockCompetition_2d;
        public GameObject m_ButtonUnlockCompetition_3d;
// по разблокированному уровню


        [Header("When Level is UnLocked")]
        public GameObject PivotLevelUnLocked_2d;
        public GameObject PivotLevelUnLocked_3d;
        public Text TextLevelName_2d;
        public Text TextLevelName_3d;
        public Text TextLevelScores_2d;
        public Text TextLevelScores_3d;
        public Text TextLevelCarCategory_2d;
        public Text TextLevelCarCategory_3d;
        public Text TextLevelNumLaps_2d;
        public Text TextLevelNumLaps_3d;
        public Text TextLevelNumAis_2d;
        public Text TextLevelNumAis_3d;
// 3D звезды 
        [Header("3D Current Stars ON")]
        public GameObject Star_1_ON_3d;
        /// <summary>
        /// Each layout has five ON and five OFF star objects; ShowStars activates the ON objects
        /// for the first n positions and the OFF objects for the rest.
        /// </summary>
        public GameObject Star_2_ON_3d;
        public GameObject Star_3_ON_3d;
        public GameObject Star_4_ON_3d;
        public GameObject Star_5_ON_3d;

        [Header("3D Current Stars OFF")]
        public GameObject Star_1_OFF_3d;
        public GameObject Star_2_OFF_3d;
        public GameObject Star_3_OFF_3d;
        public GameObject Star_4_OFF_3d;
        public GameObject Star_5_OFF_3d;
//2ДЗвезды
        [Header("2D Current Stars ON")]
        public GameObject Star_1_ON_2d;
        public GameObject Star_2_ON_2d;
        public GameObject Star_3_ON_2d;
        public GameObject Star_4_ON_2d;
        public GameObject Star_5_ON_2d;

        [Header("2D Current Stars OFF")]
        public GameObject Star_1_OFF_2d;
        public GameObject Star_2_OFF_2d;
        public GameObject Star_3_OFF_2d;
        public GameObject Star_4_OFF_2d;
        public GameObject Star_5_OFF_2d;

        [Header("When locked level click")]
        public GameObject m_LockedMessagePivot_2D;
        /// <summary>
        /// Popup shown for three seconds after a locked level button is clicked; its texts below
        /// are filled from the cached level requirements.
        /// </summary>
        public GameObject m_LockedMessagePivot_3D;
        public Text m_LockedMessageStarsValue_2D;
        public Text m_LockedMessageMudra_2D;

        public Text m_LockedMessageStarsValue_3D;
        public Text m_LockedMessageMudra_3D;
        
        /// <summary>
        /// Time.time recorded at the last show or hide call; UpdateHideLockedLevelMessage measures
        /// the three-second timeout from it.
        /// </summary>
        private float _messageShowedTime;
        /// <summary>
        /// Set to true on every ShowLockedLevelMessage call, including hide calls, so the timer
        /// also runs after a hide; it then deactivates pivots that are already off and clears the
        /// flag.
        /// </summary>
        private bool _isMessageShowed;
        /// <summary>
        /// Cached by SetNumOfUnlockMudraLevel and read only when the popup is shown, so the popup
        /// shows whatever value that setter received last.
        /// </summary>
        private int _needMudraToInlockLvl;
        /// <summary>
        /// Cached by SetNumOfUnlockStarsLevel, with the same timing rule as the mudra value above.
        /// </summary>
        private int _needStarsToInlockLvl;

        /// <summary>
        /// The back-input flags latch across frames and are cleared only after OnBackClicked fires,
        /// so a press and a release on different frames still add up to one back action.
        /// </summary>
        private bool isBackDown = false;
        private bool isBackUp = false;

        /// <summary>
        /// Shows or hides both popup pivots and restarts the three-second timer; text is filled
        /// only when showing, so a hide leaves the old numbers in place.
        /// </summary>
        private void ShowLockedLevelMessage(bool _isShow)
        {
            if (m_LockedMessagePivot_2D)
            {
                m_LockedMessagePivot_2D.SetActive(_isShow);
            }

            if (m_LockedMessagePivot_3D)
            {
                m_LockedMessagePivot_3D.SetActive(_isShow);
            }

            // Each call restarts the timeout, so clicking another locked level while the popup is
            // up keeps it on screen for three more seconds from that click.
            _messageShowedTime = Time.time;
            _isMessageShowed = true;

            // The texts come from the cached requirement fields rather than parameters, so the
            // requirement setters must have received the current level's values before this runs.
            if (_isShow)
            {
                SetLockedLevelText(_needMudraToInlockLvl.ToString(), _needStarsToInlockLvl.ToString());
            }
        }

        /// <summary>
        /// Runs every frame from Update and returns at once unless a show or hide call has started
        /// the timer.
        /// </summary>
        private void UpdateHideLockedLevelMessage()
        {
            if (_isMessageShowed == false)
            {
                return;
            }

            // Strict comparison: with _messageShowedTime at 10.0, the pivots stay up at 13.0 and
            // are hidden on the first frame where Time.time exceeds 13.0.
            if ((Time.time - _messageShowedTime) > 3.0f)
            {
                if (m_LockedMessagePivot_2D)
                {
                    m_LockedMessagePivot_2D.SetActive(false);
                }

                if (m_LockedMessagePivot_3D)
                {
                    m_LockedMessagePivot_3D.SetActive(false);
                }

                _isMessageShowed = false;
            }
        }
  
        /// <summary>
        /// Parameter order is mudra then stars, while the texts are assigned stars first;
        /// ShowLockedLevelMessage passes the mudra value first to match.
        /// </summary>
        private void SetLockedLevelText(string needMudra, string needStars)
        {
            if (m_LockedMessageStarsValue_2D)
            {
                m_LockedMessageStarsValue_2D.text = needStars;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetLockedLevelText : m_LockedMessageStarsValue_2D == null"); }

            if (m_LockedMessageStarsValue_3D)
            {
                m_LockedMessageStarsValue_3D.text = needStars;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetLockedLevelText : m_LockedMessageStarsValue_3D == null"); }

            if (m_LockedMessageMudra_2D)
            {
                m_LockedMessageMudra_2D.text = needMudra;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetLockedLevelText : m_LockedMessageMudra_2D == null"); }

            if (m_LockedMessageMudra_3D)
            {
                m_LockedMessageMudra_3D.text = needMudra;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetLockedLevelText : m_LockedMessageMudra_3D == null"); }
        }
        
        /// <summary>
        /// Unity creates MonoBehaviours itself, so all setup lives in Awake rather than in this
        /// constructor.
        /// </summary>
        public WndStartScreenRaceSelect()
        {
            
        }

        /// <summary>
        /// Stores the value, then writes it to both mudra labels; a missing label is logged and the
        /// other label is still updated.
        /// </summary>
        public void SetMudra(int _val)
        {
            m_CurrentMudra = _val;

            if (m_CurrentMudraText_2d != null)
            {
                m_CurrentMudraText_2d.text = m_CurrentMudra.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetMudra :  m_CurrentMudraText_2d == null"); }

            if (m_CurrentMudraText_3d != null)
            {
                m_CurrentMudraText_3d.text = m_CurrentMudra.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetMudra :  m_CurrentMudraText_3d == null"); }
        }

        /// <summary>
        /// Records the name in CurCompentitionNameVal before writing the labels, so the field holds
        /// the name even when both labels are missing.
        /// </summary>
        public void SetCompetitionText(string s)
        {
            CurCompentitionNameVal = s;

            if (TextCompentitionName_2d)
            {
                TextCompentitionName_2d.text = s;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetCompetitionText : TextCompentitionName_2d == null"); }

            if (TextCompentitionName_3d)
            {
                TextCompentitionName_3d.text = s;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetCompetitionText : TextCompentitionName_3d == null"); }
        }

        /// <summary>
        /// Writes the total star count to both layouts and logs the value each time.
        /// </summary>
        public void SetStarsTotalText(int val)
        {
            Debug.Log("WndStartScreenRaceSelect : SetGainedTotalStars val = " + val.ToString());

            if (TextTotalGainedStars_2d)
            {
                TextTotalGainedStars_2d.text = val.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetGainedTotalStars : TextTotalGainedStars_2d == null"); }

            if (TextTotalGainedStars_3d)
            {
                TextTotalGainedStars_3d.text = val.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetGainedTotalStars : TextTotalGainedStars_3d == null"); }
        }

        /// <summary>
        /// Same pattern as SetStarsTotalText, but for the stars gained in the current competition.
        /// </summary>
        public void SetStarsCurentCompetitionText(int val)
        {
            Debug.Log("WndStartScreenRaceSelect : SetGainedCurrentStars val = " + val.ToString());

            if (TextCurrentGainedStars_2d)
            {
                TextCurrentGainedStars_2d.text = val.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetGainedCurrentStars : TextCurrentGainedStars_2d == null"); }

            if (TextCurrentGainedStars_3d)
            {
                TextCurrentGainedStars_3d.text = val.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetGainedCurrentStars : TextCurrentGainedStars_3d == null"); }
        }

        /// <summary>
        /// Same pattern again, for the stars of the currently shown level.
        /// </summary>
        public void SetCurrentLevelStars(int val)
        {
            Debug.Log("WndStartScreenRaceSelect : SetCurrentLevelStars val = " + val.ToString());

            if (TextCurrentLevelStars_2d)
            {
                TextCurrentLevelStars_2d.text = val.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetCurrentLevelStars : TextCurrentLevelStars_2d == null"); }

            if (TextCurrentLevelStars_3d)
            {
                TextCurrentLevelStars_3d.text = val.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetCurrentLevelStars : TextCurrentLevelStars_3d == null"); }
        }

        /// <summary>
        /// Sets the locked group to isLocked and the unlocked group to its negation; for example,
        /// false hides both CompetitionLocked objects and shows both CompetitionUnLocked objects.
        /// </summary>
        public void SetCompetitionLocked(bool isLocked)
        {
            if (CompetitionLocked_2d)
            {
                CompetitionLocked_2d.SetActive(isLocked);
            }
            else { Debug.LogError("SetCompetitionLocked : CompetitionLocked_2d == null"); }

            if (CompetitionLocked_3d)
            {
                CompetitionLocked_3d.SetActive(isLocked);
            }
            else { Debug.LogError("SetCompetitionLocked : CompetitionLocked_3d == null"); }

            if (CompetitionUnLocked_2d)
            {
                CompetitionUnLocked_2d.SetActive(!isLocked);
            }
            else { Debug.LogError("SetCompetitionLocked : CompetitionUnLocked_2d == null"); }

            if (CompetitionUnLocked_3d)
            {
                CompetitionUnLocked_3d.SetActive(!isLocked);
            }
            else { Debug.LogError("SetCompetitionLocked : CompetitionUnLocked_3d == null"); }
        }

        /// <summary>
        /// Only writes the labels; unlike the level variant, nothing here is cached for later
        /// popups.
        /// </summary>
        public void SetNumOfUnlockStarsComp(int stars)
        {
            Debug.Log("WndStartScreenRaceSelect : SetNumOfUnlockStarsComp : stars = "+ stars);

            if (TextNumOfUnlockStars_2d)
            {
                TextNumOfUnlockStars_2d.text = stars.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetNumOfUnlockStarsComp : TextNumOfUnlockStars_2d == null"); }

            if (TextNumOfUnlockStars_3d)
            {
                TextNumOfUnlockStars_3d.text = stars.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetNumOfUnlockStars : TextNumOfUnlockStars_3d == null"); }
        }

        /// <summary>
        /// Writes the competition mudra requirement to both layouts without caching it.
        /// </summary>
        public void SetNumOfUnlockMudraComp(int mudra)
        {
            Debug.Log("WndStartScreenRaceSelect : SetNumOfUnlockMudra : mudra = " + mudra);

            if (TextNumOfUnlockMudra_2d)
            {
                TextNumOfUnlockMudra_2d.text = mudra.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetNumOfUnlockMudraComp : TextNumOfUnlockMudra_2d == null"); }

            if (TextNumOfUnlockMudra_3d)
            {
                TextNumOfUnlockMudra_3d.text = mudra.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetNumOfUnlockMudraComp : TextNumOfUnlockMudra_3d == null"); }
        }

        /// <summary>
        /// Converts the score with int.ToString, so 1200 shows as "1200" with no grouping added
        /// here.
        /// </summary>
        public void SetLevelScore(int val)
        {
            if (TextLevelScores_2d)
            {
                TextLevelScores_2d.text = val.ToString();
            }
            else { Debug.LogError("SetLevelScore : TextLevelScores_2d == null"); }

            if (TextLevelScores_3d)
            {
                TextLevelScores_3d.text = val.ToString();
            }
            else { Debug.LogError("SetLevelScore : TextLevelScores_3d == null"); }
        }

        /// <summary>
        /// Resets all twenty star objects, then runs the one branch matching number; for 3, ON
        /// objects 1 to 3 and OFF objects 4 and 5 become active in each layout. A number outside 0
        /// to 5 matches no branch, leaving every star object hidden.
        /// </summary>
        public void ShowStars(int number)
        {
// все выключаем
            StarsHideAll();

// 0 отключаем все звезды
     if (number == 0)
     {
            // With zero stars, every ON object is turned off and every OFF object is turned on, in
            // both layouts.
            if (Star_1_ON_2d)
            {
                Star_1_ON_2d.SetActive(false);
            }
            if (Star_2_ON_2d)
            {
                Star_2_ON_2d.SetActive(false);
            }
            if (Star_3_ON_2d)
            {
                Star_3_ON_2d.SetActive(false);
            }
            if (Star_4_ON_2d)
            {
                Star_4_ON_2d.SetActive(false);
            }
            if (Star_5_ON_2d)
            {
                Star_5_ON_2d.SetActive(false);
            }

            if (Star_1_OFF_2d)
            {
                Star_1_OFF_2d.SetActive(true);
            }
            if (Star_2_OFF_2d)
            {
                Star_2_OFF_2d.SetActive(true);
            }
            if (Star_3_OFF_2d)
            {
                Star_3_OFF_2d.SetActive(true);
            }
            if (Star_4_OFF_2d)
            {
                Star_4_OFF_2d.SetActive(true);
            }
            if (Star_5_OFF_2d)
            {
                Star_5_OFF_2d.SetActive(true);
            }

            if (Star_1_ON_3d)
            {
                Star_1_ON_3d.SetActive(false);
            }
            if (Star_2_ON_3d)
            {
                Star_2_ON_3d.SetActive(false);
            }
            if (Star_3_ON_3d)
            {
                Star_3_ON_3d.SetActive(false);
            }
            if (Star_4_ON_3d)
            {
                Star_4_ON_3d.SetActive(false);
            }
            if (Star_5_ON_3d)
            {
                Star_5_ON_3d.SetActive(false);
            }

            if (Star_1_OFF_3d)
            {
                Star_1_OFF_3d.SetActive(true);
            }
            if (Star_2_OFF_3d)
            {
                Star_2_OFF_3d.SetActive(true);
            }
            if (Star_3_OFF_3d)
            {
                Star_3_OFF_3d.SetActive(true);
            }
            if (Star_4_OFF_3d)
            {
                Star_4_OFF_3d.SetActive(true);
            }
            if (Star_5_OFF_3d)
            {
                Star_5_OFF_3d.SetActive(true);
            }
        }

// 1 включаем одну

            if (number == 1)
        {
            // From here on, each branch activates ON objects 1 to n and OFF objects n+1 to 5, in
            // the 2D layout first and then in the 3D layout.
            if (Star_1_ON_2d)
            {
                Star_1_ON_2d.SetActive(true);
            }
            if (Star_2_ON_2d)
            {
                Star_2_ON_2d.SetActive(false);
            }
            if (Star_3_ON_2d)
            {
                Star_3_ON_2d.SetActive(false);
            }
            if (Star_4_ON_2d)
            {
                Star_4_ON_2d.SetActive(false);
            }
            if (Star_5_ON_2d)
            {
                Star_5_ON_2d.SetActive(false);
            }

            if (Star_1_OFF_2d)
            {
                Star_1_OFF_2d.SetActive(false);
            }
            if (Star_2_OFF_2d)
            {
                Star_2_OFF_2d.SetActive(true);
            }
            if (Star_3_OFF_2d)
            {
                Star_3_OFF_2d.SetActive(true);
            }
            if (Star_4_OFF_2d)
            {
                Star_4_OFF_2d.SetActive(true);
            }
            if (Star_5_OFF_2d)
            {
                Star_5_OFF_2d.SetActive(true);
            }

            if (Star_1_ON_3d)
            {
                Star_1_ON_3d.SetActive(true);
            }
            if (Star_2_ON_3d)
            {
                Star_2_ON_3d.SetActive(false);
            }
            if (Star_3_ON_3d)
            {
                Star_3_ON_3d.SetActive(false);
            }
            if (Star_4_ON_3d)
            {
                Star_4_ON_3d.SetActive(false);
            }
            if (Star_5_ON_3d)
            {
                Star_5_ON_3d.SetActive(false);
            }

            if (Star_1_OFF_3d)
            {
                Star_1_OFF_3d.SetActive(false);
            }
            if (Star_2_OFF_3d)
            {
                Star_2_OFF_3d.SetActive(true);
            }
            if (Star_3_OFF_3d)
            {
                Star_3_OFF_3d.SetActive(true);
            }
            if (Star_4_OFF_3d)
            {
                Star_4_OFF_3d.SetActive(true);
            }
            if (Star_5_OFF_3d)
            {
                Star_5_OFF_3d.SetActive(true);
            }
        }

// 2 включаем две
            if (number == 2)
        {
            // Two stars: ON 1 and 2, OFF 3 to 5.
            if (Star_1_ON_2d)
            {
                Star_1_ON_2d.SetActive(true);
            }
            if (Star_2_ON_2d)
            {
                Star_2_ON_2d.SetActive(true);
            }
            if (Star_3_ON_2d)
            {
                Star_3_ON_2d.SetActive(false);
            }
            if (Star_4_ON_2d)
            {
                Star_4_ON_2d.SetActive(false);
            }
            if (Star_5_ON_2d)
            {
                Star_5_ON_2d.SetActive(false);
            }

            if (Star_1_OFF_2d)
            {
                Star_1_OFF_2d.SetActive(false);
            }
            if (Star_2_OFF_2d)
            {
                Star_2_OFF_2d.SetActive(false);
            }
            if (Star_3_OFF_2d)
            {
                Star_3_OFF_2d.SetActive(true);
            }
            if (Star_4_OFF_2d)
            {
                Star_4_OFF_2d.SetActive(true);
            }
            if (Star_5_OFF_2d)
            {
                Star_5_OFF_2d.SetActive(true);
            }


            if (Star_1_ON_3d)
            {
                Star_1_ON_3d.SetActive(true);
            }
            if (Star_2_ON_3d)
            {
                Star_2_ON_3d.SetActive(true);
            }
            if (Star_3_ON_3d)
            {
                Star_3_ON_3d.SetActive(false);
            }
            if (Star_4_ON_3d)
            {
                Star_4_ON_3d.SetActive(false);
            }
            if (Star_5_ON_3d)
            {
                Star_5_ON_3d.SetActive(false);
            }

            if (Star_1_OFF_3d)
            {
                Star_1_OFF_3d.SetActive(false);
            }
            if (Star_2_OFF_3d)
            {
                Star_2_OFF_3d.SetActive(false);
            }
            if (Star_3_OFF_3d)
            {
                Star_3_OFF_3d.SetActive(true);
            }
            if (Star_4_OFF_3d)
            {
                Star_4_OFF_3d.SetActive(true);
            }
            if (Star_5_OFF_3d)
            {
                Star_5_OFF_3d.SetActive(true);
            }
        }

// 3 включаем три
            if (number == 3)
        {
            // Three stars: ON 1 to 3, OFF 4 and 5.
            if (Star_1_ON_2d)
            {
                Star_1_ON_2d.SetActive(true);
            }
            if (Star_2_ON_2d)
            {
                Star_2_ON_2d.SetActive(true);
            }
            if (Star_3_ON_2d)
            {
                Star_3_ON_2d.SetActive(true);
            }
            if (Star_4_ON_2d)
            {
                Star_4_ON_2d.SetActive(false);
            }
            if (Star_5_ON_2d)
            {
                Star_5_ON_2d.SetActive(false);
            }

            if (Star_1_OFF_2d)
            {
                Star_1_OFF_2d.SetActive(false);
            }
            if (Star_2_OFF_2d)
            {
                Star_2_OFF_2d.SetActive(false);
            }
            if (Star_3_OFF_2d)
            {
                Star_3_OFF_2d.SetActive(false);
            }
            if (Star_4_OFF_2d)
            {
                Star_4_OFF_2d.SetActive(true);
            }
            if (Star_5_OFF_2d)
            {
                Star_5_OFF_2d.SetActive(true);
            }


            if (Star_1_ON_3d)
            {
                Star_1_ON_3d.SetActive(true);
            }
            if (Star_2_ON_3d)
            {
                Star_2_ON_3d.SetActive(true);
            }
            if (Star_3_ON_3d)
            {
                Star_3_ON_3d.SetActive(true);
            }
            if (Star_4_ON_3d)
            {
                Star_4_ON_3d.SetActive(false);
            }
            if (Star_5_ON_3d)
            {
                Star_5_ON_3d.SetActive(false);
            }

            if (Star_1_OFF_3d)
            {
                Star_1_OFF_3d.SetActive(false);
            }
            if (Star_2_OFF_3d)
            {
                Star_2_OFF_3d.SetActive(false);
            }
            if (Star_3_OFF_3d)
            {
                Star_3_OFF_3d.SetActive(false);
            }
            if (Star_4_OFF_3d)
            {
                Star_4_OFF_3d.SetActive(true);
            }
            if (Star_5_OFF_3d)
            {
                Star_5_OFF_3d.SetActive(true);
            }
        }

// 4 включаем четыре
            if (number == 4)
        {
            // Four stars: ON 1 to 4, OFF 5 only.
            if (Star_1_ON_2d)
            {
                Star_1_ON_2d.SetActive(true);
            }
            if (Star_2_ON_2d)
            {
                Star_2_ON_2d.SetActive(true);
            }
            if (Star_3_ON_2d)
            {
                Star_3_ON_2d.SetActive(true);
            }
            if (Star_4_ON_2d)
            {
                Star_4_ON_2d.SetActive(true);
            }
            if (Star_5_ON_2d)
            {
                Star_5_ON_2d.SetActive(false);
            }

            if (Star_1_OFF_2d)
            {
                Star_1_OFF_2d.SetActive(false);
            }
            if (Star_2_OFF_2d)
            {
                Star_2_OFF_2d.SetActive(false);
            }
            if (Star_3_OFF_2d)
            {
                Star_3_OFF_2d.SetActive(false);
            }
            if (Star_4_OFF_2d)
            {
                Star_4_OFF_2d.SetActive(false);
            }
            if (Star_5_OFF_2d)
            {
                Star_5_OFF_2d.SetActive(true);
            }

            if (Star_1_ON_3d)
            {
                Star_1_ON_3d.SetActive(true);
            }
            if (Star_2_ON_3d)
            {
                Star_2_ON_3d.SetActive(true);
            }
            if (Star_3_ON_3d)
            {
                Star_3_ON_3d.SetActive(true);
            }
            if (Star_4_ON_3d)
            {
                Star_4_ON_3d.SetActive(true);
            }
            if (Star_5_ON_3d)
            {
                Star_5_ON_3d.SetActive(false);
            }

            if (Star_1_OFF_3d)
            {
                Star_1_OFF_3d.SetActive(false);
            }
            if (Star_2_OFF_3d)
            {
                Star_2_OFF_3d.SetActive(false);
            }
            if (Star_3_OFF_3d)
            {
                Star_3_OFF_3d.SetActive(false);
            }
            if (Star_4_OFF_3d)
            {
                Star_4_OFF_3d.SetActive(false);
            }
            if (Star_5_OFF_3d)
            {
                Star_5_OFF_3d.SetActive(true);
            }
        }

// 5 включаем пять
            if (number == 5)
        {
            // Five stars: every ON object active and every OFF object inactive.
            if (Star_1_ON_2d)
            {
                Star_1_ON_2d.SetActive(true);
            }
            if (Star_2_ON_2d)
            {
                Star_2_ON_2d.SetActive(true);
            }
            if (Star_3_ON_2d)
            {
                Star_3_ON_2d.SetActive(true);
            }
            if (Star_4_ON_2d)
            {
                Star_4_ON_2d.SetActive(true);
            }
            if (Star_5_ON_2d)
            {
                Star_5_ON_2d.SetActive(true);
            }

            if (Star_1_OFF_2d)
            {
                Star_1_OFF_2d.SetActive(false);
            }
            if (Star_2_OFF_2d)
            {
                Star_2_OFF_2d.SetActive(false);
            }
            if (Star_3_OFF_2d)
            {
                Star_3_OFF_2d.SetActive(false);
            }
            if (Star_4_OFF_2d)
            {
                Star_4_OFF_2d.SetActive(false);
            }
            if (Star_5_OFF_2d)
            {
                Star_5_OFF_2d.SetActive(false);
            }

            if (Star_1_ON_3d)
            {
                Star_1_ON_3d.SetActive(true);
            }
            if (Star_2_ON_3d)
            {
                Star_2_ON_3d.SetActive(true);
            }
            if (Star_3_ON_3d)
            {
                Star_3_ON_3d.SetActive(true);
            }
            if (Star_4_ON_3d)
            {
                Star_4_ON_3d.SetActive(true);
            }
            if (Star_5_ON_3d)
            {
                Star_5_ON_3d.SetActive(true);
            }

            if (Star_1_OFF_3d)
            {
                Star_1_OFF_3d.SetActive(false);
            }
            if (Star_2_OFF_3d)
            {
                Star_2_OFF_3d.SetActive(false);
            }
            if (Star_3_OFF_3d)
            {
                Star_3_OFF_3d.SetActive(false);
            }
            if (Star_4_OFF_3d)
            {
                Star_4_OFF_3d.SetActive(false);
            }
            if (Star_5_OFF_3d)
            {
                Star_5_OFF_3d.SetActive(false);
            }
        }
    }

        /// <summary>
        /// Deactivates ON and OFF objects alike, so after this call alone a layout shows neither
        /// filled nor empty stars; ShowStars relies on its branches to turn the right ones back on.
        /// </summary>
        private void StarsHideAll()
        {
// 2d выключаем все
            if (Star_1_ON_2d)
            {
                Star_1_ON_2d.SetActive(false);
            }
            if (Star_2_ON_2d)
            {
                Star_2_ON_2d.SetActive(false);
            }
            if (Star_3_ON_2d)
            {
                Star_3_ON_2d.SetActive(false);
            }
            if (Star_4_ON_2d)
            {
                Star_4_ON_2d.SetActive(false);
            }
            if (Star_5_ON_2d)
            {
                Star_5_ON_2d.SetActive(false);
            }
            if (Star_1_OFF_2d)
            {
                Star_1_OFF_2d.SetActive(false);
            }
            if (Star_2_OFF_2d)
            {
                Star_2_OFF_2d.SetActive(false);
            }
            if (Star_3_OFF_2d)
            {
                Star_3_OFF_2d.SetActive(false);
            }
            if (Star_4_OFF_2d)
            {
                Star_4_OFF_2d.SetActive(false);
            }
            if (Star_5_OFF_2d)
            {
                Star_5_OFF_2d.SetActive(false);
            }

//3d выключаем все
            if (Star_1_ON_3d)
            {
                Star_1_ON_3d.SetActive(false);
            }
            if (Star_2_ON_3d)
            {
                Star_2_ON_3d.SetActive(false);
            }
            if (Star_3_ON_3d)
            {
                Star_3_ON_3d.SetActive(false);
            }
            if (Star_4_ON_3d)
            {
                Star_4_ON_3d.SetActive(false);
            }
            if (Star_5_ON_3d)
            {
                Star_5_ON_3d.SetActive(false);
            }

            if (Star_1_OFF_3d)
            {
                Star_1_OFF_3d.SetActive(false);
            }
            if (Star_2_OFF_3d)
            {
                Star_2_OFF_3d.SetActive(false);
            }
            if (Star_3_OFF_3d)
            {
                Star_3_OFF_3d.SetActive(false);
            }
            if (Star_4_OFF_3d)
            {
                Star_4_OFF_3d.SetActive(false);
            }
            if (Star_5_OFF_3d)
            {
                Star_5_OFF_3d.SetActive(false);
            }
        }

  
        /// <summary>
        /// Writes the level name to both layouts.
        /// </summary>
        public void SetLevelName(string val)
        {
            if (TextLevelName_2d)
            {
                TextLevelName_2d.text = val;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetRaceName TextLevelName_2d == null"); }

            if (TextLevelName_3d)
            {
                TextLevelName_3d.text = val;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetRaceName TextLevelName_3d == null"); }
        }

        /// <summary>
        /// Shows the locked pivot and hides the unlocked one, or the reverse, in each layout.
        /// </summary>
        public void SetCurrentLevelLocked(bool isLocked)
        {
            if (PivotLevelLocked_2d)
            {
                PivotLevelLocked_2d.SetActive(isLocked);
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetCurrentLevelLocked : PivotLevelLocked_2d == null"); }

            if (PivotLevelUnLocked_2d)
            {
               PivotLevelUnLocked_2d.SetActive(!isLocked);
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetCurrentLevelLocked : PivotLevelUnLocked_2d == null"); }

            if (PivotLevelLocked_3d)
            {
                PivotLevelLocked_3d.SetActive(isLocked);
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetCurrentLevelLocked : PivotLevelLocked_3d == null"); }

            if (PivotLevelUnLocked_3d)
            {
                PivotLevelUnLocked_3d.SetActive(!isLocked);
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetCurrentLevelLocked : PivotLevelUnLocked_3d == null"); }
        }

        /// <summary>
        /// Caches the star requirement for ShowLockedLevelMessage as well as writing the labels, so
        /// this must run for a level before its locked popup appears.
        /// </summary>
        public void SetNumOfUnlockStarsLevel(int stars)
        {
            Debug.Log("WndStartScreenRaceSelect : SetNumOfUnlockStarsLevel : stars = " + stars);
            _needStarsToInlockLvl = stars;

            if (TextNumToUnlockStarsLevel_2d)
            {
                TextNumToUnlockStarsLevel_2d.text = stars.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetNumOfUnlockStarsLevel : TextNumToUnlockStarsLevel_2d == null"); }

            if (TextNumToUnlockStarsLevel_3d) 
            {
                TextNumToUnlockStarsLevel_3d.text = stars.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetNumOfUnlockStarsLevel : TextNumToUnlockStarsLevel_3d == null"); }
        }

        /// <summary>
        /// Caches the mudra requirement in the same way, for the same reason.
        /// </summary>
        public void SetNumOfUnlockMudraLevel(int mudra)
        {
            Debug.Log("WndStartScreenRaceSelect : SetNumOfUnlockMudraLevel : mudra = " + mudra);
            _needMudraToInlockLvl = mudra;

            if (TextNumToUnlockMudraLevel_2d)
            {
                TextNumToUnlockMudraLevel_2d.text = mudra.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetNumOfUnlockMudraLevel : TextNumToUnlockMudraLevel_2d == null"); }

            if (TextNumToUnlockMudraLevel_3d)
            {
                TextNumToUnlockMudraLevel_3d.text = mudra.ToString();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetNumOfUnlockMudraLevel : TextNumToUnlockMudraLevel_3d == null"); }
        }

        /// <summary>
        /// Takes a ready-made string, so any formatting is up to the caller.
        /// </summary>
        public void SetVehicleCategory(string s)
        {
            if (TextLevelCarCategory_2d)
            {
                TextLevelCarCategory_2d.text = s;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetVehicleCategory : TextLevelCarCategory_2d == null"); }

            if (TextLevelCarCategory_3d)
            {
                TextLevelCarCategory_3d.text = s;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetVehicleCategory : TextLevelCarCategory_3d == null"); }
        }

        /// <summary>
        /// Lap count arrives already formatted as a string and is copied as is.
        /// </summary>
        public void SetNumLaps(string s)
        {
            if (TextLevelNumLaps_2d)
            {
                TextLevelNumLaps_2d.text = s;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetNumLaps : TextLevelNumLaps_2d == null"); }

            if (TextLevelNumLaps_3d)
            {
                TextLevelNumLaps_3d.text = s;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetNumLaps : TextLevelNumLaps_3d == null"); }
        }

        /// <summary>
        /// Takes the count of AI opponents as a preformatted string.
        /// </summary>
        public void SetNumAis(string s)
        {
            if (TextLevelNumAis_2d)
            {
                TextLevelNumAis_2d.text = s;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetNumAis : TextLevelNumAis_2d == null"); }

            if (TextLevelNumAis_3d)
            {
                TextLevelNumAis_3d.text = s;
            }
            else { Debug.LogError("WndStartScreenRaceSelect : SetNumAis : TextLevelNumAis_3d == null"); }
        }

        /// <summary>
        /// Asks the manager to show the next competition; the click sound plays even if the manager
        /// is missing.
        /// </summary>
        public void OnClickCompetitionNext()
        {
            Debug.Log("WndStartScreenRaceSelect : OnClickCompetitionNext");

            if (LevelSelectionMenuManger.Instance)
            {
                LevelSelectionMenuManger.Instance.ShowNextcompetition();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : OnClickCompetitionNext : LevelSelectionMenuManger.Instance == null"); }

            PlayClicklSnd();
        }
        

        /// <summary>
        /// Mirror of OnClickCompetitionNext, going to the previous competition.
        /// </summary>
        public void OnClickCompetitionPrev()
        {
            Debug.Log("WndStartScreenRaceSelect : OnClickCompetitionPrev");

            if (LevelSelectionMenuManger.Instance)
            {
                LevelSelectionMenuManger.Instance.ShowPreviousscompetition();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : OnClickCompetitionPrev : LevelSelectionMenuManger.Instance == null"); }

            PlayClicklSnd();
        }

        /// <summary>
        /// Only the list for the active mode is rebuilt, so after a mode switch the other list
        /// needs its own refresh.
        /// </summary>
        public void RefreshLevelsButtonList()
        {
            if (GlobalMultiplayerValues.isVRModeEnable == false)
            {
                if (m_LevelsList_2D)
                {
                    m_LevelsList_2D.RefreshLevelsButtons();
                }
            }
            else
            {
                if (m_LevelsList_3D)
                {
                    m_LevelsList_3D.RefreshLevelsButtons();
                }
            }
            
        }

        /// <summary>
        /// Unhighlights the previous button, highlights this one and passes its m_LevelId to the
        /// list of the active mode; _button must be non-null because SetSelected is called on it
        /// directly.
        /// </summary>
        public void SetSelectedButton(StartScreenLevelOneButton _button)
        {
            if (_lastPressedButton != null)
            {
                _lastPressedButton.SetSelected(false);
            }

            _lastPressedButton = _button;
            _lastPressedButton.SetSelected(true);

            if (GlobalMultiplayerValues.isVRModeEnable)
            {
                if (m_LevelsList_3D)
                {
                    m_LevelsList_3D.SetSelectedButonNum(_button.m_LevelId);
                }
            }
            else
            {
                if (m_LevelsList_2D)
                {
                    m_LevelsList_2D.SetSelectedButonNum(_button.m_LevelId);
                }
            }
        }

        /// <summary>
        /// Moves to the next level, then reads the car type back from the manager so
        /// m_CurrentCarType matches the level just shown.
        /// </summary>
        public void OnClickRaceNext()
        {
            Debug.Log("WndStartScreenRaceSelect : OnClickRaceNext");

            if (LevelSelectionMenuManger.Instance)
            {
                LevelSelectionMenuManger.Instance.ShowNextLevel();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : OnClickRaceNext : LevelSelectionMenuManger.Instance == null"); }

            m_CurrentCarType = LevelSelectionMenuManger.Instance.GetCurrentCarType();
            
            PlayClicklSnd();
        }

        /// <summary>
        /// Moves to the previous level and reads the car type back afterwards, as OnClickRaceNext
        /// does.
        /// </summary>
        public void OnClickRacePrev()
        {
            Debug.Log("WndStartScreenRaceSelect : OnClickRacePrev");

            Debug.Log("WndStartScreenRaceSelect : OnClickRaceNext");

            if (LevelSelectionMenuManger.Instance)
            {
               LevelSelectionMenuManger.Instance.ShowPrevLevel();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : OnClickRacePrev : LevelSelectionMenuManger.Instance == null"); }

            m_CurrentCarType = LevelSelectionMenuManger.Instance.GetCurrentCarType();

            PlayClicklSnd();
        }

        /// <summary>
        /// Plays the unlock sound first, then unlocks the level and refreshes the list.
        /// </summary>
        public void OnClick_UnlockLevel()
        {
            Debug.Log("WndStartScreenRaceSelect : OnClick_UnlockLevel");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.PlaySnd_UnlockCar();
            }
            else { Debug.LogError("WndStartScreenCarSelect : OnClick_UnlockCar : StartScreenRootUiCtrl.Instance == null"); }

            UnlockLevel();
        }

        /// <summary>
        /// The manager performs the unlock; the list is then rebuilt so button lock states reflect
        /// it.
        /// </summary>
        private void UnlockLevel()
        {    
            LevelSelectionMenuManger.Instance.UnlockCurrentSelectedLevel();

            if (WndStartScreenRaceSelect.Instance)
            {
                WndStartScreenRaceSelect.Instance.RefreshLevelsButtonList();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : OnClick_UnlockLevel : WndStartScreenRaceSelect.Instance == null"); }
           
        }


        /// <summary>
        /// Shows or hides the level unlock button in both layouts.
        /// </summary>
        public void ShowUnlockButton(bool isShow)
        {
            if (m_ButtonUnlockLevel_2d)
            {
                m_ButtonUnlockLevel_2d.SetActive(isShow);
            }
            else { Debug.LogError("WndStartScreenRaceSelect : ShowUnlockButton : m_ButtonUnlockCar_2d == null"); }

            if (m_ButtonUnlockLevel_3d)
            {
                m_ButtonUnlockLevel_3d.SetActive(isShow);
            }
            else { Debug.LogError("WndStartScreenRaceSelect : ShowUnlockButton : m_ButtonUnlockCar_3d == null"); }
        }


        /// <summary>
        /// Same flow as OnClick_UnlockLevel, applied to the selected competition.
        /// </summary>
        public void OnClick_UnlockCompetition()
        {
            Debug.Log("WndStartScreenRaceSelect : OnClick_UnlockCompetitionUnlockLevel");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.PlaySnd_UnlockCar();
            }
            else { Debug.LogError("WndStartScreenCarSelect : OnClick_UnlockCar : StartScreenRootUiCtrl.Instance == null"); }

            UnlockCompetition();
        }

        /// <summary>
        /// After the manager unlocks the competition, the level list is rebuilt so its buttons
        /// reflect the change.
        /// </summary>
        private void UnlockCompetition()
        {
            LevelSelectionMenuManger.Instance.UnlockCurrentSelectedCompetition();

            if (WndStartScreenRaceSelect.Instance)
            {
                WndStartScreenRaceSelect.Instance.RefreshLevelsButtonList();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : OnClick_UnlockLevel : WndStartScreenRaceSelect.Instance == null"); }

        }

        /// <summary>
        /// Shows or hides the competition unlock button in both layouts.
        /// </summary>
        public void ShowUnlockCompetitionButton(bool isShow)
        {
            if (m_ButtonUnlockCompetition_2d)
            {
                m_ButtonUnlockCompetition_2d.SetActive(isShow);
            }
            else { Debug.LogError("WndStartScreenRaceSelect : ShowUnlockCompetitionButton : m_ButtonUnlockCar_2d == null"); }

            if (m_ButtonUnlockCompetition_3d)
            {
                m_ButtonUnlockCompetition_3d.SetActive(isShow);
            }
            else { Debug.LogError("WndStartScreenRaceSelect : ShowUnlockCompetitionButton : m_ButtonUnlockCar_3d == null"); }
        }

        /// <summary>
        /// Hands the choice to the manager's OnLevelSelected and then plays the click sound.
        /// </summary>
        public void OnClickPlay()
        {
            Debug.Log("WndStartScreenRaceSelect : OnClickPlay");
            
            LevelSelectionMenuManger.Instance.OnLevelSelected();
            
            PlayClicklSnd();

            return;
        }



        /// <summary>
        /// Moves on to vehicle choice for the level in solneNiaGlobalLevelDefinition.selectedLevel.
        /// The category from that level's vehicle specification decides which cars the garage
        /// shows.
        /// </summary>
        public void OnRaceClicked()
        {
            Debug.Log("WndStartScreenRaceSelect : OnRaceClicked");
            // Works from the globally selected level, not from _lastPressedButton, so that
            // selection must already be set when this runs.
            solneNiaLevel TTEvelDef = solneNiaGlobalLevelDefinition.selectedLevel;

            solneNiaLevelVehicleSpecifications vehicleSpec = TTEvelDef.levelSpecDefinition.vehicleSpec;
            // The level's vehicle category decides the camera move, the garage zone and the first
            // car shown below.
            m_CurrentCarType = vehicleSpec.VehicleCategory;

            // Only the Cars and Trucks categories start a camera move here; any other category
            // leaves the camera where it is.
            if (StartScreenCameraMotionCtrl.Instance)
            {
                if (m_CurrentCarType == VechicleType.Cars)
                {
                    StartScreenCameraMotionCtrl.Instance.PlaySelectRace_SelectCar_CARS();
                }

                if (m_CurrentCarType == VechicleType.Trucks)
                {
                    StartScreenCameraMotionCtrl.Instance.PlaySelectRace_SelectCar_CARS();
                }
            }

            // The zone is placed for the category before PaintShopCarManager shows that category's
            // first car.
            if (Garage.PaintShopCarZone.Instance)
            {
                Garage.PaintShopCarZone.Instance.RefreshZonePosition(m_CurrentCarType);
            }

            if (Garage.PaintShopCarManager.Instance)
            {
                Garage.PaintShopCarManager.Instance.ShowFirstCar(m_CurrentCarType);
            }
            else { Debug.LogError("WndStartScreenRaceSelect : OnRaceClicked : PaintShopCarManager.Instance == null"); }


            // Switches the UI to the car selection screen after the garage has been prepared.
            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.Show_SelectCar();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : OnRaceClicked : StartScreenRootUiCtrl.Instance == null"); }

            PlayClicklSnd();
        }

        /// <summary>
        /// Returns to the main screen and plays the matching camera move; UpdateBackButton also
        /// calls this for the Escape, Jump and Cancel inputs.
        /// </summary>
        public void OnBackClicked()
        {
            Debug.Log("WndStartScreenRaceSelect : OnBackClicked");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.ShowMainScreen();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : OnBackClicked : StartScreenRootUiCtrl.Instance == null"); }

            if (StartScreenCameraMotionCtrl.Instance)
            {
                StartScreenCameraMotionCtrl.Instance.PlayBackSelectRace_toMainMenu();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : OnBackClicked : StartScreenCameraMotionCtrl.Instance == null"); }

            PlayClicklSnd();
        }

        /// <summary>
        /// Opens the purchase screen through the root UI controller, then plays the click sound.
        /// </summary>
        public void OnClick_ShowIAP()
        {
            Debug.Log("WndStartScreenRaceSelect : OnClick_BuyMudra");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.ShowPurchaseScreen();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : OnBackClicked : StartScreenRootUiCtrl.Instance == null"); }

            PlayClicklSnd();
        }

        /// <summary>
        /// Handles a level button press: shows that level, refreshes the car type, moves the
        /// highlight, plays the click, then shows the locked popup if the button's m_isLockedLevel
        /// is set and hides it otherwise.
        /// </summary>
        public void OnClickLevelButton(StartScreenLevelOneButton _button)
        {
            // Reference check against the highlighted button; on the first press
            // _lastPressedButton is null, so the press always goes through.
            if (_lastPressedButton == _button)
            {
                Debug.LogError("select level: same button pressed, ignore");
                return;
            }

            int _level_id = _button.m_LevelId;

            if (LevelSelectionMenuManger.Instance)
            {
                LevelSelectionMenuManger.Instance.ShowLevel(_level_id);
            }
            else { Debug.LogError("WndStartScreenRaceSelect : OnClickRaceNext : LevelSelectionMenuManger.Instance == null"); }

            m_CurrentCarType = LevelSelectionMenuManger.Instance.GetCurrentCarType();
            SetSelectedButton(_button);

            PlayClicklSnd();

            // Runs last, so the popup reads whatever requirement values the setters cached by this
            // point.
            ShowLockedLevelMessage(_button.m_isLockedLevel);
        }

        /// <summary>
        /// Shared click sound for the handlers above; a missing root controller is logged rather
        /// than thrown.
        /// </summary>
        private void PlayClicklSnd()
        {
            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.PlaySnd_ButtonClick();
            }
            else { Debug.LogError("PlayClicklSnd : tartScreenRootUiCtrl.Instance == null"); }
        }

        // DEBUG
       

        public void OnClicked_DEBUG_AddMudra()
        {
            // Adds 250 to the stored coin total, for example 1000 becomes 1250, then re-shows the
            // season and level so the displays pick up the new value.
            int _totalCoins = PrefsManager.getInstance().getTotalCoinsCollected();
            _totalCoins = _totalCoins + 250;

            PrefsManager.getInstance().setTotalCoinsCollected(_totalCoins);

            LevelSelectionMenuManger.Instance.ShowSeason();
            LevelSelectionMenuManger.Instance.ShowLevel();
        }

        /// <summary>
        /// Reads the current season and level IDs from the manager and passes them, with 3 and 0,
        /// to the season manager's UpdateLevelParams.
        /// </summary>
        public void OnClicked_DEBUG_AddStars()
        {
            int _curSeasonId = LevelSelectionMenuManger.Instance.CurSeason.SeasonID;
            int _currentLevelId = LevelSelectionMenuManger.Instance.CurLevel.LevelID;

            Debug.Log("_curSeasonId = " + _curSeasonId);
            Debug.Log("_currentLevelId = " + _currentLevelId);

            if (LevelSelectionMenuManger.Instance != null)
            {
                LevelSelectionMenuManger.Instance.m_solneNiaSeasonManager.UpdateLevelParams(_curSeasonId, _currentLevelId, 3, 0);
            }
            else { Debug.LogError("OnClicked_DEBUG_AddStars : LevelSelectionMenuManger.Instance == null"); }

            // The season and level are re-shown so the star counts on screen reflect the update.
            LevelSelectionMenuManger.Instance.ShowSeason();
            LevelSelectionMenuManger.Instance.ShowLevel();
        }

        /// <summary>
        /// Adds a fixed 100 to the stored race points, for example 400 becomes 500, then re-shows
        /// the season.
        /// </summary>
        public void OnClicked_DEBUG_AddRacePoints()
        {
            // Добавляем очки профессии
            float _addRacePoints = 100;

            if (_addRacePoints > 0)
            {
                float _totalRacePoints = PrefsManager.getInstance().getRCTotalRacePoints(0);
                _totalRacePoints = _totalRacePoints + _addRacePoints;                

                PrefsManager.getInstance().setRCTotalRacePoints(_totalRacePoints);
            }

            LevelSelectionMenuManger.Instance.ShowSeason();
        }

        /// <summary>
        /// Unlocks every level through the manager, then rebuilds the button list of the active
        /// mode.
        /// </summary>
        public void OnClicked_DEBUG_UnlockAllLevels()
        {
            LevelSelectionMenuManger.Instance.UnlockAllLevels();

            if (WndStartScreenRaceSelect.Instance)
            {
                WndStartScreenRaceSelect.Instance.RefreshLevelsButtonList();
            }
            else { Debug.LogError("WndStartScreenRaceSelect : OnClick_UnlockLevel : WndStartScreenRaceSelect.Instance == null"); }
        }

        /// <summary>
        /// Marks the tutorial as passed in PrefsManager; nothing on screen is refreshed.
        /// </summary>
        public void OnClicked_DEBUG_SetTutorialPassed()
        {
            PrefsManager _prefsMngr = PrefsManager.getInstance();
            _prefsMngr.SetTutorialPassed(true);
        }

        /// <summary>
        /// The down flag fires on an Escape press or on the release of Jump or Cancel, and the up
        /// flag fires on an Escape release or those same releases. Escape therefore triggers on its
        /// release frame, while a Jump or Cancel release sets both flags, and so triggers, on a
        /// single frame.
        /// </summary>
        private void UpdateBackButton()
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonUp("Jump") || Input.GetButtonUp("Cancel"))
            {
                isBackDown = true;
            }

            if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Jump") || Input.GetButtonUp("Cancel"))
            {
                isBackUp = true;
            }

            // The flags are cleared only here, so an Escape press with no release keeps isBackDown
            // set until a later release or button event completes the pair.
            if (isBackDown && isBackUp)
            {
                OnBackClicked();

                isBackDown = false;
                isBackUp = false;
            }
        }
        #region UnityMethods

        void Awake()
        {
            // The static reference is set before anything else so that other components can find
            // this window from their own Awake or Start.
            Instance = this;

            // Hides the popup at startup; as with any call, this also starts the timer, which
            // later hides the pivots once more and clears the flag.
            ShowLockedLevelMessage(false);
        }

        void OnEnable()
        {
        }

        // Update is called once per frame
        void Update()

        {
            // Back input is checked before the popup timeout, once per frame.
            UpdateBackButton();
            UpdateHideLockedLevelMessage();
        }

#endregion
    }
}

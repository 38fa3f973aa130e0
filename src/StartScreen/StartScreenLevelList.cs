/*
 * Lays out one start-screen button per level of the current competition between two anchor points,
 * and picks which one is selected. FillButtons reuses m_OneButton as a template: for each level it
 * configures the template and its matching visual, clones the template, then moves the template
 * one step to the right. After the loop the template is hidden. Selection goes to the level whose
 * id matches _selectedButonLevelId. If none matches, the first unlocked level's button is clicked.
 * OnDisable resets the remembered selection to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StartScreen
{
    public class StartScreenLevelList : MonoBehaviour
    {
        [Header("Will be atached to:")]
        public Transform m_ParentForLevelButtons;

        [Header("Button Setup:")]
        public StartScreenLevelOneButton m_OneButton;
        public RectTransform m_MinLeftPosButton;
        public RectTransform m_MaxRightPosButton;

        [Header("Debug values:")]
        public float _buttonsStepX;
        public float _minX;
        public float _maxX;
        public int _countButtons;
        /// <summary>
        /// Holds the clones created by FillButtons, and CleanUpOldLevels destroys and empties it at
        /// the start of each fill.
        /// </summary>
        public List<GameObject> m_ListAddedButtons;

        /// <summary>
        /// Fallback selection, assigned only when a loop index equals the first unlocked level
        /// index.
        /// </summary>
        StartScreenLevelOneButton _firstButton;

        /// <summary>
        /// Level id to select on the next fill, which defaults to 1 and is reset to 1 by OnDisable.
        /// </summary>
        int _selectedButonLevelId = 1;
        //-------------------------

        public void RefreshLevelsButtons()
        {
            if (LevelSelectionMenuManger.Instance)
            {
                FillButtons(LevelSelectionMenuManger.Instance.CurCompLevels);
            }
            else
            {
                Debug.LogError("StartScreenLevelList : RefreshLevelsButtons : evelSelectionMenuManger.Instance == null");
            }
        }

        public void SetSelectedButonNum(int _num)
        {
            _selectedButonLevelId = _num;
        }

        void FillButtons(List<solneNiaLevel> _levelsList)
        {
            // Old clones and visuals are cleared before the inspector checks, so a failed check
            // leaves an empty list.
            CleanUpOldLevels();
            StartScreenLevelsZoneCtrl2.Instance.CleanUpVisuals();


            if (m_MinLeftPosButton == null || m_MaxRightPosButton == null)
            {
                Debug.LogError("StartScreenLevelList : FillButtons : min left or max right == null. Please setup in inspector");
                return;
            }

            if (m_ParentForLevelButtons == null )
            {
                Debug.LogError("StartScreenLevelList : FillButtons : m_ParentForLevelButtons == null. Please setup in inspector");
                return;
            }

            m_OneButton.transform.position = m_MinLeftPosButton.transform.position;
            _minX = m_MinLeftPosButton.transform.localPosition.x;
            _maxX = m_MaxRightPosButton.transform.localPosition.x;
            _countButtons = _levelsList.Count;
            // Spreads the buttons evenly between the anchors. With local x of -300 and 300 and
            // four levels, the step is 200, which places buttons at -300, -100, 100 and 300.
            _buttonsStepX = (_maxX - _minX) / (_countButtons - 1);
            //--------------------------------
            RectTransform currentButtonRectTransform = m_OneButton.GetComponent<RectTransform>();
            Vector2 currentPosition = currentButtonRectTransform.anchoredPosition;

            int firstLevelId = -1;

            //Flush visuals:
            StartScreenLevelsZoneCtrl2.Instance.m_InstancedVisuals.Clear();

            //--------
            bool _isSecltedLevelFinded = false;

            // This is an index into _levelsList, not a level id, and is compared with the loop
            // index below.
            int _FirstUnlockedLevel = LevelSelectionMenuManger.Instance.getFirstUnlockedLevelIndex(_levelsList);

            for (int i = 0; i < _countButtons; i++)
            {
                m_OneButton.gameObject.SetActive(true);

                int currentLevelId = _levelsList[i].LevelID;
                if (i == 0)
                {
                    firstLevelId = currentLevelId;
                }

                // The template is configured before it is cloned, so each clone copies this
                // level's name, lock state and labels.
                m_OneButton.Setup(_levelsList[i]);

                //setup visual:
                if (StartScreenLevelsZoneCtrl2.Instance)
                {
                    string levelSceneName = _levelsList[i].levelSpecDefinition.sceneName;
                    StartScreenLevelsZoneCtrl2.Instance.SetupVisual(i, levelSceneName, currentLevelId);
                    StartScreenLevelsZoneCtrl2.Instance.SetLevelNum(i, currentLevelId);
                }
                else
                {
                    Debug.LogError("StartScreenLevelList : FillButtons : StartScreenLevelsZoneCtrl2.Instance == null");
                }


                // The clone is placed where the template is now. The template is then moved one
                // step right for the next level.
                GameObject newButton = (GameObject)Instantiate(m_OneButton.transform.gameObject, m_OneButton.transform.position, Quaternion.identity);
                m_ListAddedButtons.Add(newButton);
                    newButton.SetActive(true);

                    newButton.transform.SetParent(m_ParentForLevelButtons);

                    newButton.transform.localScale = Vector3.one;
                    newButton.transform.position = m_OneButton.transform.position;
                    newButton.transform.localEulerAngles = Vector3.zero;

                    RectTransform currentLevelRect = newButton.transform.GetComponent<RectTransform>();
                    currentLevelRect = currentButtonRectTransform;

                    currentPosition.x += _buttonsStepX;
                    currentButtonRectTransform.anchoredPosition = currentPosition;


                    //get last button component:
                    StartScreenLevelOneButton _newButton = newButton.transform.GetComponent<StartScreenLevelOneButton>();

                    if(i == _FirstUnlockedLevel)
                {
                    _firstButton = _newButton;
                }

                    // Only the clone whose level id matches _selectedButonLevelId is marked
                    // selected and has its level shown.
                    if (_selectedButonLevelId == currentLevelId && _newButton != null)
                    {
                        WndStartScreenRaceSelect.Instance.SetSelectedButton(_newButton);
                        //------------------
                        StartScreenLevelsZoneCtrl2.Instance.ShowLevel(_selectedButonLevelId);
                        _isSecltedLevelFinded = true;
                    }
            }
            // Called once after all visuals are set up. The template is hidden afterwards, so only
            // the clones stay visible.
            StartScreenLevelsZoneCtrl2.Instance.OnVisualsSetuped();
            m_OneButton.gameObject.SetActive(false);

            // With no match, the first unlocked button is clicked, which routes through
            // StartScreenLevelOneButton.OnClick to the race-select window.
            if(_isSecltedLevelFinded == false)
            {
                if(_firstButton != null)
                {
                    _firstButton.OnClick();
                }
                else
                {
                    Debug.LogError("StartScreenLevelList : FillButtons : _firstButton == null");
                }

            }
        }

        //------------------------------------
        void CleanUpOldLevels()
        {
            foreach (GameObject g in m_ListAddedButtons)
            {
                Destroy(g);
            }

            m_ListAddedButtons.Clear();
        }

        //---------------------------------------
        void OnEnable()
        {
        }

        //---------------------------------------
        void OnDisable()
        {
            // Leaving the screen forgets the selection, so the next fill selects level id 1 or
            // falls back to the first unlocked level.
            _selectedButonLevelId = 1;
        }


        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }

}
//------------end of this class-------------------

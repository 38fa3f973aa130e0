/*
 * Places level preview visuals on the start screen and tracks which one is selected. AllRaces
 * holds placeholder slots, and SetLevelNum writes a level id into one of them. SetupVisual clones
 * the template whose scene name matches, places the clone under m_NewIntstancedVisualsRoot at a
 * slot's position and records it in m_InstancedVisuals. OnVisualsSetuped then copies each slot's
 * not-focused position onto the clone placed there. ShowLevel deselects the current preview and
 * selects clones by level id, and Awake publishes the component through the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace StartScreen
{
    public class StartScreenLevelsZoneCtrl2 : MonoBehaviour
    {
        public GameObject m_NewIntstancedVisualsRoot;
        /// <summary>
        /// Set in Awake, so it refers to the most recently awakened controller.
        /// </summary>
        public static StartScreenLevelsZoneCtrl2 Instance;
        public List<StartScreenOneLevelPreview2> AllRaces;
        /// <summary>
        /// Searched by scene name in SetupVisual; the m_LevelId stored in each entry is not read by
        /// this class.
        /// </summary>
        public List<LevelVisualSetup> m_DictLevelVisuals;



        /// <summary>
        /// Filled by SetupVisual in call order and scanned by ShowLevel and OnVisualsSetuped.
        /// </summary>
        public List<StartScreenOneLevelPreview2> m_InstancedVisuals;

        public Transform m_CurrentSelectedPosMiniLevel;
        public Transform m_LeftMinPosMiniLevel;
        public Transform m_RightMaxPosMiniLevel;
        [Header("Debug:")]
        public StartScreenOneLevelPreview2 m_CurrentSelected;

        public bool m_allignLevels = true;
        /// <summary>
        /// Toggles the shared clone root, so every instanced preview is shown or hidden at once; it
        /// only logs when the root is unassigned.
        /// </summary>
        public void HideAll(bool _isHide)
        {
            if (m_NewIntstancedVisualsRoot)
            {
                m_NewIntstancedVisualsRoot.SetActive(!_isHide);
            }
            else
            {
                Debug.LogError("StartScreenLevelsZoneCtrl2 : HideAll : m_NewIntstancedVisualsRoot == null");
            }
        }
        /// <summary>
        /// Valid counters run from 0 to AllRaces.Count - 1; for example, with 3 slots a counter of
        /// 3 is logged and ignored.
        /// </summary>
        public void SetLevelNum(int _buttonCounter, int _levelId)
        {
            if (_buttonCounter > AllRaces.Count - 1)
            {
                Debug.LogError("StartScreenLevelsZoneCtrl2 : SetLevelNum = " + _levelId + "  for button counter = " + _buttonCounter +
                    " .But all count of minilevels = " + AllRaces.Count);
                return;
            }
            if (_buttonCounter < 0)
            {
                Debug.LogError("StartScreenLevelsZoneCtrl2 : SetLevelNum = " + _levelId + "  for button counter = " + _buttonCounter +
                    " .   < 0 ");
                return;
            }


            AllRaces[_buttonCounter].m_LevelId = _levelId;

        }


        public void ShowLevel( int _lvlId)
        {

            Debug.Log("StartScreenLevelsZoneCtrl2 : ShowLevel : _lvlId = " + _lvlId );

            // The previous selection is released before the zero check, so ShowLevel(0) removes
            // the highlight without selecting anything.
            if (m_CurrentSelected)
            {
                m_CurrentSelected.UnSelect();
            }
            if (_lvlId == 0)
            {
                return;
            }


            // The loop does not stop at the first match; with duplicate ids every match gets
            // Select, and the last one ends up as m_CurrentSelected.
            foreach (var Preview in m_InstancedVisuals)
            {
                if (Preview.m_LevelId == _lvlId)
                {
                    m_CurrentSelected = Preview;
                    m_CurrentSelected.Select();
                }
            }



        }

        public void CleanUpVisuals()
        {
            foreach (Transform child in m_NewIntstancedVisualsRoot.transform)
            {
                Destroy(child.gameObject);
            }
        }
        public void SetupVisual(int _placeNum , string _sceneName,int _lvlId)
        {
            // An id of 0 marks an empty slot, so no clone is made.
            if (_lvlId == 0)
            {
                return; 
            }

            // The first template whose scene name matches wins; if none match, nothing is
            // instanced.
            foreach (var Visual in m_DictLevelVisuals)
            {
                if (_sceneName == Visual.m_SceneName)
                {
                    GameObject Instance = Instantiate(Visual.m_CurrentVisual.gameObject, m_NewIntstancedVisualsRoot.transform);
                    Instance.SetActive(true);

                    Instance.transform.position = AllRaces[_placeNum].transform.position;


                    var LevelProto = Instance.transform.GetComponent<StartScreenOneLevelPreview2>();
                    if (LevelProto)
                    {
                        // The slot is active only around OnAlligned and is deactivated afterwards,
                        // leaving its placeholder hidden under the clone.
                        AllRaces[_placeNum].gameObject.SetActive(true);

                        LevelProto.m_CurrPlaceNum = _placeNum;
                        LevelProto.m_LevelId = _lvlId;
                        LevelProto.m_OnFocusedPos = AllRaces[_placeNum].m_OnFocusedPos;

                        LevelProto.OnAlligned();

                        AllRaces[_placeNum].gameObject.SetActive(false);
                    }
                 

                    m_InstancedVisuals.Add(LevelProto);
                    // Returning here gives at most one clone per call.
                    return;
                }
            }

        }

        /// <summary>
        /// Relies on m_CurrPlaceNum, set in SetupVisual, to find the slot whose m_notFocusedPos
        /// each clone takes, so it belongs after the SetupVisual calls.
        /// </summary>
        public void OnVisualsSetuped()
        {
            foreach (var OneProto in m_InstancedVisuals)
            {
                int currNum = OneProto.m_CurrPlaceNum;

                OneProto.m_notFocusedPos = AllRaces[currNum].m_notFocusedPos;
            }
        }

        /// <summary>
        /// Waits _t seconds, then asks StartScreenRootUiCtrl to play the mini-level show sound,
        /// logging when that singleton is absent.
        /// </summary>
        IEnumerator PlayShowingSoundDelayed(float _t)
        {
            yield return new WaitForSeconds(_t);

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.PlaySnd_MiniLevelShow();
            }
            else
            {
                Debug.LogError("StartScreenLevelsZoneCtrl2 : ShowLevel : StartScreenRootUiCtrl.Instance == null");
            }
        }

        void Awake()
        {
            Instance = this;

        }

        void Start()
        {
         

        }
    }

    /// <summary>
    /// Serializable so that m_DictLevelVisuals entries can be edited in the Inspector.
    /// </summary>
    [System.Serializable]
    public class LevelVisualSetup
    {
        public string m_SceneName;
        public StartScreenOneLevelPreview2 m_CurrentVisual;
        public int m_LevelId;
        /// <summary>
        /// Selects the template object itself, not a clone, and returns it.
        /// </summary>
        public StartScreenOneLevelPreview2 SetActive()
        {
            m_CurrentVisual.Select();
            return m_CurrentVisual; 
        }

    }
}

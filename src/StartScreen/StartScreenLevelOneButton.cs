/*
 * Shows one level in the start-screen level list. Setup copies the level's id, scene name and a
 * shortened name into three label variants, and asks LevelSelectionMenuManger whether the level is
 * locked. It then switches between the locked and unlocked pivots. Level id 0 is handled as a
 * placeholder: it is always locked, shows the coming-soon pivot and ignores clicks. Other clicks
 * are forwarded to WndStartScreenRaceSelect with this button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StartScreen
{
    public class StartScreenLevelOneButton : MonoBehaviour
    {
        public GameObject m_PivotLockedState;
        public GameObject m_PivotUnLockedState;
        public GameObject m_PivotSelected;
        public GameObject m_PivotComingSoon;

        public Text m_OneLevelNameText_locked;
        public Text m_OneLevelNameText_unLocked;
        public Text m_OneLevelNameText_selected;
        //-----------debug vals----------------
        [Header("Debug:")]
        public solneNiaLevel m_CurrLevelSpecs;
        public string m_SceneName;
        public int m_LevelId;
        public bool m_isLockedLevel;
        //---------------

        string CutText(string _text)
        {
            // Names longer than six characters keep their first six and gain "...". A
            // ten-character name becomes nine characters, and a six-character name is unchanged.
            int _len = _text.Length;
            int _lenMax = 6;
            if (_len > _lenMax)
            {
                _text = _text.Remove(6);
                _text += "...";

                return _text;
            }

            return _text;
        }

        //---------------------------
        public void Setup(solneNiaLevel _level)
        {
            m_CurrLevelSpecs = _level;
            // Every set-up button starts deselected, and the selection pivot is turned on later by
            // the race-select window.
            SetSelected(false);
            string _currLevelName = _level.levelNAME;
            // The object name joins the full, uncut level name and its id, for example
            // OneLevelSelectButton_ followed by the name, an underscore and the id.
            this.transform.name = "OneLevelSelectButton_" + _currLevelName + "_" + _level.LevelID.ToString();
            m_SceneName = _level.levelSpecDefinition.sceneName;
            string _levelTextName = CutText(_currLevelName);
            m_LevelId = _level.LevelID;
            // The lock state is worked out once per Setup, and the pivots below show that value.
            m_isLockedLevel = GetIsLevelLocked(m_LevelId);
            //---update locked / unlocked state:
            m_PivotLockedState.SetActive(m_isLockedLevel);
            m_PivotUnLockedState.SetActive(!m_isLockedLevel);

            //pivots:
            if (m_OneLevelNameText_locked)
            {
                m_OneLevelNameText_locked.text = _levelTextName;
            }
            else
            {
                Debug.LogError("StartScreenLevelOneButton : Setup : m_OneLevelNameText_locked == null");
            }

            if (m_OneLevelNameText_unLocked)
            {
                m_OneLevelNameText_unLocked.text = _levelTextName;
            }
            else
            {
                Debug.LogError("StartScreenLevelOneButton : Setup : m_OneLevelNameText_locked == null");
            }

            if (m_OneLevelNameText_selected)
            {
                m_OneLevelNameText_selected.text = _levelTextName;
            }
            else
            {
                Debug.LogError("StartScreenLevelOneButton : Setup : m_OneLevelNameText_locked == null");
            }

            //---update locked / unlocked state:
            m_PivotLockedState.SetActive(m_isLockedLevel);
            m_PivotUnLockedState.SetActive(!m_isLockedLevel);

            // Id 0 shows the coming-soon pivot, and any other id hides it.
            if(_level.LevelID == 0)
            {
                ShowComingSoonPivot(true);
            }
            else
            {
                ShowComingSoonPivot(false);
            }

        }

        public void SetSelected(bool _selected)
        {
            if (m_PivotSelected)
            {
                m_PivotSelected.SetActive(_selected);
            }
            else
            {
                Debug.LogError("StartScreenLevelOneButton : SetSelected : m_PivotSelected == null. Please setup button pivot in inspector");
            }
        }

       void ShowComingSoonPivot(bool _isShow)
        {
            if (m_PivotComingSoon)
            {
                m_PivotComingSoon.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("StartScreenLevelOneButton : ShowComingSoonPivot : m_PivotComingSoon == null");
            } 
        }

        bool GetIsLevelLocked(int _lvlid)
        {
            bool _lockedState = false;

            // Id 0 is locked without asking the manager.
            if(_lvlid == 0)
            {
                return true;
            }

            // If the manager is missing, the level is reported unlocked after logging.
            if (LevelSelectionMenuManger.Instance)
            {
                _lockedState = LevelSelectionMenuManger.Instance.GetIsLevelLockedInCurrentCompetition(_lvlid);
            }
            else
            {
                Debug.LogError("StartScreenLevelList : GetIsLevelLocked : LevelSelectionMenuManger.Instance == null");
            }

            return _lockedState;
        }
       
        //---------------------------------
        public void OnClick()
        {
            Debug.Log("StartScreenLevelOneButton : OnClick : transformName = " + this.transform.name);
            // Placeholder levels with id 0 ignore clicks, so they never reach the race-select
            // window.
            if(m_LevelId == 0)
            {
                return;
            }

            WndStartScreenRaceSelect.Instance.OnClickLevelButton(this);
        }

    }

}
//---------------------end of this class-----------------

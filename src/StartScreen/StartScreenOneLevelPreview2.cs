using UnityEngine;

namespace StartScreen
{
    /// <summary>
    /// One 3D mini-level preview on the race-select screen, the twin of StartScreenOneLevelPreview
    /// used by StartScreenLevelsZoneCtrl2. The zone places a copy at a slot and calls OnAlligned,
    /// which takes that place as the unfocused position; Select eases the preview to its focused
    /// position and UnSelect eases it back.
    /// </summary>
    public class StartScreenOneLevelPreview2 : MonoBehaviour
    {
        public int m_LevelId;
        public int m_CurrPlaceNum;

        [Header("World positions:")]
        public Vector3 m_OnFocusedPos;
        public Vector3 m_notFocusedPos;

        [Header("Debug:")]
        public bool m_IsSelected = false;

        private Vector3 _targetPos;
        private float _speedMove = 3;

        public void Select()
        {
            m_IsSelected = true;
            _targetPos = m_OnFocusedPos;
        }

        public void UnSelect()
        {
            m_IsSelected = false;
            _targetPos = m_notFocusedPos;
        }

        /// <summary>
        /// Called once the preview stands at its slot.
        /// </summary>
        public void OnAlligned()
        {
            m_notFocusedPos = transform.position;

            if (m_IsSelected)
            {
                _targetPos = m_OnFocusedPos;
            }
            else
            {
                _targetPos = m_notFocusedPos;
            }
        }

        /// <summary>
        /// Each frame covers deltaTime * 3 of the remaining gap, so the motion slows near the
        /// target, as in StartScreenOneLevelPreview.
        /// </summary>
        void UpdateTransform()
        {
            transform.position = Vector3.Lerp(transform.position, _targetPos, Time.deltaTime * _speedMove);
        }

        void Awake()
        {
            // Nothing moves until OnAlligned, Select or UnSelect sets a target.
            _targetPos = transform.position;
        }

        void Update()
        {
            UpdateTransform();
        }
    }
}

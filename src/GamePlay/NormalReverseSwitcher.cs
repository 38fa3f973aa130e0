/*
 * Shows one of two child variants of an object, depending on the level's direction. Awake hides
 * both, so nothing is visible until SetReversed is called. SetReversed stores the direction, and
 * Refresh then turns on the matching variant and destroys the other.
 */
using UnityEngine;

namespace GamePlay
{
    public class NormalReverseSwitcher : MonoBehaviour
    {
        public GameObject m_Normal;
        public GameObject m_Reversed;

        [Header("Debug:")]
        public Level_Direction m_LevelDirection;

        /// <summary>
        /// Only the first call is useful. The variant not chosen is destroyed, so a later call that
        /// asks for it finds the field null and only logs an error.
        /// </summary>
        public void SetReversed(Level_Direction _direction)
        {
            m_LevelDirection = _direction;
            Refresh();
        }

        void Refresh()
        {
            // Any direction other than REVERSED counts as normal.
            bool isReversed = false;

            if (m_LevelDirection == Level_Direction.REVERSED)
                isReversed = true;

            if (m_Normal != null)
            {
                m_Normal.SetActive(!isReversed);
            }
            else
            {
                Debug.LogError("NormalReverseSwitcher : Refresh : m_Normal == null  . Current object.name error = " + transform.name);
            }

            if (m_Reversed != null)
            {
                m_Reversed.SetActive(isReversed);
            }
            else
            {
                Debug.LogError("NormalReverseSwitcher : Refresh : m_Reversed == null . Current object.name error = " + transform.name);
            }

            // The unused variant is destroyed rather than just hidden, so it can never be switched
            // back on.
            if (isReversed)
            {
                Destroy(m_Normal);
            }
            else
            {
                Destroy(m_Reversed);
            }
        }

        /// <summary>
        /// Uses the same null checks and messages as Refresh, but turns both variants off.
        /// </summary>
        void HideAll()
        {
            if (m_Normal != null)
            {
                m_Normal.SetActive(false);
            }
            else
            {
                Debug.LogError("NormalReverseSwitcher : Refresh : m_Normal == null  . Current object.name error = " + transform.name);
            }

            if (m_Reversed != null)
            {
                m_Reversed.SetActive(false);
            }
            else
            {
                Debug.LogError("NormalReverseSwitcher : Refresh : m_Reversed == null . Current object.name error = " + transform.name);
            }
        }

        // Use this for initialization
        void Awake()
        {
            HideAll();
        }
        void Start()
        {
        }
    }
}

/*
 * Shows either the 2d or the 3d UI root, following GlobalMultiplayerValues.isVRModeEnable, which
 * is read whenever the component is enabled or disabled. RefreshMode picks SetMode_3D or
 * SetMode_2D. Each of those records the mode and sets the two pivots as opposites, so exactly one
 * root stays active when both are assigned.
 */
using UnityEngine;

namespace GamePlay
{
    public class GamePlayWndModeRefresh : MonoBehaviour
    {
        // Show hide 2d/3d
        [Header("Show hide 2d/3d")]
        public GameObject PivotUi2d;

        public GameObject PivotUi3d;

        /// <summary>
        /// Overwritten on each refresh and by the SetMode methods, so it reflects the last applied
        /// mode rather than an inspector choice.
        /// </summary>
        [Header("DEBUG VALUES MODE :")]
        public bool isVrMode;

        private void RefreshMode()
        {
            this.isVrMode = GlobalMultiplayerValues.isVRModeEnable;
            if (this.isVrMode)
            {
                this.SetMode_3D();
            }
            else
            {
                this.SetMode_2D();
            }
        }

        /// <summary>
        /// Public so other code can force a mode; the next enable or disable re-reads the global
        /// flag and may switch it back.
        /// </summary>
        public void SetMode_3D()
        {
            this.isVrMode = true;
            this.Show_2d_ui(!this.isVrMode);
            this.Show_3d_ui(this.isVrMode);
        }

        public void SetMode_2D()
        {
            this.isVrMode = false;
            this.Show_2d_ui(!this.isVrMode);
            this.Show_3d_ui(this.isVrMode);
        }

        /// <summary>
        /// Show_2d_ui(x) and Show_3d_ui(!x) produce the same state, so the paired calls in SetMode
        /// agree; a missing pivot is logged while the other is still set.
        /// </summary>
        private void Show_2d_ui(bool isShow)
        {
            if (this.PivotUi2d)
            {
                this.PivotUi2d.SetActive(isShow);
            }
            else
            {
                Debug.LogError("GamePlayWndModeRefresh : Show_2d_ui :  PivotUi2d == null");
            }

            if (this.PivotUi3d)
            {
                this.PivotUi3d.SetActive(!isShow);
            }
            else
            {
                Debug.LogError("GamePlayWndModeRefresh : Show_2d_ui :  PivotUi3d == null");
            }
        }

        private void Show_3d_ui(bool isShow)
        {
            if (this.PivotUi2d)
            {
                this.PivotUi2d.SetActive(!isShow);
            }
            else
            {
                Debug.LogError("GamePlayWndModeRefresh : Show_3d_ui :  PivotUi2d == null");
            }

            if (this.PivotUi3d)
            {
                this.PivotUi3d.SetActive(isShow);
            }
            else
            {
                Debug.LogError("GamePlayWndModeRefresh : Show_3d_ui :  PivotUi3d == null");
            }
        }

        private void OnEnable()
        {
            this.RefreshMode();
        }

        private void OnDisable()
        {
            this.RefreshMode();
        }

        // Use this for initialization
        private void Start()
        {
        }
    }
}

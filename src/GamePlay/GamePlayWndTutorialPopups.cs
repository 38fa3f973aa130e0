/*
 * Shows one tutorial step at a time as a pair of 2d and 3d popup objects, plus a fade-in pair for
 * the start of the main race. Each ShowTutor method first calls HideAll and then sets only its own
 * pair to the given flag. Passing true leaves exactly that pair active, and passing false leaves
 * every popup hidden. The fade-in pair is outside HideAll and is only ever switched on here. Other
 * scripts reach the component through the static Instance set in Awake.
 */
using UnityEngine;

namespace GamePlay
{
    public class GamePlayWndTutorialPopups : MonoBehaviour
    {
        /// <summary>
        /// The instance that woke last wins; the field stays null until some instance has woken.
        /// </summary>
        public static GamePlayWndTutorialPopups Instance;

        #region tutorial fader imgs

        /// <summary>
        /// Each 2d field has a 3d twin below; the ShowTutor methods always switch both objects of a
        /// pair together.
        /// </summary>
        [Header("Tutorial popups 2d")]
        public GameObject PivotTutor_Intro_Obj_2d;

        public GameObject PivotTutor_Accelerate_Obj_2d;
        public GameObject PivotTutor_TurnRight_Obj_2d;
        public GameObject PivotTutor_TurnLeft_Obj_2d;
        public GameObject PivotTutor_Brake_Obj_2d;
        public GameObject PivotTutor_HandBrake_Obj_2d;
        public GameObject PivotTutor_Camera_Obj_2d;
        public GameObject PivotTutor_NosStart_Obj_2d;
        public GameObject PivotTutor_NosStopOrHandBrake_Obj_2d;

        [Header("Tutorial popups 3d")]
        public GameObject PivotTutor_Intro_Obj_3d;

        public GameObject PivotTutor_Accelerate_Obj_3d;
        public GameObject PivotTutor_TurnRight_Obj_3d;
        public GameObject PivotTutor_TurnLeft_Obj_3d;
        public GameObject PivotTutor_Brake_Obj_3d;
        public GameObject PivotTutor_HandBrake_Obj_3d;
        public GameObject PivotTutor_Camera_Obj_3d;
        public GameObject PivotTutor_NosStart_Obj_3d;
        public GameObject PivotTutor_NosStopOrHandBrake_Obj_3d;

        /// <summary>
        /// Not hidden by HideAll, so once ShowStartingMainRace turns them on they stay on through
        /// later tutorial calls.
        /// </summary>
        [Header("When finished")]
        public GameObject WndFadeIn_2D;

        public GameObject WndFadeIn_3D;

        #endregion

        #region main wnd

        /// <summary>
        /// Unlike HideAll, which skips unassigned popups silently, this logs a missing reference
        /// and changes nothing else.
        /// </summary>
        private void SetEnableOne(GameObject wnd, bool isEnabled)
        {
            if (wnd)
            {
                wnd.SetActive(isEnabled);
            }
            else
            {
                Debug.LogError("GamePlayWndTutorialPopups : SetEnableOne : wnd == null");
            }
        }

        /// <summary>
        /// Example: after ShowTutorBrake(true), ShowTutorIntro(true) leaves only the two intro
        /// objects active.
        /// </summary>
        public void ShowTutorIntro(bool isShow)
        {
            this.HideAll();
            this.SetEnableOne(this.PivotTutor_Intro_Obj_2d, isShow);
            this.SetEnableOne(this.PivotTutor_Intro_Obj_3d, isShow);
        }

        /// <summary>
        /// Passing false gives the same result as HideAll, except that a missing accelerate object
        /// is also logged.
        /// </summary>
        public void ShowTutorAccelerate(bool isShow)
        {
            this.HideAll();
            this.SetEnableOne(this.PivotTutor_Accelerate_Obj_2d, isShow);
            this.SetEnableOne(this.PivotTutor_Accelerate_Obj_3d, isShow);
        }

        /// <summary>
        /// The right-turn pair shows alone even if another step was left visible, because HideAll
        /// runs first.
        /// </summary>
        public void ShowTutorTurnRight(bool isShow)
        {
            this.HideAll();
            this.SetEnableOne(this.PivotTutor_TurnRight_Obj_2d, isShow);
            this.SetEnableOne(this.PivotTutor_TurnRight_Obj_3d, isShow);
        }

        public void ShowTutorCamera(bool isShow)
        {
            this.HideAll();
            this.SetEnableOne(this.PivotTutor_Camera_Obj_2d, isShow);
            this.SetEnableOne(this.PivotTutor_Camera_Obj_3d, isShow);
        }

        /// <summary>
        /// Left and right turns use separate pairs, so a left-turn prompt never shares the screen
        /// with the right-turn one.
        /// </summary>
        public void ShowTutorTurnLeft(bool isShow)
        {
            this.HideAll();
            this.SetEnableOne(this.PivotTutor_TurnLeft_Obj_2d, isShow);
            this.SetEnableOne(this.PivotTutor_TurnLeft_Obj_3d, isShow);
        }

        /// <summary>
        /// Brake and hand brake are distinct steps with their own pairs; showing one hides the
        /// other.
        /// </summary>
        public void ShowTutorBrake(bool isShow)
        {
            this.HideAll();
            this.SetEnableOne(this.PivotTutor_Brake_Obj_2d, isShow);
            this.SetEnableOne(this.PivotTutor_Brake_Obj_3d, isShow);
        }

        public void ShowTutorHandBrake(bool isShow)
        {
            this.HideAll();
            this.SetEnableOne(this.PivotTutor_HandBrake_Obj_2d, isShow);
            this.SetEnableOne(this.PivotTutor_HandBrake_Obj_3d, isShow);
        }

        /// <summary>
        /// NosStart and NosStopOrHandBrake are separate pairs, so switching between them hides the
        /// first before showing the second.
        /// </summary>
        public void ShowTutorNosStart(bool isShow)
        {
            this.HideAll();
            this.SetEnableOne(this.PivotTutor_NosStart_Obj_2d, isShow);
            this.SetEnableOne(this.PivotTutor_NosStart_Obj_3d, isShow);
        }

        public void ShowTutorNosStopOrHandBrake(bool isShow)
        {
            this.HideAll();
            this.SetEnableOne(this.PivotTutor_NosStopOrHandBrake_Obj_2d, isShow);
            this.SetEnableOne(this.PivotTutor_NosStopOrHandBrake_Obj_3d, isShow);
        }

        /// <summary>
        /// Deactivates all eighteen popup objects, 2d first and then 3d, skipping unassigned ones
        /// without a log; the fade-in objects are left as they are.
        /// </summary>
        public void HideAll()
        {
            if (this.PivotTutor_Intro_Obj_2d)
            {
                this.PivotTutor_Intro_Obj_2d.SetActive(false);
            }
            if (this.PivotTutor_Accelerate_Obj_2d)
            {
                this.PivotTutor_Accelerate_Obj_2d.SetActive(false);
            }
            if (this.PivotTutor_TurnRight_Obj_2d)
            {
                this.PivotTutor_TurnRight_Obj_2d.SetActive(false);
            }
            if (this.PivotTutor_TurnLeft_Obj_2d)
            {
                this.PivotTutor_TurnLeft_Obj_2d.SetActive(false);
            }
            if (this.PivotTutor_Brake_Obj_2d)
            {
                this.PivotTutor_Brake_Obj_2d.SetActive(false);
            }
            if (this.PivotTutor_HandBrake_Obj_2d)
            {
                this.PivotTutor_HandBrake_Obj_2d.SetActive(false);
            }
            if (this.PivotTutor_Camera_Obj_2d)
            {
                this.PivotTutor_Camera_Obj_2d.SetActive(false);
            }
            if (this.PivotTutor_NosStart_Obj_2d)
            {
                this.PivotTutor_NosStart_Obj_2d.SetActive(false);
            }
            if (this.PivotTutor_NosStopOrHandBrake_Obj_2d)
            {
                this.PivotTutor_NosStopOrHandBrake_Obj_2d.SetActive(false);
            }

            // The 3d set mirrors the 2d set above, with one check per field.
            if (this.PivotTutor_Intro_Obj_3d)
            {
                this.PivotTutor_Intro_Obj_3d.SetActive(false);
            }
            if (this.PivotTutor_Accelerate_Obj_3d)
            {
                this.PivotTutor_Accelerate_Obj_3d.SetActive(false);
            }
            if (this.PivotTutor_TurnRight_Obj_3d)
            {
                this.PivotTutor_TurnRight_Obj_3d.SetActive(false);
            }
            if (this.PivotTutor_TurnLeft_Obj_3d)
            {
                this.PivotTutor_TurnLeft_Obj_3d.SetActive(false);
            }
            if (this.PivotTutor_Brake_Obj_3d)
            {
                this.PivotTutor_Brake_Obj_3d.SetActive(false);
            }
            if (this.PivotTutor_HandBrake_Obj_3d)
            {
                this.PivotTutor_HandBrake_Obj_3d.SetActive(false);
            }
            if (this.PivotTutor_Camera_Obj_3d)
            {
                this.PivotTutor_Camera_Obj_3d.SetActive(false);
            }
            if (this.PivotTutor_NosStart_Obj_3d)
            {
                this.PivotTutor_NosStart_Obj_3d.SetActive(false);
            }
            if (this.PivotTutor_NosStopOrHandBrake_Obj_3d)
            {
                this.PivotTutor_NosStopOrHandBrake_Obj_3d.SetActive(false);
            }
        }

        /// <summary>
        /// Does not call HideAll, so any active tutorial popup stays active alongside the fade-in.
        /// </summary>
        public void ShowStartingMainRace()
        {
            this.SetEnableOne(this.WndFadeIn_2D, true);
            this.SetEnableOne(this.WndFadeIn_3D, true);
        }

        #endregion

        // Use this for initialization
        private void Awake()
        {
            Instance = this;
        }
    }
}

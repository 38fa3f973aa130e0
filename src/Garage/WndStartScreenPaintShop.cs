/*
 * Drives the paint shop screen. It asks StartScreenRootUiCtrl whether VR mode is on, then shows or
 * hides either the 2D colour palette or the 3D one. Each frame it polls back input and returns to
 * the garage once a press and a release have both been seen. It also holds VR helpers that ease
 * the 3D UI pivot nearer when the car is close. The VR check is repeated inside each method. When
 * the root controller is missing, that check falls back to non-VR and logs an error.
 */
using Garage;
using Storage;
using StartScreen;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Garage
{
    public class WndStartScreenPaintShop : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it holds whichever instance awoke last.
        /// </summary>
        public static WndStartScreenPaintShop Instance;

        public GameObject PivotFollow3dCamera;

        [Header("Correction UI distance in 3d")]
        public Transform CarZone;
        public Transform PivotDistanceZ;

        [Header("Show/Hide Panels")]
        public GameObject ColorPalette2d;
        public GameObject ColorPalette3d;

        [Header("Colors Palette 3d")]
        public RectTransform FromTransitionMove;
        public List<StartScreenColorSelectButton> ColorButtons3d;

        [Header("Colors Palette 2d")]
        public RectTransform FromTransitionMove2d;
        public List<StartScreenColorSelectButton> ColorButtons2d;

        [Header("debug values")]
        public bool is3dUiSnappedToCamera = false;
        public bool isFollowHead = false;
        /// <summary>
        /// Target local z for PivotDistanceZ, chosen on each call of UpdateDistanceUiWithCar.
        /// </summary>
        private float newZdistance;

        public float followSpeed = 5f;
        public float speedChangeDistanceUi = 1f;
        /// <summary>
        /// Overwritten by InitStartDistance with the pivot's own starting z, so the inspector value
        /// only lasts until that runs.
        /// </summary>
        public float DefaultDistance = 1f;
        public float MinimalDistance = .5f;

        /// <summary>
        /// Flipped on every palette-button click. It starts false, so the first click shows the
        /// palette and the second hides it.
        /// </summary>
        private bool isColorPaletteSwitced = false;

        /// <summary>
        /// Back is triggered only when both flags are set. They may be set on different frames and
        /// are cleared together once the back action runs.
        /// </summary>
        private bool isBackDown = false;
        private bool isBackUp = false;


        /// <summary>
        /// In VR only, this measures the world distance from CarZone to PivotDistanceZ. It picks
        /// MinimalDistance below 2.5 units and DefaultDistance otherwise, then moves the pivot's
        /// local z part of the way there. It needs to run every frame to converge.
        /// </summary>
        private void UpdateDistanceUiWithCar()
        {
            bool isVr = false;

            if (StartScreenRootUiCtrl.Instance)
            {
                isVr = StartScreenRootUiCtrl.Instance.GetIsVrMode();
            }
            else
            {
                Debug.LogError("ShowColorPalette : ShowColorPalette : StartScreenRootUiCtrl.Instance  == null");
            }

            if (!isVr)
            {
                return;
            }

            if (!CarZone)
            {
                Debug.LogError("WndStartScreenPaintShop : UpdateDistanceUiWithCar : CarZone == null");
                return;
            }
            // PivotDistanceZ is used here without its own null check, so it must be assigned
            // whenever CarZone is.
            float DistToCar = Vector3.Distance(CarZone.position, PivotDistanceZ.position);

            if (DistToCar < 2.5f)
            {
                newZdistance = MinimalDistance;
            }
            else
            {
                newZdistance = DefaultDistance;
            }

            Vector3 pos = PivotDistanceZ.localPosition;

            // The lerp factor is deltaTime times speed. With z 1, target 0.5, deltaTime 0.02 and
            // speed 1, z becomes 0.99, so the pivot closes about 2% of the gap that frame.
            pos.z = Mathf.Lerp(pos.z, newZdistance, Time.deltaTime * speedChangeDistanceUi);

            PivotDistanceZ.localPosition = pos;
        }

        /// <summary>
        /// Captures the pivot's scene-placed local z as the far distance, so easing back out
        /// returns to where the UI was authored. It does nothing outside VR or without CarZone.
        /// </summary>
        private void InitStartDistance()
        {
            bool isVr = false;

            if (StartScreenRootUiCtrl.Instance)
            {
                isVr = StartScreenRootUiCtrl.Instance.GetIsVrMode();
            }
            else
            {
                Debug.LogError("ShowColorPalette : ShowColorPalette : StartScreenRootUiCtrl.Instance  == null");
            }

            if (!isVr)
            {
                return;
            }

            if (!CarZone)
            {
                Debug.LogError("WndStartScreenPaintShop : UpdateDistanceUiWithCar : CarZone == null");
                return;
            }


            DefaultDistance = PivotDistanceZ.localPosition.z;
            // The target also starts at the far distance, so the pivot does not move until the car
            // comes within range.
            newZdistance = DefaultDistance;
        }


        /// <summary>
        /// Sets the flag that UpdateHeadFollow checks first.
        /// </summary>
        public void Set3dUiFolowHead(bool isFollow)
        {
            isFollowHead = isFollow;
        }

        /// <summary>
        /// Does nothing unless head-follow is enabled and VR mode is active.
        /// </summary>
        private void UpdateHeadFollow()
        {
            if(!isFollowHead)
            {
                return;
            }

            bool isVr = false;

            if (StartScreenRootUiCtrl.Instance)
            {
                isVr = StartScreenRootUiCtrl.Instance.GetIsVrMode();
            }
            else
            {
                Debug.LogError("ShowColorPalette : ShowColorPalette : StartScreenRootUiCtrl.Instance  == null");
            }

            if (!isVr)
            {
                return;
            }

            Debug.LogError("WndStartScreenPaintShop : UpdateHeadFollow : FIX NEW LOGIC !!!");
        }


        /// <summary>
        /// Toggles the palette and passes the new state on, so the UI follows the internal flag
        /// rather than the panel's current active state.
        /// </summary>
        public void OnClick_ShowColorButton()
        {
            Debug.Log("WndStartScreenPaintShop : OnClick_ShowColorButton");

            isColorPaletteSwitced = !isColorPaletteSwitced;
            ShowColorPalette(isColorPaletteSwitced);
        }

        /// <summary>
        /// Reached from the back button and from UpdateBackButton. It switches to the garage
        /// screen, then plays the click sound.
        /// </summary>
        public void OnClick_Back()
        {
            Debug.Log("WndStartScreenPaintShop : OnClickedBack");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.Show_Garage();
            }
            else
            {
                Debug.LogError("WndStartScreenStickers : OnClickedBack : StartScreenRootUiCtrl.Instance == null");
            }

            PlayClicklSnd();
        }


        private void PlayClicklSnd()
        {
            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.PlaySnd_ButtonClick();
            }
            else
            {
                Debug.LogError("PlayClicklSnd : tartScreenRootUiCtrl.Instance == null");
            }
        }

        /// <summary>
        /// Outside VR, the 2D panel is set directly to the requested state. In VR, showing is
        /// immediate, but hiding is delayed by a coroutine, so the 3D panel stays visible for 0.2 s
        /// after a hide request.
        /// </summary>
        public void ShowColorPalette(bool isShow)
        {
            bool isVr = false;

            if(StartScreenRootUiCtrl.Instance)
            {
                isVr = StartScreenRootUiCtrl.Instance.GetIsVrMode();
            }
            else
            {
                Debug.LogError("ShowColorPalette : ShowColorPalette : StartScreenRootUiCtrl.Instance  == null");
            }



            //show ui 2d
            if (!isVr)
            {
                // ColorPalette2d is not null-checked here, unlike in HideColorPalettesForce, so it
                // must be assigned in non-VR use.
                ColorPalette2d.SetActive(isShow);
            }

            Debug.Log("WndStartScreenPaintShop : ShowColorPalette FIX nned transiotion or not");

            //show ui 3d
            if (isVr)
            {
                if (isShow)
                {
                    ColorPalette3d.SetActive(isShow);

                    foreach (StartScreenColorSelectButton item in ColorButtons3d)
                    {
                    }
                }
                else
                {
                    // Each hide request starts its own coroutine, so several quick toggles can
                    // queue more than one delayed hide.
                    StartCoroutine(HideColorPalettesDelayed(0.2f));
                }
            }
        }

        /// <summary>
        /// Disables the 3D palette after the given delay. Only the 3D panel is touched, and Unity
        /// stops the coroutine if this GameObject is deactivated before it finishes.
        /// </summary>
        IEnumerator HideColorPalettesDelayed(float delay)
        {
            foreach (StartScreenColorSelectButton item in ColorButtons3d)
            {
            }

            Debug.Log("WndStartScreenPaintShop : HideColorPalettesDelayed FIX nned transiotion or not");

            yield return new WaitForSeconds(delay);
            ColorPalette3d.SetActive(false);
        }

        /// <summary>
        /// Hides both palettes at once without checking the mode, null-checking each panel and
        /// logging any that are missing.
        /// </summary>
        private void HideColorPalettesForce()
        {
            Debug.Log("WndStartScreenPaintShop : HideColorPalettesForce");

            if (ColorPalette2d)
            {
                ColorPalette2d.SetActive(false);
            }
            else
            {
                Debug.LogError("WndStartScreenPaintShop : ShowColorPaletteForce : ColorPalette2d == null");
            }

            if (ColorPalette3d)
            {
                ColorPalette3d.SetActive(false);
            }
            else
            {
                Debug.LogError("WndStartScreenPaintShop : ShowColorPaletteForceHideColorPalettesForce : ColorPalette3d == null");
            }
        }


        /// <summary>
        /// Escape sets the down flag on press and the up flag on release, so both are seen across
        /// two frames. A Jump or Cancel release sets both flags in the same frame, which fires back
        /// at once.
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


            // For example, pressing Escape sets only isBackDown. Releasing it on a later frame
            // sets isBackUp, so OnClick_Back runs once and both flags reset.
            if (isBackDown && isBackUp)
            {
                OnClick_Back();

                isBackDown = false;
                isBackUp = false;
            }
        }

        /// <summary>
        /// Registers the singleton before any Start runs, so other scripts can reach it from their
        /// own Start.
        /// </summary>
        private void Awake()
        {
            Instance = this;
        }


        /// <summary>
        /// Back input is the only per-frame work here.
        /// </summary>
        void Update()
        {
            UpdateBackButton();
        }

        private void LateUpdate()
        {
        }

        void Start()
        {
        }

    }
}

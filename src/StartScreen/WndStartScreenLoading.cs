/*
 * Shows race information and a load progress bar while the next scene loads, writing nearly every
 * value to both a 2D and a 3D copy of the window. OnEnable builds the name-to-image lookup, fills
 * the texts and level picture from either the tutorial settings or the selected level, resets
 * progress to zero and shows the not-loaded state. Repeated SetLoadingValue calls advance the bar,
 * and at 99 percent the window detaches from its parent to survive the scene change, recording the
 * camera-to-3D-canvas distance. The new scene can then refit it through the ApplyCanvasSetup,
 * ApplyNewWndPivot and ApplyCanvasCameraOffset calls, and OnClickedReady hands control to the
 * camera manager and destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GamePlay;

namespace StartScreen
{
    public class WndStartScreenLoading : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to whichever instance woke most recently; nothing here clears it when the
        /// window is destroyed.
        /// </summary>
        public static WndStartScreenLoading Instance;

        [Header("Continue button")]
        public GameObject m_ButtonContinue_2d;
        public GameObject m_ButtonContinue_3d;

        [Header("2d window values")]
        public Text TextBriefValue;
        public Text TextLapsValue;
        public Text TextRacersValue;
        public Text TextRaceNameValue;
        public Text TextTipsValue;
        public Text TextPercentsValue;
        public Slider ProgressBar;
        public GameObject PivotOnAllLoadedRoot;
        public GameObject PivotOnNotLoadedRoot;
        public GameObject BackGroundNotLoadStatic;
        public GameObject BackGroundLoadedAnimated;
        public RawImage m_LevelRawImage_Static_2d;
        public RawImage m_LevelRawImage_Animated_2d;

        [Header("3d window values")]
        public Text TextBriefValue_3d;
        public Text TextLapsValue_3d;
        public Text TextRacersValue_3d;
        public Text TextRaceNameValue_3d;
        public Text TextTipsValue_3d;
        public Text TextPercentsValue_3d;
        public Slider ProgressBar_3d;
        public GameObject PivotOnAllLoadedRoot_3d;
        public GameObject PivotOnNotLoadedRoot_3d;
        public GameObject BackGroundNotLoadStatic_3d;
        public GameObject BackGroundLoadedAnimated_3d;
        public RawImage m_LevelRawImage_Static_3d;
        public RawImage m_LevelRawImage_Animated_3d;

        [Header("Unpin loading to new scene setup:")]
        public Canvas m_MyCanvas_2D;
        public Canvas m_MyCanvas_3D;
        public Transform m_MyPivot_2D;
        public Transform m_MyPivot_3D;
        /// <summary>
        /// Baseline captured at unpin time and compared against the new scene's distance in
        /// ApplyCanvasCameraOffset.
        /// </summary>
        public float m_DistanceCameraStartScreen;
        /// <summary>
        /// Set once by UnpinLoadingWndForNewScene and never reset, so later calls from
        /// SetLoadingValue or OnEnable do nothing.
        /// </summary>
        bool _isUnpinned;

        [Header("Loading level images:")]
        public Transform m_LoadingScreensParent;
        List<Image> m_LoadingScreens;
        /// <summary>
        /// Keyed by the GameObject name of each child image; RefreshData looks entries up by scene
        /// name or "Tutorial_Level".
        /// </summary>
        Dictionary<string, Image> m_LoadingsImagesDict;
        bool m_LoadingImagesIsInited = false;

        /// <summary>
        /// Runs once per window: measures the main camera's distance to the 3D canvas, then
        /// detaches the window and marks it to persist. DontDestroyOnLoad applies only to root
        /// objects, so clearing the parent first is what lets the window outlive the scene load.
        /// Needs a camera tagged MainCamera in the scene at call time.
        /// </summary>
        public void UnpinLoadingWndForNewScene()
        {
            if (_isUnpinned)
                return;

            Debug.LogError("===============UnpinLoadingWndForNewScene");

            // DistanceCamStartScreenToCanv
            m_DistanceCameraStartScreen = Vector3.Distance(Camera.main.transform.position, m_MyCanvas_3D.transform.position);

            transform.parent = null;
            DontDestroyOnLoad(transform.gameObject);
            _isUnpinned = true;
        }

        /// <summary>
        /// Copies canvas settings from a canvas supplied by the new scene; a missing own 2D canvas
        /// is logged and nothing changes.
        /// </summary>
        public void ApplyCanvasSetup_2D(Canvas _newSettings)
        {
            if (m_MyCanvas_2D == null)
            {
                Debug.LogError("WndStartScreenLoading : ApplyCanvasSetup_2D : m_MyCanvas_2d == null)");
                return;
            }

            ApplyCanvasAny(_newSettings, m_MyCanvas_2D);
        }

        public void ApplyCanvasSetup_3D(Canvas _newSettings)
        {
            if (m_MyCanvas_3D == null)
            {
                Debug.LogError("WndStartScreenLoading : ApplyCanvasSetup_3D : m_MyCanvas_3d == null)");
                return;
            }

            ApplyCanvasAny(_newSettings, m_MyCanvas_3D);

        }

        /// <summary>
        /// Render mode, scale factor and world camera come from the source. Sorting order is forced
        /// to 1 whatever the source uses.
        /// </summary>
        private void ApplyCanvasAny(Canvas _copyFrom, Canvas _applyTo)
        {
            _applyTo.renderMode = _copyFrom.renderMode;
            _applyTo.scaleFactor = _copyFrom.scaleFactor;
            _applyTo.sortingOrder = 1;
            _applyTo.worldCamera = _copyFrom.worldCamera;

            RectTransform _copyFromRectTr = _copyFrom.transform.GetComponent<RectTransform>();
            RectTransform _applyToRectTr = _applyTo.transform.GetComponent<RectTransform>();
            // Position and scale are copied only when both canvases have a RectTransform;
            // otherwise only the logged error remains.
            if (_copyFromRectTr && _applyToRectTr)
            {
                _applyToRectTr.localScale = _copyFromRectTr.localScale;
                _applyToRectTr.position = _copyFromRectTr.position;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : ApplyCanvasAny : _copyFromRectTr == null OR _applyToRectTr == null");
            }
            CanvasScaler _canvScaler = _applyTo.transform.GetComponent<CanvasScaler>();

            // The scaler is not copied from the source; it is always set to this fixed reference
            // resolution in ScaleWithScreenSize mode.
            _canvScaler.referenceResolution = new Vector2(1334f, 750f);
            _canvScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        }

        /// <summary>
        /// Moves the 2D window root onto a pivot transform provided by the new scene.
        /// </summary>
        public void ApplyNewWndPivot_2D(Transform _copyFrom)
        {
            if (m_MyPivot_2D == null)
            {
                Debug.LogError("WndStartScreenLoading : ApplyNewWndPivot_2D : m_MyPivot_2D == null");
                return;
            }

            ApplyNewPivotAny(_copyFrom, m_MyPivot_2D);
        }

        public void ApplyNewWndPivot_3D(Transform _copyFrom)
        {
            if (m_MyPivot_3D == null)
            {
                Debug.LogError("WndStartScreenLoading : ApplyNewWndPivot_3D : m_MyPivot_3D == null");
                return;
            }

            ApplyNewPivotAny(_copyFrom, m_MyPivot_3D);
        }

        /// <summary>
        /// Position and rotation are copied in world space, while scale is copied as a local value.
        /// </summary>
        private void ApplyNewPivotAny(Transform _copyFrom, Transform _applyTo)
        {
            _applyTo.position = _copyFrom.position;
            _applyTo.rotation = _copyFrom.rotation;
            _applyTo.localScale = _copyFrom.localScale;
        }

        /// <summary>
        /// Shifts the 3D canvas along its local z by the change in camera distance since unpinning.
        /// Example: distance 10 at unpin and 6 now gives needMove 4, so a local z of 2 becomes -2.
        /// It is meaningful only after UnpinLoadingWndForNewScene has recorded the baseline.
        /// </summary>
        public void ApplyCanvasCameraOffset(float _newDistance)
        {
            float _needMove = m_DistanceCameraStartScreen - _newDistance;

            Vector3 _newLocalPos = m_MyCanvas_3D.transform.localPosition;
            _newLocalPos.z -= _needMove;

            m_MyCanvas_3D.transform.localPosition = _newLocalPos;
        }

        /// <summary>
        /// Button handler for the loaded state. Both modes tell the camera manager that the player
        /// continued and then destroy the window; only single player also calls OnAllAiInstanced.
        /// </summary>
        public void OnClickedReady()
        {
            Debug.Log("WndStartScreenLoading : OnClickedReady");

            PlayClicklSnd();

            if (RCCameraManager.Instance)
            {
                RCCameraManager.Instance.OnClickedContinueFromLoadingScreen();
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : OnClickedReady : RCCameraManager.Instance == null");
            }

            if (GlobalMultiplayerValues.IsMultiplayer)
            {
                Destroy(transform.gameObject);
            }
            else
            {
                if (RCCameraManager.Instance)
                {
                    RCCameraManager.Instance.OnAllAiInstanced();
                }
                else
                {
                    Debug.LogError("WndStartScreenLoading : OnClickedReady : RCCameraManager.Instance == null ");
                }
                Destroy(transform.gameObject);
            }
        }

        /// <summary>
        /// Plays the click through whichever root UI controller exists, or through both if both are
        /// present.
        /// </summary>
        void PlayClicklSnd()
        {
            if (StartScreenRootUiCtrl.Instance)
                StartScreenRootUiCtrl.Instance.PlaySnd_ButtonClick();

            if (GamePlayRootUiCtrl.Instance)
                GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
        }

        /// <summary>
        /// Switches both the 2D and 3D views between the loaded and not-loaded groups, always
        /// setting each pair to opposite states. Only the first flag affects the result.
        /// </summary>
        public void ShowContinueButton(bool _isShow, bool _isMultiplayer)
        {
            bool _isLoaded = _isShow;

            BackSetLoaded(_isLoaded);

            if (PivotOnAllLoadedRoot)
            {
                PivotOnAllLoadedRoot.SetActive(_isLoaded);

            }
            else
                Debug.LogError("WndStartScreenLoading : CheckForOnLoadAllShow : PivotOnAllLoadedRoot == null");

            if (PivotOnNotLoadedRoot)
            {
                PivotOnNotLoadedRoot.SetActive(!_isLoaded);
            }
            else
                Debug.LogError("WndStartScreenLoading : CheckForOnLoadAllShow : PivotOnNotLoadedRoot == null");

            // 3d
            if (PivotOnAllLoadedRoot_3d)
            {
                PivotOnAllLoadedRoot_3d.SetActive(_isLoaded);

            }
            else
                Debug.LogError("WndStartScreenLoading : CheckForOnLoadAllShow : PivotOnAllLoadedRoot_3d == null");

            if (PivotOnNotLoadedRoot_3d)
            {
                PivotOnNotLoadedRoot_3d.SetActive(!_isLoaded);
            }
            else
                Debug.LogError("WndStartScreenLoading : CheckForOnLoadAllShow : PivotOnNotLoadedRoot_3d == null");
        }

        /// <summary>
        /// The static background shows while loading and the animated one once loaded, in both
        /// views; missing objects are skipped without a log.
        /// </summary>
        void BackSetLoaded(bool isLoaded)
        {
            if (BackGroundNotLoadStatic)
                BackGroundNotLoadStatic.SetActive(!isLoaded);

            if (BackGroundLoadedAnimated)
                BackGroundLoadedAnimated.SetActive(isLoaded);


            // 3d			
            if (BackGroundNotLoadStatic_3d)
                BackGroundNotLoadStatic_3d.SetActive(!isLoaded);

            if (BackGroundLoadedAnimated_3d)
                BackGroundLoadedAnimated_3d.SetActive(isLoaded);
        }

        /// <summary>
        /// Maps raw progress to the bar by dividing by 0.9 in both branches; the branches differ
        /// only in the percent shown. Example: f = 0.45 sets the bar to 0.5 and the text to "45 %",
        /// while f = 0.9 sets the bar to 1.0 and the text to "100 %".
        /// </summary>
        public void SetLoadingValue(float f)
        {
            float _loadingPercent = 0;

            if (f < 0.9f)
            {
                ProgressBar.value = f / 0.9f;
                ProgressBar_3d.value = f / 0.9f;

                _loadingPercent = f * 100;
            }
            else
            {
                ProgressBar.value = f / 0.9f;
                ProgressBar_3d.value = f / 0.9f;

                _loadingPercent = (f / 0.9f) * 100;
            }

            SetPercentsValue(_loadingPercent);


            // Below 0.9 the percent is at most about 89.9, so only the upper branch can reach this
            // unpin.
            if (_loadingPercent >= 99)
                UnpinLoadingWndForNewScene();
        }

        /// <summary>
        /// Truncates rather than rounds, so 99.9 is shown as "99 %".
        /// </summary>
        void SetPercentsValue(float val)
        {
            if (TextPercentsValue)
                TextPercentsValue.text = (int)val + " %";
            else
                Debug.LogError("WndStartScreenLoading : SetPercentsValue : TextPercentsValue == null");


            if (TextPercentsValue_3d)
                TextPercentsValue_3d.text = (int)val + " %";
            else
                Debug.LogError("WndStartScreenLoading : TextPercentsValue_3d : TextPercentsValue == null");
        }

        /// <summary>
        /// Writes the same string to the 2D and 3D labels. A missing label is logged and the other
        /// one is still set; the remaining text setters follow this pattern.
        /// </summary>
        void SetLaps(string s)
        {
            if (TextLapsValue)
            {
                TextLapsValue.text = s;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetLaps : TextLapsValue == null");
            }

            // 3d
            if (TextLapsValue_3d)
            {
                TextLapsValue_3d.text = s;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetLaps : TextLapsValue_3d == null");
            }
        }

        void SetRacers(string s)
        {
            if (TextRacersValue)
            {
                TextRacersValue.text = s;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetRacers : TextRacersValue == null");
            }

            // 3d
            if (TextRacersValue_3d)
            {
                TextRacersValue_3d.text = s;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetRacers : TextRacersValue_3d == null");
            }
        }

        void SetRaceName(string s)
        {
            if (TextRaceNameValue)
            {
                TextRaceNameValue.text = s;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetRaceName : TextRaceNameValue == null");
            }

            // 3d
            if (TextRaceNameValue_3d)
            {
                TextRaceNameValue_3d.text = s;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetRaceName : TextRaceNameValue_3d == null");
            }
        }

        /// <summary>
        /// Writes the brief text to both views.
        /// </summary>
        void SetBrief(string s)
        {
            if (TextBriefValue)
            {
                TextBriefValue.text = s;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetRaceName : TextRaceNameValue == null");
            }
            // 3d
            if (TextBriefValue_3d)
            {
                TextBriefValue_3d.text = s;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetRaceName : TextBriefValue_3d == null");
            }
        }

        /// <summary>
        /// Writes the tip text to both views.
        /// </summary>
        void SetTip(string s)
        {
            if (TextTipsValue)
            {
                TextTipsValue.text = s;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetTip : TextTipsValue == null");
            }

            // 3d
            if (TextTipsValue_3d)
            {
                TextTipsValue_3d.text = s;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetTip : TextTipsValue == null");
            }
        }

        /// <summary>
        /// Builds the lookup at most once, from the Image components on the direct children of
        /// m_LoadingScreensParent. Children without an Image are skipped. It is called from both
        /// OnEnable and Start, and since OnEnable runs first, the flag stops Start from rebuilding.
        /// </summary>
        void InitLoadingImages()
        {
            // This check comes before the init flag, so with no parent the flag stays false and
            // the dictionary is never created.
            if (m_LoadingScreensParent == null)
            {
                Debug.LogError("WndStartScreenLoading : InitLoadingImages : m_LoadingScreensParent == null");
                return;
            }

            if (m_LoadingImagesIsInited)
                return;

            // init
            m_LoadingScreens = new List<Image>();

            foreach (Transform _childTr in m_LoadingScreensParent.transform)
            {
                Image _childImg = _childTr.GetComponent<Image>();

                if (_childImg)
                {
                    m_LoadingScreens.Add(_childImg);
                }
            }

            m_LoadingsImagesDict = new Dictionary<string, Image>();

            foreach (Image _availImg in m_LoadingScreens)
            {
                string _key = _availImg.name;

                Debug.Log("_key" + _key);
                // When two children share a name, the first one added stays and later ones are
                // only logged.
                if (!m_LoadingsImagesDict.ContainsKey(_key))
                {
                    m_LoadingsImagesDict.Add(_key, _availImg);
                }
                else
                {
                    Debug.Log("trying add again key = " + _key + " . ignoring");
                }
            }

            m_LoadingImagesIsInited = true;
        }

        /// <summary>
        /// Looks up the image named after the level and pushes its texture to all four level
        /// pictures. An unknown name logs an error and leaves the previous textures in place.
        /// </summary>
        void RefreshLoadingImage(string _levelName)
        {
            Debug.LogError("====== RefreshLoadingImage : " + _levelName);

            if (!m_LoadingImagesIsInited)
            {
                Debug.LogError("RefreshLoadingImage !!!");
            }

            if (m_LoadingsImagesDict.ContainsKey(_levelName))
            {
                // Uses the Image's mainTexture, which is the texture behind its sprite, so the
                // RawImages can show it directly.
                Texture _img = m_LoadingsImagesDict[_levelName].mainTexture;

                SetImage(_img);
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : RefreshLoadingImage : not exist loadig image.  try show \"" + _levelName + "\" ");
            }
        }

        /// <summary>
        /// Assigns one texture to the static and animated pictures in both views, logging each one
        /// that is missing.
        /// </summary>
        void SetImage(Texture _tex)
        {
            if (m_LevelRawImage_Static_2d != null)
            {
                m_LevelRawImage_Static_2d.texture = _tex;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetImage : m_LevelRawImage_Static_2d == null");
            }

            if (m_LevelRawImage_Animated_2d != null)
            {
                m_LevelRawImage_Animated_2d.texture = _tex;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetImage : m_LevelRawImage_Animated_2d == null");
            }

            if (m_LevelRawImage_Static_3d != null)
            {
                m_LevelRawImage_Static_3d.texture = _tex;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetImage : m_LevelRawImage_Static_3d == null");
            }

            if (m_LevelRawImage_Animated_3d != null)
            {
                m_LevelRawImage_Animated_3d.texture = _tex;
            }
            else
            {
                Debug.LogError("WndStartScreenLoading : SetImage : m_LevelRawImage_Animated_3d == null");
            }
        }

        /// <summary>
        /// Gathers the five display strings and the image key, starting from placeholder defaults
        /// that remain if no data source is found.
        /// </summary>
        void RefreshData()
        {
            string bri = "race name value";
            string rnm = "race name value";
            string lap = "l_";
            string rac = "r_";
            string tip = "r_";
            string _levelName = "scene name";

            bool _isTntoralSubmited = false;


            if (LevelSelectionMenuManger.Instance)
            {
                _isTntoralSubmited = LevelSelectionMenuManger.Instance.GetIsNowTutorial();
            }
            else
            {
                Debug.LogError("WndLoadingScreen : RefreshData : LevelSelectionMenuManger.Instance == null");
            }

            // In tutorial mode each string comes from the level menu's tutor_ fields, and the
            // image key is fixed to "Tutorial_Level".
            if (_isTntoralSubmited)
            {
                _levelName = "Tutorial_Level";

                if (LevelSelectionMenuManger.Instance)
                {
                    rnm = LevelSelectionMenuManger.Instance.tutor_RaceName;
                }

                if (LevelSelectionMenuManger.Instance)
                {
                    lap = LevelSelectionMenuManger.Instance.tutor_Laps;
                }

                if (LevelSelectionMenuManger.Instance)
                {
                    rac = LevelSelectionMenuManger.Instance.tutor_Racers;
                }

                if (LevelSelectionMenuManger.Instance)
                {
                    bri = LevelSelectionMenuManger.Instance.tutor_Brief;
                }

                if (LevelSelectionMenuManger.Instance)
                {
                    tip = LevelSelectionMenuManger.Instance.tutor_Tips;
                }

                Debug.Log("WndLoadingScreen : RefreshData : isTutorial == true, ovveriding strings");
            }
            else
            {
                // Otherwise the globally selected level supplies name, scene, brief, laps and AI
                // count. Example: noOfLaps 3 and noOfAis 5 show as "3" and "5".
                solneNiaLevel _level = solneNiaGlobalLevelDefinition.selectedLevel;


                if (_level != null)
                {
                    rnm = _level.levelNAME;
                    _levelName = _level.levelSpecDefinition.sceneName;
                    bri = _level.LevelBriefText;

                    int _lapsVal = _level.levelSpecDefinition.levelDifficultyDefiniton.noOfLaps;
                    int _racers = _level.levelSpecDefinition.levelDifficultyDefiniton.noOfAis;

                    lap = _lapsVal.ToString();
                    rac = _racers.ToString();

                    // The tip comes from the season manager rather than from the level object.
                    solneNiaSeasonManager _seasonManager = solneNiaSeasonManager.getInstance();
                    tip = _seasonManager.getLeveltip();
                }
                else
                {
                    Debug.LogError("WndLoadingScreen : RefreshData : currentLevel == null");
                }
            }

            // Texts are written first, then the image is refreshed; the image lookup depends on
            // InitLoadingImages having run earlier.
            SetRaceName(rnm);
            SetLaps(lap);
            SetRacers(rac);
            SetTip(tip);
            SetBrief(bri);

            RefreshLoadingImage(_levelName);
        }

        /// <summary>
        /// Registers the singleton and asks Unity to keep the object across scene loads.
        /// </summary>
        void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(transform.gameObject);
        }

        void Start()
        {
            InitLoadingImages();
        }

        /// <summary>
        /// Each enable resets the window. Images are initialised before RefreshData because the
        /// image lookup reads the dictionary. SetLoadingValue(0) leaves the bar at 0 and the text
        /// at "0 %" without unpinning, and the not-loaded groups are shown.
        /// </summary>
        void OnEnable()
        {
            InitLoadingImages();
            RefreshData();
            SetLoadingValue(0f);
            ShowContinueButton(false, false);

            // In multiplayer the window is unpinned right away instead of waiting for progress to
            // reach 99 percent.
            if (GlobalMultiplayerValues.IsMultiplayer)
            {
                UnpinLoadingWndForNewScene();
                ShowContinueButton(false, true);
            }
        }
    }
}

using UnityEngine;

namespace StartScreen
{
    /// <summary>
    /// Moves the start-screen camera between the menu points: main menu, settings, race select and
    /// car select. Each Play* call eases the camera from where it is now to the named point and
    /// plays the camera-move sound; a new call takes over from a move that is still running.
    /// The set last awake becomes the static Instance.
    /// </summary>
    public class StartScreenCameraMotionCtrl : MonoBehaviour
    {
        public static StartScreenCameraMotionCtrl Instance;

        [Header("Camera to move (Camera.main when empty):")]
        public Transform m_Camera;

        [Header("Menu points:")]
        public Transform m_PointMain;
        public Transform m_PointSettings;
        public Transform m_PointSelectRace;
        public Transform m_PointSelectCar_CARS;

        [Header("Speed (moves per second):")]
        public float m_MoveSpeed = 0.5f;
        public float m_AwakeMoveSpeed = 0.2f;

        [Header("Debug:")]
        public Transform m_CurrentPoint;

        private Vector3 _startPos;
        private Quaternion _startRot;
        private float _progress;
        private float _speed;
        private bool _isMoving = false;

        public void PlayAwake_Main()
        {
            MoveTo(m_PointMain, m_AwakeMoveSpeed, "PlayAwake_Main");
        }

        public void PlayMainToSettings()
        {
            MoveTo(m_PointSettings, m_MoveSpeed, "PlayMainToSettings");
        }

        public void PlayBack_Settings_toMainMenu()
        {
            MoveTo(m_PointMain, m_MoveSpeed, "PlayBack_Settings_toMainMenu");
        }

        public void PlayMain_SelectRace()
        {
            MoveTo(m_PointSelectRace, m_MoveSpeed, "PlayMain_SelectRace");
        }

        public void PlayBackSelectRace_toMainMenu()
        {
            MoveTo(m_PointMain, m_MoveSpeed, "PlayBackSelectRace_toMainMenu");
        }

        public void PlaySelectRace_SelectCar_CARS()
        {
            MoveTo(m_PointSelectCar_CARS, m_MoveSpeed, "PlaySelectRace_SelectCar_CARS");
        }

        public void PlayBackSelectCar_CARS_toSelectRace()
        {
            MoveTo(m_PointSelectRace, m_MoveSpeed, "PlayBackSelectCar_CARS_toSelectRace");
        }

        /// <summary>
        /// Starts a move from the camera's current pose, so a move still running is taken over
        /// from wherever it has got to.
        /// </summary>
        private void MoveTo(Transform _point, float _moveSpeed, string _moveName)
        {
            Debug.Log("StartScreenCameraMotionCtrl : " + _moveName);

            if (m_Camera == null && Camera.main)
            {
                m_Camera = Camera.main.transform;
            }

            if (m_Camera == null)
            {
                Debug.LogError("StartScreenCameraMotionCtrl : " + _moveName + " : m_Camera == null");
                return;
            }

            if (_point == null)
            {
                Debug.LogError("StartScreenCameraMotionCtrl : " + _moveName + " : menu point == null (inspector value)");
                return;
            }

            _startPos = m_Camera.position;
            _startRot = m_Camera.rotation;
            _progress = 0f;
            _speed = _moveSpeed;
            m_CurrentPoint = _point;
            _isMoving = true;

            PlayMoveSnd();
        }

        /// <summary>
        /// Progress grows by deltaTime * speed, so a speed of 0.5 takes 2 seconds; the camera
        /// snaps onto the point at the end. A speed of 0 or less moves at once.
        /// </summary>
        private void UpdateMove()
        {
            if (!_isMoving)
            {
                return;
            }

            if (m_Camera == null || m_CurrentPoint == null)
            {
                _isMoving = false;
                return;
            }

            if (_speed > 0f)
            {
                _progress += Time.deltaTime * _speed;
            }
            else
            {
                _progress = 1f;
            }

            if (_progress >= 1f)
            {
                m_Camera.position = m_CurrentPoint.position;
                m_Camera.rotation = m_CurrentPoint.rotation;
                _isMoving = false;
                return;
            }

            m_Camera.position = Vector3.Lerp(_startPos, m_CurrentPoint.position, _progress);
            m_Camera.rotation = Quaternion.Lerp(_startRot, m_CurrentPoint.rotation, _progress);
        }

        private void PlayMoveSnd()
        {
            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.PlaySnd_PegasCamMove();
            }
            else
            {
                Debug.LogError("StartScreenCameraMotionCtrl : PlayMoveSnd : StartScreenRootUiCtrl.Instance == null");
            }
        }

        void Awake()
        {
            Instance = this;
        }

        void Update()
        {
            UpdateMove();
        }
    }
}

/*
 * Drives a room-list lobby screen that exists in parallel 2D and 3D variants, plus a world-space
 * VR keyboard for editing names. DisplayRoomDetails clears the column grids of both variants and
 * refills them with one row per LevelRoom, or switches to a "no rooms" panel when the list is null
 * or empty. Name edits, from the regular input fields or the VR keyboard, go through SetNamePlayer
 * and SetNameRoom to MenuLobby.Instance. Toggling the VR keyboard sets a target position and scale
 * that Update eases toward for two seconds, and a hide also deactivates the keyboard after one
 * second. Update also polls Escape, Jump and Cancel to trigger the same back action as the back
 * button.
 */
using static MenuLobby;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StartScreen
{
    public class WndStartScreenRoomDetails : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so when several of these components exist, the one that awoke last is
        /// the one referenced here.
        /// </summary>
        public static WndStartScreenRoomDetails Instance;
        [Header("2d values:")]
        public GameObject m_UiActiveRoomDetails_2D;
        public GameObject m_UiRoomNameGrid_2D;
        public GameObject m_UiMaxPlayerGrid_2D;
        public GameObject m_UiRemainingTimeGrid_2D;
        public GameObject m_UiPingGrid_2D;
        public GameObject m_RoomDetailsDisplayPanel_2D;
        public GameObject m_NoRoomDisplay_2D;
        public InputField m_InpPlayerName_2d;
        public InputField m_InpRoomName_2d;
        [Header("3d values:")]
        public GameObject m_UiActiveRoomDetails_3D;
        public GameObject m_UiRoomNameGrid_3D;
        public GameObject m_UiMaxPlayerGrid_3D;
        public GameObject m_UiRemainingTimeGrid_3D;
        public GameObject m_UiPingGrid_3D;
        public GameObject m_RoomDetailsDisplayPanel_3D;
        public GameObject m_NoRoomDisplay_3D;
        public InputField m_InpPlayerName_3d;
        [Space]
        public GameObject m_JoinRoomButtonPrefab;
        public GameObject m_JoinRoomButtonPrefab_3d;
        [Space]
        public GameObject m_DefaultTextPrefab;

        [Space]
        [Header("Vr Keyboard")]
        public GameObject m_PivotKeboardVr;
        public CurvedVRKeyboard.KeyboardStatus m_KeyBoardComponent;
        public InputField m_InputFieldVr_PlayerName;
        public InputField m_InputFieldVr_RoomName;
        public Transform m_KeyboardOnShowedTransform;
        public Transform m_KeyboardOnHidedTransform;
        bool _isKeyBoardShowed;
        /// <summary>
        /// Time of the last show or hide; UpdateVrKeyboardAnimation only moves the keyboard during
        /// the two seconds after this.
        /// </summary>
        float _lastTimeShowKeyboard;
        /// <summary>
        /// The input field the VR keyboard is editing now; null while it is closed, and clicking
        /// this same field again closes and saves.
        /// </summary>
        InputField _currentInputField;
        /// <summary>
        /// Target world position and local scale that UpdateVrKeyboardAnimation eases toward; set
        /// by SetKeyBoardShowAnimation or SetKeyBoardHideAnimation.
        /// </summary>
        Vector3 _keyBoardNewPos;
        Vector3 _keyBoardNewScale;
        /// <summary>
        /// Pending delayed deactivation; a show stops it so that reopening within a second of
        /// hiding is not switched off afterwards.
        /// </summary>
        Coroutine _hideKeyboardCoroutine;

        /// <summary>
        /// Multiplied by Time.deltaTime as the lerp fraction: at 5 and 60 fps each frame covers
        /// about 5/60, roughly 8%, of the remaining distance.
        /// </summary>
        public float m_SpeedHideShowKeyBoard = 5.0f;
        /// <summary>
        /// The list last passed to DisplayRoomDetails, stored as given, including null or empty.
        /// </summary>
        private List<LevelRoom> _lastRooms;
        /// <summary>
        /// Latched flags for the back input; the back action fires once both are set, possibly on
        /// different frames, and both are then cleared.
        /// </summary>
        private bool isBackDown;
        private bool isBackUp;

        #region Common
        /// <summary>
        /// An exactly empty name is ignored, but a null name is not equal to string.Empty and is
        /// forwarded.
        /// </summary>
        void SetNameRoom(string name)
        {
            if (name == string.Empty)
                return;
            if (MenuLobby.Instance)
            {
                MenuLobby.Instance.onRoomNameUpdateEnd(name);
            }
            else
            {
                Debug.LogError("WndStartScreenRoomDetails : SetNameRoom : MenuLobby.Instance == null");
            }
        }

        void SetNamePlayer(string name)
        {
            if (name == string.Empty)
                return;
            if (MenuLobby.Instance)
            {
                MenuLobby.Instance.onPlayerNameUpdateEnd(name);
            }
            else
            {
                Debug.LogError("WndStartScreenRoomDetails : SetNameRoom : MenuLobby.Instance == null");
            }
        }

        #endregion

        #region VR KeyBoard
        /// <summary>
        /// A show binds the keyboard component to inp, so inp must be non-null then; a hide unbinds
        /// it. Both paths restart the two-second animation window through _lastTimeShowKeyboard.
        /// </summary>
        void ShowKeyBoard(bool isShow, InputField inp)
        {
            _lastTimeShowKeyboard = Time.time;

            if (isShow)
            {
                if (_hideKeyboardCoroutine != null)
                    StopCoroutine(_hideKeyboardCoroutine);
                if (m_PivotKeboardVr)
                {
                    m_PivotKeboardVr.SetActive(true);
                    SetKeyBoardShowAnimation();

                }
                else
                {
                    Debug.LogError("WndStartScreenRoomDetails : ShowKeyBoard : m_PivotKeboardVr == null");
                }

            }
            else
            {
                SetKeyBoardHideAnimation();
                // The one-second delay lets the pivot ease toward the hidden transform before it
                // is deactivated.
                _hideKeyboardCoroutine = StartCoroutine(HideKeyboardTimed(1));

            }

            if (isShow)
            {
                m_KeyBoardComponent.targetGameObject = inp.gameObject;
                m_KeyBoardComponent.typeHolder = inp;
                // Seeding output with the field's current text lets typing continue from the
                // existing value.
                m_KeyBoardComponent.output = inp.text;

            }

            if (!isShow)
            {
                // Unbinding stops keys from writing into the field that was just closed.
                m_KeyBoardComponent.targetGameObject = null;
                m_KeyBoardComponent.typeHolder = null;
            }
            
        }

        /// <summary>
        /// Deactivates the keyboard at once, with no animation; Awake uses it so the keyboard
        /// starts hidden.
        /// </summary>
        void HideKeyboardForce()
        {
            if (m_PivotKeboardVr)
            {
                m_PivotKeboardVr.SetActive(false);
            }
            else
            {
                Debug.LogError("WndStartScreenRoomDetails : HideKeyboardForce : m_PivotKeboardVr == null");
            }
        }

        IEnumerator HideKeyboardTimed(float t)
        {
            yield return new WaitForSeconds(t);

            if (m_PivotKeboardVr)
            {
                m_PivotKeboardVr.SetActive(false);
            }
            else
            {
                Debug.LogError("WndStartScreenRoomDetails : ShowKeyBoard : m_PivotKeboardVr == null");
            }
        }

        /// <summary>
        /// Chooses the name to save by comparing against the two VR field references; any other
        /// field does nothing.
        /// </summary>
        void SaveInputData(InputField inp)
        {
            if (inp == m_InputFieldVr_PlayerName)
            {
                SetNamePlayer(inp.text);
            }
            if (inp == m_InputFieldVr_RoomName)
            {
                SetNameRoom(inp.text);
            }
        }

        /// <summary>
        /// A second click on the open field closes and saves it. A click on a different field
        /// rebinds the keyboard without saving the one that was open.
        /// </summary>
        public void OnClick_VR_ChangeNameRoom(InputField inp)
        {
            if (_currentInputField == inp)
            {
                ShowKeyBoard(false, null);
                SaveInputData(_currentInputField);
                _currentInputField = null;
            }
            else
            {
                ShowKeyBoard(true, inp);
                _currentInputField = inp;
            }
        }

        /// <summary>
        /// Same logic as OnClick_VR_ChangeNameRoom; which name gets saved depends on the reference
        /// check in SaveInputData, not on which handler ran.
        /// </summary>
        public void OnClick_VR_ChangeNamePlayer(InputField inp)
        {
            if (_currentInputField == inp)
            {
                ShowKeyBoard(false, null);
                SaveInputData(_currentInputField);
                _currentInputField = null;
            }
            else
            {
                ShowKeyBoard(true, inp);
                _currentInputField = inp;
            }
        }

        /// <summary>
        /// Closes the keyboard and saves whichever field was open.
        /// </summary>
        public void OnClick_VR_OkCloseKyboard()
        {
            ShowKeyBoard(false, null);
            SaveInputData(_currentInputField);
            _currentInputField = null;
        }

        #endregion

        #region KEYBOARD ANIMATION
        /// <summary>
        /// Only sets the targets; the movement itself happens each frame in
        /// UpdateVrKeyboardAnimation.
        /// </summary>
        void SetKeyBoardHideAnimation()
        {
            _keyBoardNewPos = m_KeyboardOnHidedTransform.position;
            _keyBoardNewScale = m_KeyboardOnHidedTransform.localScale;
        }

        void SetKeyBoardShowAnimation()
        {
            _keyBoardNewPos = m_KeyboardOnShowedTransform.position;
            _keyBoardNewScale = m_KeyboardOnShowedTransform.localScale;
        }

        /// <summary>
        /// Exponential easing: at speed 5 and 60 fps, about 120 frames in the two-second window
        /// leave roughly (1 - 5/60)^120, about 0.00003, of the gap, so the keyboard effectively
        /// reaches its target.
        /// </summary>
        void UpdateVrKeyboardAnimation()
        {
            // Past two seconds after the last toggle the pivot's transform is left alone.
            if (Time.time - _lastTimeShowKeyboard > 2.0f)
                return;

            m_PivotKeboardVr.transform.position = Vector3.Lerp(m_PivotKeboardVr.transform.position, _keyBoardNewPos,
                Time.deltaTime * m_SpeedHideShowKeyBoard);
            m_PivotKeboardVr.transform.localScale = Vector3.Lerp(m_PivotKeboardVr.transform.localScale, _keyBoardNewScale,
                Time.deltaTime * m_SpeedHideShowKeyBoard);
        }


        #endregion



        #region ROOM DETAIL LIST:
        /// <summary>
        /// Passing a non-empty list rebuilds every row from scratch; passing null or an empty list
        /// only swaps the visible panels.
        /// </summary>
        public void DisplayRoomDetails(List<LevelRoom> AllCurrentLevelRacingRooms)
        {
            Debug.LogError("REDRAW ROOMS");

            List<LevelRoom> RoomsToDisplay = AllCurrentLevelRacingRooms;
            if (RoomsToDisplay != null)
            {
                if (RoomsToDisplay.Count > 0)
                {
                    // Destroy takes effect at the end of the frame, so during this frame the old
                    // children still sit beside the new ones.
                    DestroyChilds(m_UiRoomNameGrid_2D);
                    DestroyChilds(m_UiRemainingTimeGrid_2D);
                    DestroyChilds(m_UiMaxPlayerGrid_2D);
                    DestroyChilds(m_UiPingGrid_2D);

                    DestroyChilds(m_UiRoomNameGrid_3D);
                    DestroyChilds(m_UiRemainingTimeGrid_3D);
                    DestroyChilds(m_UiMaxPlayerGrid_3D);
                    DestroyChilds(m_UiPingGrid_3D);

                    // Shows the detail panels and hides the no-room panels before the rows are
                    // added.
                    DisplayNoRooms(false);

                    m_UiActiveRoomDetails_2D.SetActive(true);
                    m_UiActiveRoomDetails_3D.SetActive(true);

                    #region CREATE ROOM IN UI:
                    // Each room adds one item to each filled column of both variants in the same
                    // order, which keeps the rows lined up across columns.
                    foreach (LevelRoom aRoom in RoomsToDisplay)
                    {
                        GameObject theTextGO;
                        Quaternion quatzero = Quaternion.Euler(Vector3.zero);
                        Vector3 vone = Vector3.one;

                        #region ROOM NAME:
                        // Instantiated at the world origin, then reparented with its local
                        // rotation, scale and position reset so that it fits the grid at unit
                        // scale. RoomDetailListItem keeps the room name for the join button.
                        theTextGO = Instantiate(m_JoinRoomButtonPrefab, Vector3.zero, Quaternion.identity);
                        theTextGO.GetComponent<Text>().text = aRoom.m_RoomName;
                        theTextGO.GetComponent<RoomDetailListItem>().m_RoomName = aRoom.m_RoomName;
                        theTextGO.transform.SetParent(m_UiRoomNameGrid_2D.transform);
                        theTextGO.transform.localRotation = quatzero;
                        theTextGO.transform.localScale = vone;
                        theTextGO.transform.localPosition = Vector3.zero;

                        theTextGO = Instantiate(m_JoinRoomButtonPrefab_3d, Vector3.zero, Quaternion.identity);
                        theTextGO.GetComponent<Text>().text = aRoom.m_RoomName;
                        theTextGO.GetComponent<RoomDetailListItem>().m_RoomName = aRoom.m_RoomName;
                        theTextGO.transform.SetParent(m_UiRoomNameGrid_3D.transform);
                        theTextGO.transform.localRotation = quatzero;
                        theTextGO.transform.localScale = vone;
                        theTextGO.transform.localPosition = Vector3.zero;
                        #endregion

                        #region PLAYERS COUNT
                        theTextGO = Instantiate(m_DefaultTextPrefab, Vector3.zero, Quaternion.identity);
                        // For example, a room with m_PlayerCount 3 shows "3" in both the 2D and 3D
                        // player columns.
                        theTextGO.GetComponent<Text>().text = aRoom.m_PlayerCount.ToString();
                        theTextGO.transform.SetParent(m_UiMaxPlayerGrid_2D.transform);
                        theTextGO.transform.localRotation = quatzero;
                        theTextGO.transform.localScale = vone;
                        theTextGO.transform.localPosition = Vector3.zero;

                        theTextGO = Instantiate(m_DefaultTextPrefab, Vector3.zero, Quaternion.identity);
                        theTextGO.GetComponent<Text>().text = aRoom.m_PlayerCount.ToString();
                        theTextGO.transform.SetParent(m_UiMaxPlayerGrid_3D.transform);
                        theTextGO.transform.localRotation = quatzero;
                        theTextGO.transform.localScale = vone;
                        theTextGO.transform.localPosition = Vector3.zero;
                        #endregion

                        #region PING

                        theTextGO = Instantiate(m_DefaultTextPrefab, Vector3.zero, Quaternion.identity);
                        // GetPing is called with no room argument, so every row shows the same
                        // current client ping.
                        theTextGO.GetComponent<Text>().text = PhotonNetwork.GetPing().ToString();
                        theTextGO.transform.SetParent(m_UiPingGrid_2D.transform);
                        theTextGO.transform.localRotation = quatzero;
                        theTextGO.transform.localScale = vone;
                        theTextGO.transform.localPosition = Vector3.zero;

                        theTextGO = Instantiate(m_DefaultTextPrefab, Vector3.zero, Quaternion.identity);
                        theTextGO.GetComponent<Text>().text = PhotonNetwork.GetPing().ToString();
                        theTextGO.transform.SetParent(m_UiPingGrid_3D.transform);
                        theTextGO.transform.localRotation = quatzero;
                        theTextGO.transform.localScale = vone;
                        theTextGO.transform.localPosition = Vector3.zero;
                        #endregion
                    }
                    #endregion
                }
                else
                {
                    // The old rows stay in the grids; they are only hidden along with their
                    // panels.
                    DisplayNoRooms(true);
                }
            }
            else
            {
                DisplayNoRooms(true);
            }

            // Stored on every path, including null and empty.
            _lastRooms = AllCurrentLevelRacingRooms;
        }

        /// <summary>
        /// show = true hides both detail panels and shows both no-room panels; false does the
        /// reverse. Each unassigned object is skipped.
        /// </summary>
        public void DisplayNoRooms(bool show)
        {
            if (m_RoomDetailsDisplayPanel_2D != null)
                m_RoomDetailsDisplayPanel_2D.SetActive(!show);
            
            if (m_NoRoomDisplay_2D != null)
                m_NoRoomDisplay_2D.SetActive(show);

            if (m_RoomDetailsDisplayPanel_3D != null)
                m_RoomDetailsDisplayPanel_3D.SetActive(!show);

            if (m_NoRoomDisplay_3D != null)
                m_NoRoomDisplay_3D.SetActive(show);
        }

        /// <summary>
        /// parent must be non-null. Removing children while iterating is fine here because Destroy
        /// is deferred to the end of the frame.
        /// </summary>
        public void DestroyChilds(GameObject parent)
        {
            foreach (Transform child in parent.transform)
            {
                Destroy(child.gameObject);
            }
        }
        
        #endregion

        #region ON CLICK EVENTS:
        /// <summary>
        /// The click sound plays even when MenuLobby.Instance is missing.
        /// </summary>
        public void OnClick_CreateNewRoom()
        {
            if (MenuLobby.Instance)
            {
                MenuLobby.Instance.OnCreateNewRoom();
            }
            else
            {
                Debug.LogError("WndStartScreenRoomDetails : OnClick_CreateNewRoom : MenuLobby.Instance == null");
            }
            PlayClicklSnd();
        }

        /// <summary>
        /// Show_SelectCar is called on StartScreenRootUiCtrl.Instance without the null check that
        /// PlayClicklSnd makes.
        /// </summary>
        public void OnClick_Back()
        {
            if (MenuLobby.Instance)
            {
                MenuLobby.Instance.OnBackFromRoomDetails();
            }
            else
            {
                Debug.LogError("WndStartScreenRoomDetails : OnClick_CreateNewRoom : MenuLobby.Instance == null");
            }
            PlayClicklSnd();
            StartScreenRootUiCtrl.Instance.Show_SelectCar();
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
        /// Pulls the player name and default room name from MenuLobby and writes them into the 2D
        /// and 3D player fields and into the 2D and VR room fields, logging each one that is
        /// unassigned.
        /// </summary>
        private void RefreshPlayerNameInpField()
        {
            if (!MenuLobby.Instance)
            {
                Debug.LogError("WndStartScreenRoomDetails : RefreshPlayerNameInpField : MenuLobby.Instance == null");
                return;
            }
            string playerNamestr = MenuLobby.Instance.GetPlayerName();
            string roomName = MenuLobby.Instance.GetDefaultRoomName();

            if (m_InpPlayerName_2d)
            {
                m_InpPlayerName_2d.text = playerNamestr;
            }
            else
            {
                Debug.LogError("WndStartScreenRoomDetails : RefreshPlayerNameInpField : m_InpPlayerName_2d == null");
            }

            if (m_InpPlayerName_3d)
            {
                m_InpPlayerName_3d.text = playerNamestr;
            }
            else
            {
                Debug.LogError("WndStartScreenRoomDetails : RefreshPlayerNameInpField : m_InpPlayerName_3d == null");
            }

            if (m_InpRoomName_2d)
            {
                m_InpRoomName_2d.text = roomName;
            }
            else
            {
                Debug.LogError("WndStartScreenRoomDetails : RefreshPlayerNameInpField : m_InpRoomName_2d == null");
            }

            if (m_InputFieldVr_RoomName)
            {
                m_InputFieldVr_RoomName.text = roomName;
            }
            else
            {
                Debug.LogError("WndStartScreenRoomDetails : RefreshPlayerNameInpField : m_InputFieldVr_RoomName == null");
            }

        }

        /// <summary>
        /// Empty text is logged and ignored; otherwise the name goes through SetNameRoom to the
        /// lobby.
        /// </summary>
        public void OnInputChange_RoomName(InputField value)
        {
            if (value.text == string.Empty)
            {
                Debug.LogError("NAME IS EMPTY");
                return;
            }

            SetNameRoom(value.text);
        }

        public void OnInputChange_PlayerName(InputField value)
        {
            if (value.text == string.Empty)
            {
                Debug.LogError("NAME IS EMPTY");
                return;
            }

            SetNamePlayer(value.text);
        }

        /// <summary>
        /// Escape needs a key-down and a key-up, which may come on different frames. A Jump or
        /// Cancel button release sets both flags at once, so it triggers the back action on that
        /// same frame.
        /// </summary>
        void UpdateBackButton()
        {
            if (Input.GetKeyDown(KeyCode.Escape)) isBackDown = true;
            if (Input.GetKeyUp(KeyCode.Escape)) isBackUp = true;
            if (Input.GetButtonUp("Jump")) isBackUp = true;
            if (Input.GetButtonUp("Jump")) isBackDown = true;

            if (Input.GetButtonUp("Cancel")) isBackUp = true;
            if (Input.GetButtonUp("Cancel")) isBackDown = true;

            if (isBackDown && isBackUp)
            {
                OnClick_Back();
                isBackDown = false;
                isBackUp = false;

            }
        }
        #endregion


        #region Unity Methods
        /// <summary>
        /// Instance is set before HideKeyboardForce, so the screen registers itself even if the
        /// keyboard pivot is unassigned.
        /// </summary>
        void Awake()
        {
            Instance = this;
            HideKeyboardForce();
        }

        /// <summary>
        /// The back input is handled before the keyboard animation step on each frame.
        /// </summary>
        void Update()
        {
            UpdateBackButton();
            UpdateVrKeyboardAnimation();
        }


        /// <summary>
        /// Each enable reloads the names from MenuLobby and runs the hide path, which unbinds the
        /// keyboard and starts the one-second deactivation.
        /// </summary>
        void OnEnable()
        {
            RefreshPlayerNameInpField();
            ShowKeyBoard(false, null);
        }
        #endregion
    }
}

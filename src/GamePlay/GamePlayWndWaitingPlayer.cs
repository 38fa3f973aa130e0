/*
 * Shows the multiplayer waiting room, keeping a 2d and a 3d copy of every element in step. Each
 * frame, Update reads the Photon player list, rebuilds both name lists from m_TextPrefab, shows a
 * "no player" placeholder when the list is empty, and shows the scroll pivots once five or more
 * players are in the room. The public methods are hooked to UI buttons or called from other
 * controllers through the static Instance. They set the waiting text, enable the join buttons,
 * leave the room or start the race. Starting the race is accepted once per component.
 */
using GamePlay;
using StartScreen;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlay
{
    public class GamePlayWndWaitingPlayer : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so the most recently awakened window replaces any earlier one.
        /// </summary>
        public static GamePlayWndWaitingPlayer Instance;

        [Header("2d:")]
        public Text TextWaitingRoom_2d;
        public GameObject UIPlayerList_2d;
        public GameObject UIPlayerNames_2d;
        public Button m_JoinRaceButton;
        /// <summary>
        /// Created on demand by DisplayNoPlayersJoined as a child of UIPlayerNames_2d, so
        /// DestroyChilds on that parent destroys it as well.
        /// </summary>
        GameObject m_NoPlayerJoinedGO;

        [Header("3d:")]
        public Text TextWaitingRoom_3d;
        public GameObject UIPlayerList_3d;
        public GameObject UIPlayerNames_3d;
        public Button m_JoinRaceButton_3d;
        GameObject m_NoPlayerJoinedGO_3d;

        [Header("Scroll for hide/show")]
        public GameObject m_ScrollPivot_2d;
        public GameObject m_ScrollPivot_3d;

        [Space]
        public GameObject m_TextPrefab;

        /// <summary>
        /// Refreshed from PhotonNetwork.playerList by DisplayPlayerDetails each frame, and null
        /// until the first Update.
        /// </summary>
        PhotonPlayer[] m_PhotonPlayersInRoom;

        /// <summary>
        /// Set once the start click has been handled and not reset by the code shown, so later
        /// clicks are ignored for the life of this component.
        /// </summary>
        bool _isStartRaceClicked;
        //---------------------------------------------

        public void SetWaitingText(string txt)
        {
            // Both texts get the same string, and a missing reference is logged without stopping
            // the other update.
            if (TextWaitingRoom_2d)
            {
                TextWaitingRoom_2d.text = txt;
            }
            else
            {
                Debug.LogError("GamePlayWndWaitingPlayer : SetWaitingText : TextWaitingRoom_2d == null");
            }

            if (TextWaitingRoom_3d)
            {
                TextWaitingRoom_3d.text = txt;
            }
            else
            {
                Debug.LogError("GamePlayWndWaitingPlayer : SetWaitingText : TextWaitingRoom_3d == null");
            }
        }

        /// <summary>
        /// Changes interactable rather than visibility, so both buttons stay on screen while
        /// disabled.
        /// </summary>
        public void ShowJoinRaceButton(bool enable)
        {
            if (m_JoinRaceButton != null)
            {
                m_JoinRaceButton.interactable = enable;
            }

            if (m_JoinRaceButton_3d != null)
            {
                m_JoinRaceButton_3d.interactable = enable;
            }
        }

        void UpdateShowScroll()
        {
            // Relies on DisplayPlayerDetails having filled the array earlier in the same Update.
            int countPlayer = m_PhotonPlayersInRoom.Length;            

            // Fewer than five players hides both scroll pivots: four players hide them, five or
            // more show them.
            if(countPlayer < 5f)
            {
                ShowScroll(false);
            }
            else
            {
                ShowScroll(true);
            }
        }

        void ShowScroll(bool _isShow)
        {
            if (m_ScrollPivot_2d)
            {
                m_ScrollPivot_2d.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("GamePlayWndWaitingPlayer : ShowScroll : m_ScrollPivot_2d == null");
            }

            if (m_ScrollPivot_3d)
            {
                m_ScrollPivot_3d.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("GamePlayWndWaitingPlayer : ShowScroll : m_ScrollPivot_3d == null");
            }
        }

        void DisplayPlayerDetails()
        {
            // The live list is read again on every call, so joins and leaves show up on the next
            // frame.
            m_PhotonPlayersInRoom = PhotonNetwork.playerList;

            float _SpawnPosY = 0f;

            // On a null or empty list the existing rows are not destroyed, and only the
            // placeholder is shown.
            if (m_PhotonPlayersInRoom != null && m_PhotonPlayersInRoom.Length > 0)
            {
                // Both lists are rebuilt from scratch every frame. Destroy only takes effect at
                // the end of the frame, so the old and new rows briefly coexist.
                DestroyChilds(UIPlayerNames_2d);
                DestroyChilds(UIPlayerNames_3d);
                DisplayNoPlayersJoined(false);

                for (int i = 0; i < m_PhotonPlayersInRoom.Length; i++)
                {           
                    Quaternion _rot = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                    Vector3 _scale = new Vector3(1f, 1f, 1f);
                    GameObject _newItemName = (GameObject)GameObject.Instantiate(m_TextPrefab, Vector3.zero, Quaternion.identity);
                    // Rows are numbered from one: index 0 gives a label that starts with " 1 .  "
                    // and ends with the player's name.
                    _newItemName.GetComponent<Text>().text = " " + (i + 1) + " .  " + m_PhotonPlayersInRoom[i].name;

                    // The row is parented first and then has its local rotation, scale and
                    // position reset, so it follows the name container instead of the transform it
                    // was instantiated with.
                    _newItemName.transform.SetParent(UIPlayerNames_2d.transform);
                    _newItemName.transform.localRotation = _rot;
                    _newItemName.transform.localScale = _scale;

                    _newItemName.transform.localPosition = Vector3.zero;
                    _newItemName.SetActive(true);

                    // An identical second row goes to the 3d list.
                    GameObject _newItemName2 = (GameObject)GameObject.Instantiate(m_TextPrefab, Vector3.zero, Quaternion.identity);
                    _newItemName2.GetComponent<Text>().text = " " + (i + 1) + " .  " + m_PhotonPlayersInRoom[i].name;
                    _newItemName2.transform.SetParent(UIPlayerNames_3d.transform);
                    _newItemName2.transform.localRotation = _rot;
                    _newItemName2.transform.localScale = _scale;
                    _newItemName2.transform.localPosition = Vector3.zero;
                    _newItemName2.SetActive(true);
                }
            }
            else
            {
                DisplayNoPlayersJoined(true);                
            }
        }

        /// <summary>
        /// Creates each placeholder at most once while it exists, then only toggles it active.
        /// </summary>
        void DisplayNoPlayersJoined(bool show)
        {
            //2d:
            if (show)
            {
                // Unity's overloaded null check treats a destroyed placeholder as null, so after
                // DestroyChilds removes it a new one is made on the next call with show true.
                if (m_NoPlayerJoinedGO == null)
                {
                    GameObject _newItemName = (GameObject)GameObject.Instantiate(m_TextPrefab, Vector3.zero, Quaternion.identity);
                    _newItemName.GetComponent<Text>().text = "No Player joined yet..";

                    _newItemName.transform.SetParent(UIPlayerNames_2d.transform);
                    _newItemName.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                    _newItemName.transform.localScale = new Vector3(1f, 1f, 1f);
                    m_NoPlayerJoinedGO = _newItemName;
                }

                if (m_NoPlayerJoinedGO != null)
                {
                    m_NoPlayerJoinedGO.SetActive(true);
                }
            }
            else
            {
                if (m_NoPlayerJoinedGO != null)
                {
                    m_NoPlayerJoinedGO.SetActive(false);
                }
            }

            //3d:
            if (show)
            {
                if (m_NoPlayerJoinedGO_3d == null)
                {
                    GameObject _newItemName2 = (GameObject)GameObject.Instantiate(m_TextPrefab, Vector3.zero, Quaternion.identity);
                    _newItemName2.GetComponent<Text>().text = "No Player joined yet..";

                    _newItemName2.transform.SetParent(UIPlayerNames_3d.transform);
                    _newItemName2.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                    _newItemName2.transform.localScale = new Vector3(1f, 1f, 1f);
                    m_NoPlayerJoinedGO_3d = _newItemName2;
                }

                if (m_NoPlayerJoinedGO_3d != null)
                {
                    m_NoPlayerJoinedGO_3d.SetActive(true);
                }
            }
            else
            {
                if (m_NoPlayerJoinedGO_3d != null)
                {
                    m_NoPlayerJoinedGO_3d.SetActive(false);
                }
            }
        }

        //---------------------delete all childs:--------------------

        //------------------------------------------------
        public void DestroyChilds(GameObject parent)
        {
            // Destroy only schedules removal, so enumerating the transform while destroying its
            // children does not skip any.
            foreach (Transform child in parent.transform)
            {
                GameObject.Destroy(child.gameObject);
            }
        }



        /// <summary>
        /// The click sound is played before switching to the main menu through the root controller.
        /// </summary>
        public void OnClicked_LeaveRoom()
        {
            GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();

            GamePlayRootUiCtrl.Instance.GameMainMenu();
        }

        //Called when host clicked start game
        public void OnClicked_StartRace()
        {
            // Blocks repeated clicks so StartGame and the ready call run only once.
            if(_isStartRaceClicked == true)
            {
                return;
            }

            GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();

            if (MultiplayerGameManager.Instance)
            {
                MultiplayerGameManager.Instance.StartGame();
            }
            else
            {
                Debug.LogError("GamePlayWndWaitingPlayer : OnClicked_StartRace : MultiplayerGameManager.Instance == null");
            }

            // The loading-screen ready call is optional, and its absence is not logged.
            if (StartScreen.WndStartScreenLoading.Instance)
            {
                StartScreen.WndStartScreenLoading.Instance.OnClickedReady();
            }

            // The flag is set even when MultiplayerGameManager was missing, so a failed start is
            // not retried by a second click.
            _isStartRaceClicked = true;
        }

        //------main unity functions:-------------------------------
        void Awake()
        {
            // Registers the singleton before any Start or Update runs.
            Instance = this;
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // Order matters: DisplayPlayerDetails fills m_PhotonPlayersInRoom, which
            // UpdateShowScroll reads. If reversed, the first frame would read a null array.
            DisplayPlayerDetails();
            UpdateShowScroll();
        }
    }
}


//-------------------end of Script:-------------------------------

/*
 * Drives the start-screen lobby: it holds the chosen level, lists matching Photon rooms, and
 * creates or joins rooms before the level scene loads. It builds on CustomPhotonConnections, whose
 * base Start and Update run only in multiplayer mode. UI calls go through StartScreen singletons
 * and log an error when these are missing. Picking a level opens the room details; in multiplayer
 * the room list is then refreshed every 0.3 s after a 2 s wait until back, create or join cancels
 * it. Joining a room pauses the message queue and loads the scene named by the room's "MapName"
 * property.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Stores;

public class MenuLobby : CustomPhotonConnections
{
    /// <summary>
    /// Set in Awake; if several lobbies exist, the last one to wake wins.
    /// </summary>
    public static MenuLobby Instance;

    [System.Serializable] public class AllMaps 
    {
        public string mapName;
        public Texture2D mapPreview;
    }

    /// <summary>
    /// maxPlayers is passed to createPhotonRoom as the room limit; being a byte, it can be at most
    /// 255.
    /// </summary>
    [System.Serializable] public class CommonRoomProperties
    {
        //this Properties will be same for all players try to keep it byte size as small as limit
        public byte maxPlayers = 10;
    }
    
    /// <summary>
    /// Each entry supplies levelNAME and levelSpecDefinition.sceneName. OnQuickPlay indexes the
    /// list at random, so it needs at least one entry there.
    /// </summary>
    public List<solneNiaLevel> m_AllMaps;
    public CommonRoomProperties m_RoomProperties;
    /// <summary>
    /// Rebuilt on every DisplayRoomDetails call and handed to the room-details window.
    /// </summary>
    private List<LevelRoom> m_AllCurrentLevelRacingRooms;

    
    [HeaderAttribute("Debug:")]
    public string m_CurrentLevelNameSelected = string.Empty; //it is Real Level Name like as Egypt etc maybe without Season (for displey)
    public string m_CurrentSceneNameSelected = string.Empty; //it is real Scene Name maybe with Season   (for load)
    /// <summary>
    /// Replaced in Start by the global flag and later by the mode setters.
    /// </summary>
    private bool m_IsMultiplayer = true;
    private string m_PlayerName = "Player";
    private string m_RoomName = "Room";
    
    /// <summary>
    /// Set only to 0 in Start, so the first map is the initial selection.
    /// </summary>
    private int m_SelectedMapIndex;

    ///================ init code
    private RaceCityGameCenterManager m_GameCenterManager;


    public override void SetPhotonDataSyncSettings()
    {

    }

    private void Awake()
    {
        Instance = this; //test prefab version
    }
    
    private void RefreshPlayerNameFromGameCenter()
    {
    }

    // Use this for initialization
    public override void Start() 
    {
		// Copied from GlobalMultiplayerValues so that Start and Update agree with the mode chosen
		// before this scene.
		m_IsMultiplayer = GlobalMultiplayerValues.IsMultiplayer;

        if (m_IsMultiplayer)
        {
            SendNetworkInfoMsgToUI("Connecting...", 3.0f);
            base.Start(); //if call start() in photon it not called
        }

        m_PlayerName = PrefsManager.getInstance().getPlayerName("Player");
        RefreshPlayerNameFromGameCenter();
        // Random.Range with int bounds excludes the upper bound, so this gives e.g. "Room
        // Player42", with a suffix from 1 to 998.
        m_RoomName = "Room " + m_PlayerName + UnityEngine.Random.Range(1,999);
        
        m_SelectedMapIndex = 0;
        // An empty or unassigned map list leaves both selection names empty.
        if (m_AllMaps != null && m_AllMaps.Count > 0)
        {
            m_CurrentLevelNameSelected = m_AllMaps[m_SelectedMapIndex].levelNAME;
            m_CurrentSceneNameSelected = m_AllMaps[m_SelectedMapIndex].levelSpecDefinition.sceneName;
        }

        showLoadingScreen(false);
    }
    
    // Update is called once per frame
    public override void Update()
    {
        // In single-player the base Photon update is skipped entirely.
        if (!m_IsMultiplayer) return;
        
        base.Update();
    }

    #region interface wrappers
    ///===================================================   wrappers 
    private IEnumerator LoadMap(string sceneName)
    {
        // Waits one second, then loads through PhotonNetwork.
        yield return new WaitForSeconds(1.0f);
        PhotonNetwork.LoadLevel(sceneName);
    }

    private void DisplayRoomDetails()
    {
        // Filters the current Photon room list by the selected level name.
        m_AllCurrentLevelRacingRooms = getCurrentLevelRoomInfo(m_CurrentLevelNameSelected);
        if (StartScreen.WndStartScreenRoomDetails.Instance)
        {
            StartScreen.WndStartScreenRoomDetails.Instance.DisplayRoomDetails(m_AllCurrentLevelRacingRooms);
        }
        else
        {
            Debug.LogError("MenuLobby : DisplayRoomDetails : WndStartScreenRoomDetails.Instance == null");
        }

    }

    /// <summary>
    /// Keeps three flags in step: the global flag, PhotonNetwork.offlineMode and
    /// MultiplayerGamePlay.isMultiplayer. While the last is false, MultiplayerGamePlay.isMaster
    /// reads true and ignores writes.
    /// </summary>
    public void setMultiPlayerMode(bool isEnabled)
    {
        m_IsMultiplayer = isEnabled;
        GlobalMultiplayerValues.IsMultiplayer = m_IsMultiplayer;

        if (m_IsMultiplayer)
        {
            PhotonNetwork.offlineMode = false;
            MultiplayerGamePlay.isMultiplayer = true;
        }
        else
        {
            PhotonNetwork.offlineMode = true;
            MultiplayerGamePlay.isMultiplayer = false;
        }
    }
    
    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so the children can be destroyed while
    /// they are being iterated.
    /// </summary>
    public void DestroyChilds(GameObject parent)
    {
        foreach (Transform child in parent.transform)
        {
            Destroy(child.gameObject);
        }
    }
    
    /// <summary>
    /// Reports false when the UI root is missing. Callers use this to ignore button input while the
    /// network info message is up.
    /// </summary>
    public bool isNetworkInfoScreenActive()
    {
        bool check = false;
        if (StartScreen.StartScreenRootUiCtrl.Instance)
        {
            check = StartScreen.StartScreenRootUiCtrl.Instance.IsNetworkInfoShowed();
        }
        else
        {
            Debug.LogError("MenuLobby : isNetworkInfoScreenActive : StartScreenRootUiCtrl.Instance == null");
            
        }
        return check;
    }
    
    public bool getIsMultiplayer()
    {
        return m_IsMultiplayer;
    }
    
    public string GetPlayerName()
    {
        return m_PlayerName;
    }
    
    public string GetDefaultRoomName()
    {
        return m_RoomName;
    }
    ///===================================================   wrappers end
    #endregion

    
    #region local methods for interface
    ///===================================================  UI ===================================================
    
    //Network Info
    private void SendNetworkInfoMsgToUI(string txt, float time)
    {
        if (StartScreen.StartScreenRootUiCtrl.Instance)
        {
            StartScreen.StartScreenRootUiCtrl.Instance.ShowNetworkInfo(true, txt, time);
        }
        else
        {
            Debug.LogError("StartScreenRootUiCtrl.Instance == null");
        }
    }
    
    //it call from WndStartScreenMainMenu.cs    event LevelSelectStr
    public void OnLevelSelectSceneName(string _sceneName, string levelName)
    {
        if (isNetworkInfoScreenActive())
        {
            return;
        }

        m_CurrentLevelNameSelected = levelName;
        m_CurrentSceneNameSelected = _sceneName;
        // The room name is now based on the level, e.g. "Room Egypt57"; OnCreateNewRoom may
        // replace it if that name is taken.
        m_RoomName = "Room " + levelName + UnityEngine.Random.Range(1,999);
        
        if (StartScreen.StartScreenRootUiCtrl.Instance)
        {
            StartScreen.StartScreenRootUiCtrl.Instance.ShowWndRoomDetails(true);
        }
        else
        {
            Debug.LogError("MenuLobby : OnLevelSelect : StartScreenRootUiCtrl.Instance == null");
        }
        
        if (m_IsMultiplayer)
        {
            DisplayRoomDetails();
            // The first refresh happens immediately, then every 0.3 s after 2 s. InvokeRepeating
            // works by method name, so this name must match the strings in
            // cancelRoomDetailsDisplay and hideRoomDetails, which are the only places that stop
            // it.
            InvokeRepeating("DisplayRoomDetails", 2.0f, 0.3f);
        }
        else
        {
            if (StartScreen.WndStartScreenRoomDetails.Instance)
            {
                StartScreen.WndStartScreenRoomDetails.Instance.DisplayNoRooms(true);
            }
            else
            {
                Debug.LogError("MenuLobby : WndStartScreenRoomDetails.Instance == null");
            }
        }
    }


    private void cancelRoomDetailsDisplay()
    {
        CancelInvoke("DisplayRoomDetails");
    }

    /// <summary>
    /// Only the network-info guard runs; nothing else happens after it.
    /// </summary>
    public void OnSettingButton()
    {
        if (isNetworkInfoScreenActive())
        {
            return;
        }
    }
    
    public void OnBackFromRoomDetails()
    {
        cancelRoomDetailsDisplay();
        if (StartScreen.StartScreenRootUiCtrl.Instance)
        {
            StartScreen.StartScreenRootUiCtrl.Instance.ShowWndRoomDetails(false);
        }
        else
        {
            Debug.LogError("MenuLobby : OnLevelSelect : StartScreenRootUiCtrl.Instance == null");
        }
        
        showLoadingScreen(false);
    }
    
    /// <summary>
    /// The refresh is stopped first so the room list does not keep updating during the load.
    /// </summary>
    public void OnCreateNewRoom()
    {
        cancelRoomDetailsDisplay();
        
        #region used in test, name changing
        // The player name gets a suffix from 111 to 998, e.g. "Player 512", each time a room is
        // created.
        m_PlayerName = PrefsManager.getInstance().getPlayerName("Player") + " " + UnityEngine.Random.Range(111,999);
        RefreshPlayerNameFromGameCenter();
        
        if (roomExist(m_RoomName))
        {
            // Rerolls until roomExist reports the name is free; on a collision, a level-based name
            // such as "Room Egypt57" becomes a player-based one.
            while (roomExist(m_RoomName))
            {
                m_RoomName = "Room " + m_PlayerName + UnityEngine.Random.Range(111,999);
            }   
        }
        #endregion

        // Names shorter than 2 characters make createRacingRoom return without creating anything,
        // but the loading screen is still shown.
        createRacingRoom(m_RoomName, m_CurrentLevelNameSelected, m_CurrentSceneNameSelected);
        showLoadingScreen(true);
    }
    
    public void OnJoinExistingRoom(string roomName)
    {
        cancelRoomDetailsDisplay();
        joinRacingRoom(roomName);
        hideRoomDetails(true);
        showLoadingScreen(true);
    }
    
    /// <summary>
    /// Prefers a random existing room; if there is none, it picks a random map and creates a room
    /// on it.
    /// </summary>
    public void OnQuickPlay()
    {
        if (isNetworkInfoScreenActive())
        {
            return;
        }
        
        RoomInfo[] racingRooms = getPhotonRooms();
        if (racingRooms != null && racingRooms.Length > 0)
        {
            joinRacingRoom(racingRooms[UnityEngine.Random.Range(0, racingRooms.Length)].Name);
        }
        else
        {
            // Random.Range(0, Count) excludes Count, so the index stays in range whenever the list
            // is non-empty.
            int mapIndex = UnityEngine.Random.Range(0, m_AllMaps.Count);
            m_CurrentLevelNameSelected = m_AllMaps[mapIndex].levelNAME;
            m_CurrentSceneNameSelected = m_AllMaps[mapIndex].levelSpecDefinition.sceneName;
            OnCreateNewRoom();
        }
    }
    
    /// <summary>
    /// Unlike setMultiPlayerMode, this leaves MultiplayerGamePlay.isMultiplayer unchanged. Only the
    /// multiplayer branch starts a new Photon connection through InitPhoton.
    /// </summary>
    public void OnMultiplayerMode(bool isMultiplayerOn)
    {
        m_IsMultiplayer = isMultiplayerOn;
        GlobalMultiplayerValues.IsMultiplayer = m_IsMultiplayer;

        if (m_IsMultiplayer)
        {
            setOfflineMode(!m_IsMultiplayer);
            SendNetworkInfoMsgToUI("Connecting...", 3.0f);
            InitPhoton();
        }
        else
        {
            setOfflineMode(!m_IsMultiplayer);
        }
    }
    
    /// <summary>
    /// Invalid names are dropped silently; a valid one is also saved to preferences.
    /// </summary>
    public void onPlayerNameUpdateEnd(string playerName)
    {
        if (isValidNameString(playerName))
        {
            m_PlayerName = playerName;
            PrefsManager.getInstance().setPlayerName(playerName);
        }
    }
    
    public void onRoomNameUpdateEnd(string roomName)
    {
        if (isValidNameString(roomName))
        {
            m_RoomName = roomName;
        }
    }

    ///  ================ show hide screens  ==================
    public class LevelRoom
    {
        public string m_RoomName;
        public int m_PlayerCount;
        
        public LevelRoom(string name, int playerCount)
        {
            m_RoomName = name;
            m_PlayerCount = playerCount;
        }
    }

    #endregion
    
    #region network methods

    ///==================   Networking    ==================
    private void createRacingRoom(string racingRoomName, string selectedLevelName, string selectedMapName)
    {
        // Only the room and scene names are checked; the level name is passed on unchecked.
        if (racingRoomName == null || selectedMapName == null) 			return;
        if (racingRoomName.Length < 2 || selectedMapName.Length < 2) 	return;
        
        createPhotonRoom(racingRoomName, m_RoomProperties.maxPlayers, m_PlayerName, selectedLevelName, selectedMapName, "DM");
    }
    
    private void joinRacingRoom(string racingRoomName)
    {
        #region used in test, name changing
        // Rerolls the player-name suffix just as creating a room does, so each join uses a fresh
        // name.
        m_PlayerName = PrefsManager.getInstance().getPlayerName("Player") + " " + UnityEngine.Random.Range(111,999);
        RefreshPlayerNameFromGameCenter();
        #endregion
        
        joinPhotonRoom(racingRoomName, m_PlayerName);
    }
    
    /// <summary>
    /// Returns an empty list when there are no rooms. Only rooms whose "LevelName" custom property
    /// equals the given name are kept, with their current player counts.
    /// </summary>
    private List<LevelRoom> getCurrentLevelRoomInfo(string _levelName)
    {
        List<LevelRoom> allRoomsInfo = new List<LevelRoom>();
        LevelRoom roomInfo;
        
        RoomInfo[] racingRooms = getPhotonRooms();
        if (racingRooms != null && racingRooms.Length > 0)
        {
            Debug.LogError("ISSUES need replace custop propertioes MapName to Scene Name ");
            foreach ( RoomInfo r in racingRooms )
            {
                if ((string)r.CustomProperties["LevelName"] == _levelName)
                {
                    roomInfo = new LevelRoom(r.Name, r.PlayerCount);
                    allRoomsInfo.Add(roomInfo);
                }
            }
        }
        
        return allRoomsInfo;
    }
    
    /// <summary>
    /// Only cancels the repeating room-list refresh; the argument is not read.
    /// </summary>
    private void hideRoomDetails(bool show)
    {
        CancelInvoke("DisplayRoomDetails");
    }
    
    /// <summary>
    /// true shows the loading screen and false hides it, through the UI root.
    /// </summary>
    public void showLoadingScreen(bool show)
    {
        if (StartScreen.StartScreenRootUiCtrl.Instance)
        {
            if (show)
            {
                StartScreen.StartScreenRootUiCtrl.Instance.ShowLoadingScreen();
            }
            else
            {
                StartScreen.StartScreenRootUiCtrl.Instance.HideLoadingScreen();
            }
        }
        else
        {
            Debug.LogError("MenuLobby : Start() : StartScreenRootUiCtrl.Instance == null");
        }
    }

    /// <summary>
    /// Needs at least 2 characters both with and without spaces: "A" and " a " are rejected (1
    /// character once spaces are removed), while "ab" is accepted.
    /// </summary>
    private bool isValidNameString(string pName)
    {
        if (pName != null)
        {
            if (pName.Length > 1) //to much short
            {
                string nameCheckStr = pName.Replace(" ",string.Empty);
                if (nameCheckStr != null) //contain not only space ' '
                {
                    if (nameCheckStr.Length > 1) //without space name too short
                    {
                        if (pName.Equals("#") || pName.Equals("_")) //# for a-room # , _ for Tutorial
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }      
                }
            }
        }
        
        return false;
    }
    
    ///===========================================================================================	
    #endregion
    ///===========================================================================================
    //photon main events
	public override void OnJoinedPhotonRoom()
	{
		// Pausing the queue before LoadLevel holds back incoming network messages during the scene
		// change; it stays paused until something sets it true again.
		PhotonNetwork.isMessageQueueRunning = false;
		PhotonNetwork.LoadLevel((string)PhotonNetwork.room.CustomProperties["MapName"]);
	}
	public override void OnJoinedPhotonLobby()
	{
        Debug.Log("==OnJoinedPhotonLobby===");
	}
	
	public override void OnLeftPhotonRoom()
	{
        Debug.Log("==OnLeftPhotonRoom===");
	}
	public override void OnJoinPhotonRoomFailed()
	{
        Debug.Log("==OnJoinPhotonRoomFailed===");
	}
	public override void OnCreatePhotonRoomFailed()
	{		
        Debug.Log("==OnCreatePhotonRoomFailed===");
	}
	
	public override void OnPlayerConnectedToPhoton(PhotonPlayer player)
	{
        Debug.Log("==OnPlayerConnectedToPhoton===");
	}
	public override void OnPlayerDisconnectedFromPhoton(PhotonPlayer player)
	{
        Debug.Log("==OnPlayerDisconnectedFromPhoton===");
	}
    public override void OnConnectedToPhotonNetwork()
    {
        Debug.Log("==OnConnectedToPhotonNetwork===");
    }
    /// <summary>
    /// Shows a network message and resets the main-menu multiplayer button through
    /// OnMultiplayerError.
    /// </summary>
    public override void OnDisconnectedFromPhotonNetwork()
    {
        Debug.Log("==OnDisconnectedFromPhotonNetwork===");
        SendNetworkInfoMsgToUI("Please check your network", 3.0f);
        
        //set main menu multiplayer button to off state
        if (StartScreen.WndStartScreenMainMenu.Instance)
        {
            StartScreen.WndStartScreenMainMenu.Instance.OnMultiplayerError();
        }
        else
        {
            Debug.LogError("MenuLobby : OnDisconnectedFromPhotonNetwork : when try reset multiplayer button to single...");
        }
    }
    
    //photon functions end
};

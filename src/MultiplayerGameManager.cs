/*
 * Runs a Photon multiplayer race session: it keeps a shared static race phase, picks where cars
 * spawn, and passes race state between the master client and the other clients by RPC. Start
 * destroys the object outside multiplayer. Otherwise the master enters the waiting-for-players
 * phase while every other client asks the master for its phase, and a coroutine then refreshes the
 * waiting screen. Joining is a request and reply: a non-master calls StartGame, the master builds
 * a SpawnInfo in handleRequestedStartGame, and the target calls InitialiseGame and takes the
 * master's race start time. Structured data travels as Photon Hashtables built and parsed by the
 * Assemble methods, and RPCs sent to Others carry a target player that each receiver checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// photonView, used by every Send method, is not declared here and so comes from the base class,
/// whose Start, Update and Photon callbacks this class overrides.
/// </summary>
public class MultiplayerGameManager : CustomPhotonConnections {
	
	
	#region CLASSES , ENUMS AND STRUCTS

	/// <summary>
	/// Stored in the static m_MultiplayerGameState and sent over the network boxed in a Hashtable.
	/// getWaitingText and getjoinRaceButtonState treat GAME_CONNECTED, GAME_PAUSE, GAME_RACEEND and
	/// GAME_RESTARTING through their default branches.
	/// </summary>
	public  enum	MultiplayerGamePhase 
	{
		GAME_CONNECTED,
		GAME_NOTSTARTED,
		GAME_WAITINGFORPLAYERS,
		GAME_PRERACE,
		GAME_RACING,
		GAME_PAUSE,
		GAME_RACEEND,
		GAME_RESTARTING,
	}
	
	/// <summary>
	/// Master's reply to RequestRacingInfo. handleRequestedRacingInfo fills ElapsedTime with
	/// RCTimeHandler's race start time, not a measured duration.
	/// </summary>
	public class RacingInfo {
		public MultiplayerGamePhase RacingState;
		public float ElapsedTime;
		
		public RacingInfo(MultiplayerGamePhase gameState, float elapsedTime)
		{
			RacingState = gameState;
			ElapsedTime = elapsedTime;
		}
	}

	/// <summary>
	/// Master's reply to a join request. CurrentRacingTime carries the master's race start time,
	/// which the receiver passes back into setRaceStartTime.
	/// </summary>
	public class SpawnInfo {
		public Vector3 SpawnPosition;
		public Quaternion SpawnRotation;
		public float CurrentRacingTime;
		public int NoOfLaps;
		public int NoOfCounters;

		public SpawnInfo(Vector3 SpawnPos, Quaternion SpawnRot, float CurrentTime, int lapCount, int counterNo)
		{
			SpawnPosition = SpawnPos;
			SpawnRotation = SpawnRot;
			CurrentRacingTime = CurrentTime;
			NoOfLaps = lapCount;
			NoOfCounters = counterNo;
		}
	}
	
	// For Players
	// Get player name and expertise by looking up this structure using player name.
	// Format = {"MyPlayerName": 10}
	public class RaceCityPlayer {
		/// <summary>
		/// Expertise is always built with 10 in this class, both locally and as the default when
		/// parsing a Hashtable.
		/// </summary>
		public string PlayerName;
		public int PlayerExpertise;

		
		public RaceCityPlayer(string pName, int pExpertise)
		{
			PlayerName = pName;
			PlayerExpertise = pExpertise;
		}
	}
	#endregion

	/// <summary>
	/// Static, so it outlives this component and is written by Start, OnRaceStarted,
	/// InitialiseGame, master changes and received racing info. Start overwrites it only when
	/// connected.
	/// </summary>
	public  static MultiplayerGamePhase m_MultiplayerGameState =  MultiplayerGamePhase.GAME_NOTSTARTED;

	/// <summary>
	/// Assigned in Start before the multiplayer check, so the last started instance wins.
	/// </summary>
	public static	MultiplayerGameManager	Instance;

	public RCGameIntializer m_GameInitialiser;
	public RCRankCalculation m_RCRankCalculator;
	public MultiplayerGamePlayMaster m_GameMaster;
	public GameObject m_TempInfoPopupScreen;
	/// <summary>
	/// Looked up in Start from m_TempInfoPopupScreen, and only when that object is assigned.
	/// </summary>
	private ToastScreen m_TempToastScreen;
	public GameObject m_PlayerFinishedInfoPopupScreen;
	/// <summary>
	/// Looked up in Start from m_PlayerFinishedInfoPopupScreen, and only when that object is
	/// assigned.
	/// </summary>
	private ToastScreen m_PlayerFinishedToastScreen;
	// Everyone needs a race car that's instantiated for them
	
	private	GameObject	m_Player;
	// List of each player in the race and their racecity data
	// Update via master RPC
	public	List <RaceCityPlayer>		m_RacingPlayers;

	//GamePlay code added
	public GamePlay.NetworkCarColorRpc m_MainCarColorComponent;

	#region Race State Strings 
	/// <summary>
	/// Waiting-screen texts. getWaitingText picks one from the phase and from whether this client
	/// is master.
	/// </summary>
	private	string	CONNECTING   	         =      "Connecting...";
	private	string	WAIT             	     =	    "Please wait...";
	private	string	NOTSTARTED		       =	      "Starting...";
	private	string	WAITINGFORPLAYERS 	   =	"Waiting for Players...";
	private	string	WAITINGFORMASTER 		 =	  "Waiting for Master...";
	private	string	WAITINGFORRACEEND		   =	"Join as Last player...";

	private	string	PRERACE			     = string.Empty;
	private	string	RACING			     = "Racing";
	private	string	PAUSE			       = string.Empty;
	private	string	RACEEND			     = string.Empty;
	private	string	RESTARTING		   =	  "Master restarting the race...";
	#endregion 

	#region random spawning
	/// <summary>
	/// GetSpawnPoint reads this array when the race runs forward and the reversed array otherwise,
	/// with the direction taken from RCGameIntializer.
	/// </summary>
	[Header("MP Normal")]												
	public	Transform[]		m_MPPlayerSpawnTransforms;
	[Header("MP Reversed")]
	public	Transform[]		m_MPPlayerSpawnTransforms_REVERSED;
	/// <summary>
	/// Static cursor into the spawn arrays. resetContainers sets it to 0, and each pick in
	/// GetSpawnPoint advances it by one.
	/// </summary>
	private static int 		m_PlayerSpawnIndex;
	#endregion

	/// <summary>
	/// Last spawn pose recorded by InstantiateMPPlayerPrefab or either InitialiseGame overload.
	/// </summary>
	public 	Vector3     	m_SpawnPos;
	public	Quaternion		m_SpawnRot;

	/// <summary>
	/// Stored so SendRaceJoinInstructions can call SendColor after it sends spawn instructions.
	/// </summary>
	public void SetMainCarColorComponent(GamePlay.NetworkCarColorRpc _c)
	{
		m_MainCarColorComponent = _c;
	}

	/// <summary>
	/// Fills only references that are still null, so inspector assignments are kept.
	/// </summary>
	private void getRefScriptInstances()
	{
		if(m_GameInitialiser==null)
		{
			m_GameInitialiser = FindObjectOfType<RCGameIntializer>();
		}
		if(m_RCRankCalculator==null)
		{
			m_RCRankCalculator = FindObjectOfType<RCRankCalculation>();
		}
	}

	/// <summary>
	/// Runs a fixed order. The player list is cleared and OnRaceStarted is subscribed before the
	/// phase is chosen, and the master flag is copied into MultiplayerGamePlay.isMaster. When
	/// connected, the master enters GAME_WAITINGFORPLAYERS. Any other client enters GAME_NOTSTARTED
	/// and asks the master, whose reply may replace that phase. The toast components are looked up
	/// last.
	/// </summary>
	public override void Start() {
		Instance = this;
		if (GlobalMultiplayerValues.IsMultiplayer == false) {
			Destroy(gameObject);
			return;
		}

		// Just for safety, we'll initialize all scripts just in case
		getRefScriptInstances ();
		
		// Setup the photon network settings
		SetPhotonDataSyncSettings();
		
		// Set up the race containers
		resetContainers ();
		
		// Make all events in the game script later register themselves to delegates
		registerEvents ();

		//check master or not
		MultiplayerGamePlay.isMaster = PhotonNetwork.isMasterClient;

		// Setup the racing game and get race rank script instance
		// If its the master client, wait for players to join
		// if its a non-master client, then go into a waiting for race to finish state. 
		// Race will restart once everyone has finished
		if(PhotonNetwork.connected)
		{
			if(PhotonNetwork.isMasterClient)
			{
				m_MultiplayerGameState = MultiplayerGamePhase.GAME_WAITINGFORPLAYERS;
			}
			else
			{
				m_MultiplayerGameState = MultiplayerGamePhase.GAME_NOTSTARTED;
                // The master answers through OnRecievedRacingInfo, and handleRecievedRacingInfo
                // then adopts its phase and refreshes the waiting screen.
                RequestRacingInfo ();
			}
			// Runs whether or not this client is master; it shows the waiting window for the phase
			// just set.
			StartCoroutine(ShowLoadingThenWaiting());
		}

		// Load UI game objects
		getUiGameObjectInstances ();

		if(m_TempInfoPopupScreen!=null)
		{
			m_TempToastScreen = m_TempInfoPopupScreen.GetComponent<ToastScreen>();
		}

		if(m_PlayerFinishedInfoPopupScreen!=null)
		{
			m_PlayerFinishedToastScreen = m_PlayerFinishedInfoPopupScreen.GetComponent<ToastScreen>();
		}
	}

	/// <summary>
	/// when non master player was restarted then we will get this message from the user 
	/// </summary>
	public void OnNonMasterRestart()
	{

	}

	/// <summary>
	/// Waits until the end of the frame before touching the UI singletons. It then shows the
	/// waiting window, sets its button and text for the current phase, and rebuilds m_RacingPlayers
	/// from the scene.
	/// </summary>
	IEnumerator ShowLoadingThenWaiting(){
		yield return new WaitForEndOfFrame();
		if(GamePlay.GamePlayRootUiCtrl.Instance)
		{
			GamePlay.GamePlayRootUiCtrl.Instance.ShowWaitingPlayer();
		}
		else
		{
			Debug.LogError("MultiplayerGameManager : Start() : GamePlayRootUiCtrl.Instance == null");
		}
		updateWaitingScreen(m_MultiplayerGameState);				
		getRacingPlayers ();
	}

	private void getUiGameObjectInstances()
	{

	}
	
	public override void Update() {
	}
	
	/// <summary>
	/// The event is reached through the type name and so is static. Without this removal it would
	/// keep a delegate to the destroyed component.
	/// </summary>
	void OnDestroy() {
		releaseEventRegistered ();
	}
	 
	private void registerEvents() {
		// Game events
		MultiplayerEventHandler.OnMPRaceStarted += OnRaceStarted;

	}
	
	/// <summary>
	/// Called from both OnDestroy and OnLeftPhotonRoom. Removing a handler that is no longer
	/// subscribed does nothing in C#, so the second call is harmless.
	/// </summary>
	private void releaseEventRegistered() {
		MultiplayerEventHandler.OnMPRaceStarted -= OnRaceStarted;
	}
	 
	/// <summary>
	/// Reuses an existing list rather than replacing it. The spawn index goes back to 0, so the
	/// next GetSpawnPoint returns slot 0.
	/// </summary>
	private void resetContainers() {
		if (m_RacingPlayers != null) {
			m_RacingPlayers.Clear();
		} else {
			m_RacingPlayers = new List<RaceCityPlayer>();
		}
		m_PlayerSpawnIndex = 0;
		

	}
	 
	/// <summary>
	/// Reads rank, finish time, score and damage of the local car from RCRankCalculation. Without
	/// that instance it logs an error and sends the fields of a newly constructed RankedCar.
	/// </summary>
	public void FinishRace() {
		RankedCar localcar = new RankedCar ();
		if(RCRankCalculation.Instance)
		{
			localcar = RCRankCalculation.Instance.GetMainCar();
		}
		else
		{
			Debug.LogError("MultiplayerGameManager : finishRace : RaceFinishPlayersData.Instance == null");
		}
		int posn = localcar.m_CarRank;
		double compt = localcar.m_finTime;
		float score = localcar.m_Score;
		float _damage = localcar.m_Damage;
		// Sent to Others, so this client does not run RecievedRaceCompleted for its own car.
		SendRacefinished (PhotonNetwork.player, posn, compt, score, _damage);
	}
	
	/// <summary>
	/// Creates the list on first use and skips an entry the list already contains.
	/// </summary>
	private void addToRacingPlayerList (RaceCityPlayer player) {
		if (m_RacingPlayers != null) {
			if(!m_RacingPlayers.Contains(player))
			{
				m_RacingPlayers.Add(player);
			}
		} else {
			m_RacingPlayers = new List<RaceCityPlayer> ();
			m_RacingPlayers.Add(player);
		}
	}

	private void removeFromRacingPlayerList (RaceCityPlayer player) {
		if (m_RacingPlayers != null ) {
			if(m_RacingPlayers.Contains(player))
			{
			m_RacingPlayers.Remove(player);
			}
		} 
	}

	/// <summary>
	/// Returns 0 while the list is null.
	/// </summary>
	private int getRacingPlayerCount() {
		if (m_RacingPlayers != null ) {
			return m_RacingPlayers.Count;
		} else {
			return 0;
		}
	}
	 
	/// <summary>
	/// Acts only on the client that is master at the time. A client that became master while still
	/// in GAME_NOTSTARTED moves to GAME_WAITINGFORPLAYERS and gets the master's waiting text and
	/// join button. Other phases are kept.
	/// </summary>
	private void updateGameStateOnMasterChange() {
		if (PhotonNetwork.connected && PhotonNetwork.isMasterClient) {
			//If the race hasnt started, then setup waiting for players screen
			if (m_MultiplayerGameState == MultiplayerGamePhase.GAME_NOTSTARTED) {
				m_MultiplayerGameState = MultiplayerGamePhase.GAME_WAITINGFORPLAYERS;
			}
			updateWaitingScreen (m_MultiplayerGameState);
		}
	}
	 
	/// <summary>
	/// Called through MultiplayerEventHandler.OnMPRaceStarted. Only the master stamps the start
	/// from PhotonNetwork.time, the room-wide server clock, and sends the value returned by
	/// setRaceStartTime to the others.
	/// </summary>
	private void OnRaceStarted() {
		// Starts race 
		// Actual canvas turn off code is in UI Screen
		m_MultiplayerGameState = MultiplayerGamePhase.GAME_RACING;
		if (PhotonNetwork.isMasterClient) {
			SendRaceStartTime (RCTimeHandler.Intance.setRaceStartTime ((float)PhotonNetwork.time));
		}
	}

	// Shortcut to setting up race
	// This function instantiates a race car and updates the number of players in the room
	public GameObject InstantiateMPPlayerPrefab(string prefabName, Vector3 position, Quaternion rotation) {
		// The pose is recorded even when m_GameMaster is missing and null is returned.
		m_SpawnPos = position;
		m_SpawnRot = rotation;

		if(m_GameMaster != null )
		{
			m_Player = m_GameMaster.InstantiatePlayerPrefab(prefabName,position,rotation);
			
			// Send who has instantiated an object to all players
			if(m_Player != null)
			{
				//Use this stuct to send more infomation down the line
				string name  = PhotonNetwork.player.name;
				// Expertise is fixed at 10; receivers add this entry to their m_RacingPlayers.
				int expertise = 10;
				SendPlayerInstantiated(new RaceCityPlayer(name,expertise));
			}
			return m_Player;
		}
		return null;
	}


	 
	public void leaveRacingRoom() {
		leavePhotonRoom();
	}


	#region MASTER INIT
	 
	/// <summary>
	/// Master path. The phase is set to GAME_PRERACE before any check, so it stays there even when
	/// the method returns early. Because the phase is now GAME_PRERACE, getSpawnTransform always
	/// takes a slot from the spawn list here and never the last car. Laps and counters start at 0.
	/// </summary>
	public void InitialiseGame ()
	{
		if(GamePlay.GamePlayRootUiCtrl.Instance!=null)
		{
			GamePlay.GamePlayRootUiCtrl.Instance.HideWaitingPlayer();         
		}
		else
		{
			Debug.LogError("MultiplayerGameManager : InitialiseGame : GamePlayRootUiCtrl.Instance == null");
		}

		m_MultiplayerGameState = MultiplayerGamePhase.GAME_PRERACE;
		if (m_GameInitialiser == null) {
			Debug.LogError("MultiplayerGameManager : InitialiseGame :m_GameInitialiser == null");
			return;
		}


		// Need a spawn point transform so the initialiser can do its job
		Transform spawnPointTransform = getSpawnTransform();
		if(spawnPointTransform == null)
		{
			Debug.LogError("MultiplayerGameManager : InitialiseGame : spawnPointTransform == null");

			return;
		}
		m_SpawnPos = spawnPointTransform.position;
		m_SpawnRot = spawnPointTransform.rotation;

		// No lap trackers
		Vector3 gameSpawnPos = spawnPointTransform != null ? spawnPointTransform.position : Vector3.zero;
		Quaternion gameSpawnRot = spawnPointTransform != null ? spawnPointTransform.rotation : Quaternion.identity;
		
		m_GameInitialiser.InitGame (gameSpawnPos, gameSpawnRot, 0, 0);
		
		
	}
	 
	/// <summary>
	/// Non-master path, fed by received spawn instructions. Unlike the master overload, a missing
	/// m_GameInitialiser is skipped without a log.
	/// </summary>
	public void InitialiseGame (Vector3 spawnPos, Quaternion spawnRot, int noOfLaps, int noOfCounters)
	{
		if(GamePlay.GamePlayRootUiCtrl.Instance!=null)
		{
			GamePlay.GamePlayRootUiCtrl.Instance.HideWaitingPlayer();         
		}
		else
		{
			Debug.LogError("MultiplayerGameManager : InitialiseGame : GamePlayRootUiCtrl.Instance == null");
		}


		m_MultiplayerGameState = MultiplayerGamePhase.GAME_PRERACE;
		// Initialize the game with appropriate timer and lap settings
		
		m_SpawnPos = spawnPos;
		m_SpawnRot = spawnRot;

		if (m_GameInitialiser != null) {
			m_GameInitialiser.InitGame (spawnPos, spawnRot, noOfLaps, noOfCounters);
		}
	}
	#endregion
	// Game controls
	
	#region Button calls
		 
	public void OnGameStart() {
		
	}
	 
	/// <summary>
	/// Freezes scaled time on this client only; no RPC is sent.
	/// </summary>
	public void OnGamePause() {
		Time.timeScale = 0;
		
	}
	 
	public void OnGameEnd() {
		
	}

	public void OnGameRestart(int sceneIndex)
	{
		loadScene (sceneIndex);

	}
	/// <summary>
	/// Does nothing when disconnected. Both roles load the scene locally, and only the master also
	/// tells the room.
	/// </summary>
	public void restartGame(int sceneBuildIndex)
	{
		if(PhotonNetwork.connected)
		{
			if(PhotonNetwork.player==PhotonNetwork.masterClient)
			{
				OnGameRestart(sceneBuildIndex);
				SendGameRestarted(sceneBuildIndex);
			}
			else
			{
				OnGameRestart(sceneBuildIndex);
			}
		}
	}
	/// <summary>
	/// Pausing the message queue keeps incoming network messages from being dispatched while the
	/// level loads. They stay queued until isMessageQueueRunning is set true again.
	/// </summary>
	private void loadScene(int sceneBuildIndex)
	{
		PhotonNetwork.isMessageQueueRunning = false;
		PhotonNetwork.LoadLevel(sceneBuildIndex);
	}

	//Pause code is in the UI
	public int getNoOfPlayersInRoom () {
		// PhotonNetwork.playerList includes the local player, so a room with one remote player
		// returns 2.
		return PhotonNetwork.playerList.Length;

	}
	 
	//This will be called by any player when they enter the racing stage, from waiting for players
	public void StartGame () {
		// The master initialises itself, tells the others the race started and adds itself to
		// m_RacingPlayers. A non-master asks the master for spawn instructions. The chain runs
		// SendRaceStartedByMaster, then each other client's RequestStartGame, then the master's
		// handleRequestedStartGame, then InitialiseGame on the target.
		if(PhotonNetwork.isMasterClient)
		{
			InitialiseGame();
			//Master should inform all the active players that race has started and they should join.
			SendRaceStartedByMaster();
			//Also add yourself into the racing player lsit
			addToRacingPlayerList(new RaceCityPlayer(PhotonNetwork.player.name, 10));
		}else
		{
			RequestStartGame();
		}
	}
	/// <summary>
	/// Returns null when the rank calculator is missing or has no last-ranked player.
	/// </summary>
	public Transform getlastPlayerTransform()
	{
		if(m_RCRankCalculator!=null)
		{
			Transform lastPlayerTransform = null;
			lastPlayerTransform = m_RCRankCalculator.GetLastRankedPlayer();
			
			if(lastPlayerTransform != null)
			{
				return lastPlayerTransform;
			}
		}
		return null;
	}
	/// <summary>
	/// During GAME_RACING a late joiner spawns at the last-ranked car. In any other phase it takes
	/// the next slot for the race direction. A null result is logged and returned as is.
	/// </summary>
	public Transform getSpawnTransform () {

		bool _dir = GetRaceDirection ();
		Transform _spawnPoint = null;
		
		if (m_MultiplayerGameState == MultiplayerGamePhase.GAME_RACING) {
			_spawnPoint = GetLastPlayerTransform ();
			if (_spawnPoint == null) {
				Debug.LogError ("getSpawnTransform : _spawnPoint, GET LAST SPAWN POINT");
			}
		} else {
			_spawnPoint = GetSpawnPoint (_dir);
			if (_spawnPoint == null) {
				Debug.LogError ("getSpawnTransform : _spawnPoint, GET SPAWN POINT  _isForward=" + _dir);
			}		
		}		
		return _spawnPoint;
	}
	
	/// <summary>
	/// Defaults to forward when RCGameIntializer.Instance is missing.
	/// </summary>
	bool GetRaceDirection ()
	{
		bool _dir = true;
		if (RCGameIntializer.Instance) {
			_dir = RCGameIntializer.Instance.GetIsForward ();
		} else {
			Debug.LogError ("MultiplayerGameManager : getSpawnTransform : when try check reverse/normal RCGameIntializer.Instance == null");
		}
		return _dir;
	}

	/// <summary>
	/// The index wraps by modulo, and the counter advances on every pick, even when the slot holds
	/// null. Example with 4 slots and a counter of 6: slot 6 % 4 = 2 is used and the counter
	/// becomes 7. When the list is null or empty, the initialiser's own transform is used and the
	/// counter does not move. Without an initialiser the result is null.
	/// </summary>
	Transform GetSpawnPoint (bool _isForward)
	{
		Transform _spawnPoint = null;
		Transform[] _list = null;
		
		if (_isForward) {
			_list = m_MPPlayerSpawnTransforms;
		} else {
			_list = m_MPPlayerSpawnTransforms_REVERSED;
		}
		if (_list != null && _list.Length > 0) {
			int index = m_PlayerSpawnIndex;
			// Wraps only past the end, because an index below Length is already valid.
			if (index > _list.Length - 1) {
				index = index % _list.Length;
			}
			m_PlayerSpawnIndex++;
			_spawnPoint = _list [index];
			if (_spawnPoint == null) {
				Debug.LogError ("!!!!!!!!!!!!11");
			}	
			return _spawnPoint;
		}

		if (m_GameInitialiser != null) {
			_spawnPoint = m_GameInitialiser.transform;		
		}
		return _spawnPoint;
	}

	/// <summary>
	/// Logs and returns null when the rank calculator is missing or reports no last-ranked player.
	/// </summary>
	Transform GetLastPlayerTransform ()
	{
		Transform lastPlayerTransform = null;
		
		if (m_RCRankCalculator == null) {
			Debug.LogError ("MultiplayerGameManager : GetLastPlayerTransform : m_RCRankCalculator == null");
			return null;
		}

		int noOfPlayers = getNoOfPlayersInRoom ();
		
			lastPlayerTransform = m_RCRankCalculator.GetLastRankedPlayer ();
		if (lastPlayerTransform != null) {
			return lastPlayerTransform;
		}
		Debug.LogError ("MultiplayerGameManager : GetLastPlayerTransform : lastPlayerTransform == null");
		return null;

	}
	 
	#endregion
	 
	#region NETWORK CALLS 
	 
	#region To generally send messages
	/// <summary>
	/// A null message is dropped. PhotonTargets.All includes the sender.
	/// </summary>
	public void SendGeneralMessages (string message) {
		
		if (message == null) {
			return;
		} 
		photonView.RPC ("OnRecievedGeneralMessages", PhotonTargets.All, message);
	}
	 
	[PunRPC]
	public void OnRecievedGeneralMessages (string message) {
		
		if (message == null) {
			return;
		} 
		
		handleRecievedGeneralMessages (message);
	}
	#endregion
	 

	#region Racing Status 
	
	/// <summary>
	/// Sent to Others, so the master does not run its own handler.
	/// </summary>
	public void SendRaceStartedByMaster () {
		
		photonView.RPC ("OnRecievedRaceStartedByMaster", PhotonTargets.Others);
	}
	 
	[PunRPC]
	public void OnRecievedRaceStartedByMaster () {
		
		handleRecievedRaceStartedByMaster ();
	}
    /// <summary>
    /// Goes to the master only, with the sender's player, so the master can delete that player's
    /// car from the ranking.
    /// </summary>
    public void SendNonMasterRestarted()
    {
        photonView.RPC("OnNonMasterRestarted", PhotonTargets.MasterClient, PhotonNetwork.player);
    }

    [PunRPC]
    public void OnNonMasterRestarted(PhotonPlayer requestedPlayer)
    {
        handleRecievedNonMasterRestart(requestedPlayer);
    }

	#endregion
	 
	#region  Spawn & Place Related 
	 
	/// <summary>
	/// Goes to the master only. handleRequestedRacingInfo also ignores it unless the receiver is
	/// master when it arrives.
	/// </summary>
	public void RequestRacingInfo () {
		photonView.RPC ("OnRequestedRacingInfo", PhotonTargets.MasterClient, PhotonNetwork.player);

	}
	 
	[PunRPC]
	public void OnRequestedRacingInfo (PhotonPlayer requestedPlayer) {
		handleRequestedRacingInfo (requestedPlayer);
	}
	 
	/// <summary>
	/// Photon cannot address one player through this call, so it goes to Others with the target as
	/// an argument. Each receiver compares that target with itself. A null info sends nothing.
	/// </summary>
	public void SendRacingInfo (PhotonPlayer targetPlayer, RacingInfo racingInfo) {
		if (racingInfo == null) {
			return;
		}
		Hashtable racingInfoHash = AssembleGameInfoHash (racingInfo);
		photonView.RPC ("OnRecievedRacingInfo", PhotonTargets.Others, targetPlayer, racingInfoHash);
	}
	 
	[PunRPC]
	public void OnRecievedRacingInfo (PhotonPlayer targetPlayer, Hashtable racingInfoHashtable) {
		if (racingInfoHashtable == null) {
			return;
		}
		// Only the addressed player applies the info; all other receivers drop it.
		if(PhotonNetwork.player == targetPlayer)
		{
			handleRecievedRacingInfo (AssembleRacingInfo (racingInfoHashtable));
		}
	}

	/// <summary>
	/// The receiving handler checks isMasterClient again before it acts.
	/// </summary>
	public void RequestStartGame () {
		photonView.RPC ("OnRequestedStartGame", PhotonTargets.MasterClient, PhotonNetwork.player);
	}
	 
	[PunRPC]
	public void OnRequestedStartGame (PhotonPlayer requestedPlayer) {
		if (PhotonNetwork.isMasterClient) {
			handleRequestedStartGame (requestedPlayer);
		}
	}
	 
	/// <summary>
	/// A null SpawnInfo is logged and nothing is sent, including no colour. Otherwise the targeted
	/// spawn data goes out first, then SendColor is called on the main car colour component.
	/// </summary>
	public void SendRaceJoinInstructions (PhotonPlayer targetPlayer, SpawnInfo spawnInstructions) {

		if(spawnInstructions==null)
		{
			Debug.LogError("MultiplayerGameManager : SendRaceJoinInstructions : spawnInstructions == null");
			return;
		}
		Hashtable spawnInfoHash = AssembleSpawnInfoHash (spawnInstructions);
		photonView.RPC ("OnReceivedSpawnInstructions", PhotonTargets.Others, targetPlayer, spawnInfoHash);

		//GamePlay code added
		if(m_MainCarColorComponent!=null)
		{
			m_MainCarColorComponent.SendColor();
		}else
		{
			Debug.LogError("MultiplayerGameManager : SendRaceJoinInstructions: m_MainCarColorComponent == null");
		}
	}
	 
	/// <summary>
	/// Every receiver except the sender gets this, but only the targeted player initialises from
	/// it.
	/// </summary>
	[PunRPC]
	public void OnReceivedSpawnInstructions (PhotonPlayer targetPlayer, Hashtable spawnInstructionHashtable) {
		if (spawnInstructionHashtable == null) {
			return;
		}
		if(PhotonNetwork.player == targetPlayer)
		{
			handleReceivedSpawnInstructions (AssembleSpawnInfo (spawnInstructionHashtable));
		}
	}
	#endregion
	 

	#region Player Instantiation
	 
	/// <summary>
	/// The sending PhotonPlayer travels beside the Hashtable, and receivers use its name in their
	/// message.
	/// </summary>
	public void SendPlayerInstantiated (RaceCityPlayer playerInfo) {
		if (playerInfo == null) {
			return;
		}
		photonView.RPC("OnReceivedPlayerInstantiated", PhotonTargets.Others, PhotonNetwork.player, AssembleRCPlayerInfoHash(playerInfo));
		
	}
	 
	[PunRPC]
	public void OnReceivedPlayerInstantiated (PhotonPlayer instantiatedPlayer, Hashtable playerInformationHashtable) {
		if (playerInformationHashtable == null) 
		{
			return;
		}
		
		handleReceivedPlayerInstantiated (instantiatedPlayer, AssembleRCPlayerInfo (playerInformationHashtable));
		
	}
	#endregion


	#region Race Completion 
	 
	/// <summary>
	/// Argument order and types must match RecievedRaceCompleted, because PUN resolves the RPC by
	/// name and parameters.
	/// </summary>
	public void SendRacefinished (PhotonPlayer me, int position, double time, float score , float damage) {
		photonView.RPC ("RecievedRaceCompleted", PhotonTargets.Others, me, position, time, score, damage);
	}
	 
	/// <summary>
	/// Shows a finish message and marks the car finished in RCRankCalculation, which identifies the
	/// car by the Photon player name.
	/// </summary>
	[PunRPC]
	public void RecievedRaceCompleted (PhotonPlayer finishedPlayer, int completedPosition, 
		                                   double completedInTime, float scoreGained,float _damage) {
		
		if(GamePlay.GamePlayWndMultiplayerMessages.Instance)
		{
			GamePlay.GamePlayWndMultiplayerMessages.Instance.ShowMessage(finishedPlayer.name+" reached finish");
		}
		else
		{
			Debug.LogError ("MultiplayerGameManager : handleRecievedRaceStartedByMaster : GamePlayWndMultiplayerMessages.Instance == null");
		}
		if(RCRankCalculation.Instance)
		{
			RCRankCalculation.Instance.SetCarFinished(finishedPlayer.name, completedInTime, scoreGained, _damage);
		}
		else
		{
			Debug.LogError ("MultiplayerGameManager : RCRankCalculation.Instance == null");
		}

	}
	#endregion

	#region Game Start

	/// <summary>
	/// Receivers replace their local race start time with the master's value.
	/// </summary>
	public void SendRaceStartTime (float raceStartTime) {
		photonView.RPC ("RecievedGameStartTime", PhotonTargets.Others, PhotonNetwork.player, raceStartTime);
	}
	
	[PunRPC]
	public void RecievedGameStartTime (PhotonPlayer player, float raceStartTime) {
		RCTimeHandler.Intance.setRaceStartTime (raceStartTime);
	}
	#endregion
	#region Game Restart
	
	/// <summary>
	/// Every client, the sender included, loads the given build index through OnGameRestart.
	/// </summary>
	public void SendGameRestarted(int sceneIndex) {
		photonView.RPC ("RecievedGameRestarted", PhotonTargets.All, PhotonNetwork.player, 0, base.name, sceneIndex);
	}
	 
	[PunRPC]
	public void RecievedGameRestarted (PhotonPlayer player, int id, string name,int sceneIndex) {
		OnGameRestart (sceneIndex);
	}
	#endregion
	#endregion
	 
	#region NETWORK EVENTS 
	 
	// Called by PUN if it joines a room
	public override void OnJoinedPhotonRoom() {
		
	}
	 
	// Called by the Photon OnConnectedToMaster after a new room is created, or CreateRoom function is used to create a new one.
	public override void OnJoinedPhotonLobby() {
		
	}
	 
	/// <summary>
	/// Unsubscribes before loading the scene at build index 1.
	/// </summary>
	public override void OnLeftPhotonRoom() {
		releaseEventRegistered ();
		UnityEngine.SceneManagement.SceneManager.LoadScene (1);
	}
	public override void OnJoinPhotonRoomFailed() {
	}
	 
	public override void OnCreatePhotonRoomFailed() {
		
	}
	 
	public override void OnPlayerConnectedToPhoton(PhotonPlayer player) {
		
	}
	 
	/// <summary>
	/// A leaving player may have been master, so the cached master flag and the phase are refreshed
	/// first. Then the player's list entry is removed and their car is deleted from the ranking by
	/// name.
	/// </summary>
	public override void OnPlayerDisconnectedFromPhoton(PhotonPlayer player) {
		MultiplayerGamePlay.isMaster = PhotonNetwork.isMasterClient;
		updateGameStateOnMasterChange ();
		RaceCityPlayer playerInfo = new RaceCityPlayer (player.name, 10);
		if(playerInfo != null)
			removeFromRacingPlayerList (playerInfo);
		RCRankCalculation.Instance.DeleteCar (player.name);
		
	}

	 
	public override void OnConnectedToPhotonNetwork() {
		
	}
	 
	/// <summary>
	/// A lost connection loads the scene at build index 1.
	/// </summary>
	public override void OnDisconnectedFromPhotonNetwork() {
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
	}
	#endregion
	 
	#region UI Handlers 
	/// <summary>
	/// Sets only the text, while updateWaitingScreen sets both the text and the join button.
	/// </summary>
	private void updateWaitingText (string message) {
		if(GamePlay.GamePlayWndWaitingPlayer.Instance)
		{
			GamePlay.GamePlayWndWaitingPlayer.Instance.SetWaitingText(message);
		}
		else
		{
			Debug.LogError ("MultiplayerGameManager : updateWaitingText : GamePlayWndWaitingPlayer.Instance) == null");
		}
	}
	/// <summary>
	/// GAME_PRERACE maps like GAME_RACING. For example, a non-master in either phase gets
	/// WAITINGFORRACEEND while the master gets RACING. Phases without a case get WAIT.
	/// </summary>
	private string getWaitingText(MultiplayerGamePhase gameState, bool isMaster) {
		string waitingText = string.Empty;

		switch (gameState) {
		case MultiplayerGamePhase.GAME_WAITINGFORPLAYERS: {
			if(isMaster)
			{
				waitingText = WAITINGFORPLAYERS;
			} else {
				waitingText = WAITINGFORMASTER;
			}
		}; break;
		case MultiplayerGamePhase.GAME_NOTSTARTED: {
			waitingText = NOTSTARTED;
		}; break;
		case MultiplayerGamePhase.GAME_RACING : {
			if(isMaster)
			{
				waitingText = RACING;
			}
			else
			{
				waitingText = WAITINGFORRACEEND;
			}
		}; break;
		case MultiplayerGamePhase.GAME_PRERACE: {
			if(isMaster)
			{
				waitingText = RACING;
			}
			else
			{
				waitingText = WAITINGFORRACEEND;                
			}
		}; break;
		default: waitingText = WAIT; break;
		}
		return waitingText;
	}
	/// <summary>
	/// The button shows for the master while waiting for players, and for every client in
	/// GAME_PRERACE or GAME_RACING. It is hidden in GAME_NOTSTARTED and all other phases.
	/// </summary>
	private bool getjoinRaceButtonState(MultiplayerGamePhase gameState, bool isMaster) {
		bool joinState = false;
		switch (gameState) {
		case MultiplayerGamePhase.GAME_WAITINGFORPLAYERS: {
			if(isMaster)
			{
				joinState = true;
			} else {
				joinState = false;
			}
		}; break;
		case MultiplayerGamePhase.GAME_NOTSTARTED: {
			joinState = false;
		}; break;
		case MultiplayerGamePhase.GAME_RACING : {
			joinState = true;
		}; break;
		case MultiplayerGamePhase.GAME_PRERACE: {
			joinState = true;
		}; break;
		default: joinState = false; break;
		}
		return joinState;
	}
	#endregion

	#region Data Conversion 
	/// <summary>
	/// Keys must match those read in AssembleRacingInfo. A null input yields null.
	/// </summary>
	private Hashtable AssembleGameInfoHash(RacingInfo racingInfo) {
		
		if (racingInfo == null) {
			return null;
		}
		Hashtable hash = new Hashtable();
		hash.Add("GameState", racingInfo.RacingState);
		hash.Add("ElapsedTime", racingInfo.ElapsedTime);
		
		return hash;
		
	}
	 
	/// <summary>
	/// Missing or null entries keep the defaults GAME_NOTSTARTED and 0. The direct casts unbox, so
	/// a value of another type throws InvalidCastException.
	/// </summary>
	private RacingInfo AssembleRacingInfo(Hashtable racingInfoHashtable) {
		
		if (racingInfoHashtable == null) {
			return null;
		}
		
		MultiplayerGamePhase gameState = MultiplayerGamePhase.GAME_NOTSTARTED;
		float gameStartTime = 0f;		
		
		object tempState;
		if (racingInfoHashtable.TryGetValue ("GameState", out tempState)) {
			if (tempState != null) {
				gameState = (MultiplayerGamePhase) tempState;
			}
		}
		
		object tempTime;
		if (racingInfoHashtable.TryGetValue ("ElapsedTime", out tempTime)) {
			if (tempTime != null) {
				gameStartTime = (float)tempTime;
			}
		}
		
		
		RacingInfo racingInfo = new RacingInfo(gameState, gameStartTime);
		return racingInfo;
	}
	 
	/// <summary>
	/// Keys must match those read in AssembleSpawnInfo; the lap count is stored under NumberOfLaps.
	/// </summary>
	private Hashtable AssembleSpawnInfoHash(SpawnInfo spawnInfo) {
		
		if (spawnInfo == null) {
			return null;
		}
		Hashtable hash = new Hashtable();
		hash.Add("SpawnPosition", spawnInfo.SpawnPosition);
		hash.Add("SpawnRotation", spawnInfo.SpawnRotation);
		hash.Add("CurrentRacingTime", spawnInfo.CurrentRacingTime);
		hash.Add("NumberOfLaps", spawnInfo.NoOfLaps);
		hash.Add("NoOfCounters", spawnInfo.NoOfCounters);
		
		return hash;
		
	}
	 
	/// <summary>
	/// Missing or null entries fall back to the zero vector, the identity rotation and zero counts.
	/// Each cast unboxes and needs the exact stored type.
	/// </summary>
	private SpawnInfo AssembleSpawnInfo (Hashtable spawnInfoHashtable) {
		
		if (spawnInfoHashtable == null) {
			return null;
		}
		
		Vector3 spawnPosition = Vector3.zero;
		Quaternion spawnRotation = Quaternion.identity;
		float currentRacingTime = 0f;
		int numberOfLaps = 0;
		int noOfCounters = 0;

		object tempSpawnPosition;
		if (spawnInfoHashtable.TryGetValue ("SpawnPosition", out tempSpawnPosition)) {
			if (tempSpawnPosition != null) {
				spawnPosition = (Vector3) tempSpawnPosition;
			}
		}

		object tempSpawnRotation;
		if (spawnInfoHashtable.TryGetValue ("SpawnRotation", out tempSpawnRotation)) {
			if (tempSpawnRotation != null) {
				spawnRotation = (Quaternion)tempSpawnRotation;
			}
		}

		object tempCurrentRacingTime;
		if (spawnInfoHashtable.TryGetValue ("CurrentRacingTime", out tempCurrentRacingTime)) {
			if (tempCurrentRacingTime != null) {
				currentRacingTime = (float)tempCurrentRacingTime;
			}
		}

		object temptNumberOfLaps;
		if (spawnInfoHashtable.TryGetValue ("NumberOfLaps", out temptNumberOfLaps)) {
			if (temptNumberOfLaps != null) {
				numberOfLaps = (int)temptNumberOfLaps;
			}
		}

		object tempNoOfCounters;
		if (spawnInfoHashtable.TryGetValue ("NoOfCounters", out tempNoOfCounters)) {
			if (tempNoOfCounters != null) {
				noOfCounters = (int)tempNoOfCounters;
			}
		}

		
		SpawnInfo spawnInfo = new SpawnInfo(spawnPosition, spawnRotation, currentRacingTime, numberOfLaps,noOfCounters);
		return spawnInfo;
	}
	 
	/// <summary>
	/// Keys must match those read in AssembleRCPlayerInfo.
	/// </summary>
	private Hashtable AssembleRCPlayerInfoHash(RaceCityPlayer rcPlayerInfo) {
		
		if (rcPlayerInfo == null) {
			return null;
		}
		
		Hashtable hash = new Hashtable();
		hash.Add("RCPlayerName", rcPlayerInfo.PlayerName);
		hash.Add("RCPlayerExpertise", rcPlayerInfo.PlayerExpertise);
		
		return hash;
		
	}
	 
	/// <summary>
	/// Missing entries give an empty name and expertise 10.
	/// </summary>
	private RaceCityPlayer AssembleRCPlayerInfo (Hashtable playerInfoHashtable) {
		
		if (playerInfoHashtable == null) {
			return null;
		}
		
		string playerName = string.Empty;
		int playerExpertise = 10;
		

		object tempPlayerName;
		if (playerInfoHashtable.TryGetValue ("RCPlayerName", out tempPlayerName)) {
			if (tempPlayerName != null) {
				playerName = (string) tempPlayerName;
			}
		}
		
		object tempPlayerExpertise;
		if (playerInfoHashtable.TryGetValue ("RCPlayerExpertise", out tempPlayerExpertise)) {
			if (tempPlayerExpertise != null) {
				playerExpertise = (int)tempPlayerExpertise;
			}
		}
		
		RaceCityPlayer racecityPlayerInfo = new RaceCityPlayer(playerName, playerExpertise);
		return racecityPlayerInfo;
	}
	#endregion
	 
	#region Message Handlers 
	 
	public void handleRecievedGeneralMessages (string message) {
		if (message == null) {
			return;
		}
	}
	 
	//This will link to multiple points found inside 
	public void handleRecievedRaceStartedByMaster () {
		//Message to some UI element about race started
		if(GamePlay.GamePlayWndMultiplayerMessages.Instance)
		{
			// After this message a non-master requests the start, and the master answers with
			// spawn instructions.
			GamePlay.GamePlayWndMultiplayerMessages.Instance.ShowMessage(" Master started new game !  Starting the Game ");       
		}
		else
		{
			Debug.LogError ("MultiplayerGameManager : handleRecievedRaceStartedByMaster : GamePlayWndMultiplayerMessages.Instance == null");

		}
		//Master has started a race request
		if(PhotonNetwork.isMasterClient == false)
		{
			RequestStartGame ();
		}
	}

	// Master has sent the race details, other players will then setup their raceState, 
	//waitingForPlayerState and their timers
	 
	public void handleRequestedRacingInfo (PhotonPlayer requestedPlayer) {
		// Sends the current phase and the race start time from RCTimeHandler to the player who
		// asked.
		if (PhotonNetwork.isMasterClient == false) {
			return;
		}
		MultiplayerGamePhase gameState = m_MultiplayerGameState;
		float gameStartTime = RCTimeHandler.Intance.getRaceStartTime();
		RacingInfo racingInfo = new RacingInfo(gameState, gameStartTime);
		SendRacingInfo (requestedPlayer, racingInfo);
	}
	 
	/// <summary>
	/// Adopts the master's phase without checks, then refreshes the waiting button and text for it.
	/// </summary>
	public void handleRecievedRacingInfo (RacingInfo racingInfo) {
		if (racingInfo == null) {
			return;
		}
		
		m_MultiplayerGameState = racingInfo.RacingState;
		updateWaitingScreen (m_MultiplayerGameState);
	}
	 
	/// <summary>
	/// During GAME_RACING the spawn point is the last-ranked car. When that object has an
	/// RCCheckPointCounter, its lap and counter are copied and the position is moved by 3 units on
	/// world forward and 3 on world right. For example, a car at (10, 0, 20) gives (13, 0, 23). In
	/// other phases a spawn slot is used, which advances the master's shared spawn index, and laps
	/// and counters stay 0.
	/// </summary>
	public void handleRequestedStartGame (PhotonPlayer requestedPhotonPlayer) {
			//We can get this info from any scent that tries to join a game, directly on device as well
			Transform spawnPoint = getSpawnTransform ();

			//Below is used if someone joins the scene, but doesn't instantiate
			//Default is just the first spawn point
			Vector3 gameSpawnPos = spawnPoint != null ? spawnPoint.position : Vector3.zero;
			Quaternion gameSpawnRot = spawnPoint != null ? spawnPoint.rotation : Quaternion.identity;
			float gameStartTime =  RCTimeHandler.Intance.getRaceStartTime();
			int noOfLaps = 0;
			int noOfCounters = 0;
			RCCheckPointCounter rccounter = spawnPoint != null ? spawnPoint.gameObject.GetComponent<RCCheckPointCounter>() : null;
			if (rccounter != null)
			{
				noOfLaps = rccounter.Lap;
				noOfCounters = rccounter.m_CurrentCounter;
				gameSpawnPos = gameSpawnPos + Vector3.forward * 3 + Vector3.right * 3;
			}

			
			SpawnInfo spawnInfo = new SpawnInfo(gameSpawnPos, gameSpawnRot, gameStartTime, noOfLaps,noOfCounters);
			SendRaceJoinInstructions (requestedPhotonPlayer, spawnInfo);
	}

	/// <summary>
	/// The game is initialised first, then the race start time is set from the master's value, so
	/// the joiner's clock matches the master's start.
	/// </summary>
	public void handleReceivedSpawnInstructions (SpawnInfo spawnInstructions) {
		if (spawnInstructions != null) {
			InitialiseGame (spawnInstructions.SpawnPosition, spawnInstructions.SpawnRotation, 
			                spawnInstructions.NoOfLaps, spawnInstructions.NoOfCounters);
			RCTimeHandler.Intance.setRaceStartTime (spawnInstructions.CurrentRacingTime);
		}
	}
	 
	//Currently, not being used in racing logic
	public void handleReceivedPlayerInstantiated (PhotonPlayer instantiatedPlayer, RaceCityPlayer racecityPlayer) {
		// A null player skips the list update, but the message still uses the sender's Photon
		// name.
		if (racecityPlayer != null) {
			addToRacingPlayerList (racecityPlayer);			
		}
		//Message to some UI element about someone racing
		if(GamePlay.GamePlayWndMultiplayerMessages.Instance)
		{
			GamePlay.GamePlayWndMultiplayerMessages.Instance.ShowMessage(instantiatedPlayer.name+" is racing ");
		}
		else
		{
			Debug.LogError ("MultiplayerGameManager : handleRecievedRaceStartedByMaster : GamePlayWndMultiplayerMessages.Instance == null");
		}
	}
	 
	//Race is about to start, most probably not used
	public void handleRecievedGameStarted (PhotonPlayer player, int id, string name) {
		
	}
	 
	//Race needs to be restarted
	public void handleRecievedGameRestarted (PhotonPlayer player, int id, string name, int sceneIndex) {
		
	}

    /// <summary>
    /// Removes the restarted player's car by name.
    /// </summary>
    public void handleRecievedNonMasterRestart(PhotonPlayer requestedPlayer)
    {
        //Delete the non-master player and add as new player hopefully
        if(RCRankCalculation.Instance)
        {
            RCRankCalculation.Instance.DeleteCar (requestedPlayer.name);
        }
        else
        {
            Debug.LogError ("MultiplayerGameManager : handleRecievedNonMasterRestart : RCRankCalculation.Instance == null");
        }
    }
	#endregion
	 
	#region getting players racing* 
	//Starting race situation, get certain network players
	private void getRacingPlayers() {
		// Rebuilds the list from each NetworkPlayerController in the scene, keyed by the owner
		// name of its PhotonView.
		if (m_RacingPlayers != null) {
			m_RacingPlayers.Clear();
		} else {
			m_RacingPlayers = new List<RaceCityPlayer>();
		}
		//We need the network player name, so we have to use this
		NetworkPlayerController[] networkPlayers = FindObjectsOfType<NetworkPlayerController>();
		RaceCityPlayer player;
		foreach (NetworkPlayerController networkPlayer in networkPlayers) {
			//We will have to send more infomation down the line
			player = new RaceCityPlayer (networkPlayer.GetComponent<PhotonView>().photonView.owner.name, 10);
			addToRacingPlayerList (player);
		}
	}
	#endregion
	 
	#region Update UI Screen
	/// <summary>
	/// Uses the live isMasterClient, so the same phase can produce different output on the master
	/// and on other clients.
	/// </summary>
	private void updateWaitingScreen (MultiplayerGamePhase gameState) {

		if(GamePlay.GamePlayWndWaitingPlayer.Instance)
		{
			GamePlay.GamePlayWndWaitingPlayer.Instance.ShowJoinRaceButton(getjoinRaceButtonState (gameState, PhotonNetwork.isMasterClient));
			GamePlay.GamePlayWndWaitingPlayer.Instance.SetWaitingText(getWaitingText (gameState, PhotonNetwork.isMasterClient));
		}
		else
		{
			Debug.LogError ("MultiplayerGameManager : updateWaitingScreen : GamePlayWndWaitingPlayer.Instance == null");
		}
	}
	#endregion

	#region POSITION SUFFIX FOR UI

	/// <summary>
	/// Matches only the exact values 1, 2 and 3. For example, 1 gives "st", while 11, 21 and 22
	/// give "th".
	/// </summary>
	public string getPositionSuffixText(int position) {
		switch (position) {
		case 1:
			return "st";
		case 2:
			return "nd";
		case 3:
			return "rd";
		default:
			return "th";
		}
	}

	#endregion
}

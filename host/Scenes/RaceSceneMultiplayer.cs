/*
 * Builds the race scene's online pieces at setup time. It creates a multiplayer manager object
 * with a Photon view, a gameplay master component and four spawn transforms set out from Start. It
 * then fills the waiting-room and message windows with 2D and VR copies of their labels, lists and
 * buttons. It reads the root UI controller and the two window nodes that Windows places on it, so
 * Windows has to run first, and the root must be active for FindObjectOfType to find it.
 */
using GamePlay;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race scene's multiplayer part: MultiplayerGameManager (tagged, with its scene PhotonView, the
/// game master that spawns through Photon and the room's spawn points on the grid), the waiting
/// window with the room's players and the messages window.
/// </summary>
public static partial class RaceScene
{
    static void Multiplayer()
    {
        MultiplayerGameManager manager = SceneKit.Add<MultiplayerGameManager>("MultiplayerGameManager", null);
        manager.gameObject.tag = "MultiplayerGameManager";
        // Fixes this scene object's view ID at 1; Photon view IDs have to be unique in a room, so
        // no other view here may take 1.
        manager.gameObject.AddComponent<PhotonView>().viewID = 1;
        manager.m_GameMaster = manager.gameObject.AddComponent<MultiplayerGamePlayMaster>();
        // Both layouts start on the same grid: the room's players side by side behind the line.
        manager.m_MPPlayerSpawnTransforms = new Transform[4];
        for (int i = 0; i < manager.m_MPPlayerSpawnTransforms.Length; i++)
        {
            Transform spawn = SceneKit.Node("MPSpawn" + i, manager.transform).transform;
            // Spaced 3 apart and centred on Start.x: i = 0..3 gives x offsets -4.5, -1.5, 1.5 and
            // 4.5, all at z offset -2.
            spawn.position = Start + new Vector3(-4.5f + 3f * i, 0f, -2f);
            manager.m_MPPlayerSpawnTransforms[i] = spawn;
        }
        manager.m_MPPlayerSpawnTransforms_REVERSED = manager.m_MPPlayerSpawnTransforms;

        GamePlayRootUiCtrl root = Object.FindObjectOfType<GamePlayRootUiCtrl>();
        // Windows created this node inactive, so Unity holds back this component's Awake until the
        // window is activated, and every field set below is in place by then.
        GamePlayWndWaitingPlayer waiting = root.GamePlayWaitingPlayerObj.AddComponent<GamePlayWndWaitingPlayer>();
        Transform t, t3d;
        ModePivots(waiting.gameObject, out t, out t3d);
        waiting.TextWaitingRoom_2d = SceneKit.Label("TextWaiting", t);
        waiting.UIPlayerList_2d = SceneKit.Node("PlayerList", t);
        waiting.UIPlayerNames_2d = SceneKit.Node("PlayerNames", waiting.UIPlayerList_2d.transform);
        waiting.m_ScrollPivot_2d = SceneKit.Node("Scroll", waiting.UIPlayerList_2d.transform);
        waiting.m_JoinRaceButton = SceneKit.Button("ButtonStartRace", t, waiting.OnClicked_StartRace);
        SceneKit.Button("ButtonLeaveRoom", t, waiting.OnClicked_LeaveRoom);
        waiting.TextWaitingRoom_3d = SceneKit.Label("TextWaiting3d", t3d);
        waiting.UIPlayerList_3d = SceneKit.Node("PlayerList3d", t3d);
        waiting.UIPlayerNames_3d = SceneKit.Node("PlayerNames3d", waiting.UIPlayerList_3d.transform);
        waiting.m_ScrollPivot_3d = SceneKit.Node("Scroll3d", waiting.UIPlayerList_3d.transform);
        waiting.m_JoinRaceButton_3d = SceneKit.Button("ButtonStartRace3d", t3d, waiting.OnClicked_StartRace);
        SceneKit.Button("ButtonLeaveRoom3d", t3d, waiting.OnClicked_LeaveRoom);
        waiting.m_TextPrefab = EngineHost.BuildAsset(() => new GameObject("PlayerRow").AddComponent<Text>().gameObject);

        GamePlayWndMultiplayerMessages messages = root.m_GameplayMultiplayerMessages.AddComponent<GamePlayWndMultiplayerMessages>();
        ModePivots(messages.gameObject, out t, out t3d);
        messages.m_PivotMessage_2d = SceneKit.Node("Message", t);
        messages.m_TextMessage_2d = SceneKit.Label("TextMessage", messages.m_PivotMessage_2d.transform);
        messages.m_PivotMessage_3d = SceneKit.Node("Message3d", t3d);
        messages.m_TextMessage_3d = SceneKit.Label("TextMessage3d", messages.m_PivotMessage_3d.transform);
    }
}

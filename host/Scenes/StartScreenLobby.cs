/*
 * Builds the multiplayer parts of the start screen at runtime. Lobby creates the tagged MenuLobby
 * and fills its map list from the season resource. StartScreenScene.Build calls Lobby before the
 * canvas exists, then passes the result to Windows, whose quick-play buttons call
 * lobby.OnQuickPlay. Windows builds the room list window with name fields, room grids, a VR
 * keyboard and row prefabs, and stores it on the root controller.
 */
using System.Collections.Generic;
using StartScreen;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The multiplayer part of the start screen: the lobby (MenuLobby on the object tagged Network, its
/// maps the levels of the season list) and the room list window with its row prefabs, player and
/// room name fields, create-room and quick-play buttons.
/// </summary>
public static class StartScreenLobby
{
    /// <summary>
    /// Maps are the levels of all seasons joined in season order: seasons of 3 and 4 levels give 7
    /// entries, the first season's first.
    /// </summary>
    public static MenuLobby Lobby()
    {
        MenuLobby lobby = SceneKit.Add<MenuLobby>("MenuLobby", null);
        // Unity throws if "Network" is not a tag defined in the project's tag settings.
        lobby.gameObject.tag = "Network";
        lobby.m_AllMaps = new List<solneNiaLevel>();
        foreach (solneNiaSeason season in ((solneNiaSeasonList)Resources.Load("solneNiaSeasonList")).solneNiaSeasons)
        {
            lobby.m_AllMaps.AddRange(season.SeasonLevels);
        }
        lobby.m_RoomProperties = new MenuLobby.CommonRoomProperties();
        return lobby;
    }

    public static void Windows(StartScreenRootUiCtrl root, MenuLobby lobby)
    {
        Transform ui, ui3d;
        WndStartScreenRoomDetails rooms = StartScreenScene.Window<WndStartScreenRoomDetails>("RoomDetails", root.transform, out ui, out ui3d);
        rooms.m_InpPlayerName_2d = Field("InputPlayerName", ui, rooms.OnInputChange_PlayerName);
        rooms.m_InpRoomName_2d = Field("InputRoomName", ui, rooms.OnInputChange_RoomName);
        rooms.m_RoomDetailsDisplayPanel_2D = SceneKit.Node("RoomsPanel", ui);
        SceneKit.Label("Header", rooms.m_RoomDetailsDisplayPanel_2D.transform, "Room / Players / Ping");
        rooms.m_UiActiveRoomDetails_2D = SceneKit.Node("Rooms", rooms.m_RoomDetailsDisplayPanel_2D.transform);
        rooms.m_UiRoomNameGrid_2D = SceneKit.Node("RoomNames", rooms.m_UiActiveRoomDetails_2D.transform);
        rooms.m_UiMaxPlayerGrid_2D = SceneKit.Node("Players", rooms.m_UiActiveRoomDetails_2D.transform);
        rooms.m_UiRemainingTimeGrid_2D = SceneKit.Node("RemainingTime", rooms.m_UiActiveRoomDetails_2D.transform);
        rooms.m_UiPingGrid_2D = SceneKit.Node("Ping", rooms.m_UiActiveRoomDetails_2D.transform);
        rooms.m_NoRoomDisplay_2D = StartScreenScene.Pivot("NoRooms", ui, "No rooms for this level yet");
        SceneKit.Button("ButtonCreateRoom", ui, rooms.OnClick_CreateNewRoom);
        SceneKit.Button("ButtonQuickPlay", ui, lobby.OnQuickPlay);
        SceneKit.Button("ButtonBack", ui, rooms.OnClick_Back);

        rooms.m_InpPlayerName_3d = Field("InputPlayerName3d", ui3d, rooms.OnInputChange_PlayerName);
        // The 3D player-name field is stored twice, as the 3D field and as the VR field; the 3D
        // room-name field is stored only as the VR one.
        rooms.m_InputFieldVr_PlayerName = rooms.m_InpPlayerName_3d;
        rooms.m_InputFieldVr_RoomName = Field("InputRoomName3d", ui3d, rooms.OnInputChange_RoomName);
        rooms.m_RoomDetailsDisplayPanel_3D = SceneKit.Node("RoomsPanel3d", ui3d);
        SceneKit.Label("Header3d", rooms.m_RoomDetailsDisplayPanel_3D.transform, "Room / Players / Ping");
        rooms.m_UiActiveRoomDetails_3D = SceneKit.Node("Rooms3d", rooms.m_RoomDetailsDisplayPanel_3D.transform);
        rooms.m_UiRoomNameGrid_3D = SceneKit.Node("RoomNames3d", rooms.m_UiActiveRoomDetails_3D.transform);
        rooms.m_UiMaxPlayerGrid_3D = SceneKit.Node("Players3d", rooms.m_UiActiveRoomDetails_3D.transform);
        rooms.m_UiRemainingTimeGrid_3D = SceneKit.Node("RemainingTime3d", rooms.m_UiActiveRoomDetails_3D.transform);
        rooms.m_UiPingGrid_3D = SceneKit.Node("Ping3d", rooms.m_UiActiveRoomDetails_3D.transform);
        rooms.m_NoRoomDisplay_3D = StartScreenScene.Pivot("NoRooms3d", ui3d, "No rooms for this level yet (VR)");
        SceneKit.Button("ButtonCreateRoom3d", ui3d, rooms.OnClick_CreateNewRoom);
        SceneKit.Button("ButtonQuickPlay3d", ui3d, lobby.OnQuickPlay);
        SceneKit.Button("ButtonBack3d", ui3d, rooms.OnClick_Back);
        rooms.m_PivotKeboardVr = SceneKit.Node("KeyboardVr", ui3d);
        // The keyboard status lives on its own pivot, so the window can move or hide the keyboard
        // through that node.
        rooms.m_KeyBoardComponent = rooms.m_PivotKeboardVr.AddComponent<CurvedVRKeyboard.KeyboardStatus>();
        rooms.m_KeyboardOnShowedTransform = SceneKit.Node("KeyboardShowed", ui3d).transform;
        rooms.m_KeyboardOnHidedTransform = SceneKit.Node("KeyboardHided", ui3d).transform;
        // The hidden keyboard target sits 2 units below the pivot's origin; the shown target stays
        // at it.
        rooms.m_KeyboardOnHidedTransform.localPosition = new Vector3(0f, -2f, 0f);

        rooms.m_JoinRoomButtonPrefab = RoomRow("JoinRoomButton");
        rooms.m_JoinRoomButtonPrefab_3d = RoomRow("JoinRoomButton3d");
        rooms.m_DefaultTextPrefab = EngineHost.BuildAsset(() => new GameObject("RoomValue").AddComponent<Text>().gameObject);
        root.StartScreenRoomDetailsObj = rooms.gameObject;
    }

    /// <summary>
    /// An input field whose end of edit calls the window's handler with the field itself, as the
    /// scene's event with the field as argument does.
    /// </summary>
    static InputField Field(string name, Transform parent, UnityAction<InputField> onEndEdit)
    {
        InputField field = SceneKit.Add<InputField>(name, parent);
        // The typed string is dropped and the field itself is passed, so the handler reads the
        // text from the field.
        field.onEndEdit.AddListener(text => onEndEdit(field));
        return field;
    }

    /// <summary>
    /// The row prefab of one room: its name as text and as the RoomDetailListItem's room, and a
    /// button that joins it.
    /// </summary>
    static GameObject RoomRow(string name)
    {
        // Each row holds a Text and a RoomDetailListItem on one object, and its Button calls that
        // item's OnClick.
        return EngineHost.BuildAsset(() =>
        {
            GameObject row = new GameObject(name);
            row.AddComponent<Text>();
            RoomDetailListItem item = row.AddComponent<RoomDetailListItem>();
            row.AddComponent<Image>();
            row.AddComponent<Button>().onClick.AddListener(item.OnClick);
            return row;
        });
    }
}

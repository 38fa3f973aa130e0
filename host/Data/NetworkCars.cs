using GamePlay;
using UnityEngine;

/// <summary>
/// The network parts of the player car prefabs, as the game's prefabs hold them: a PhotonView
/// observing NetworkPlayerController, NetworkPlayerController with the car's name label and wheels,
/// NetworkCarColorRpc, NetworkCompDisabler, the car's camera setup and its minimap markers online. Each prefab is registered in
/// Resources under its name, where PhotonNetwork.Instantiate loads it.
/// </summary>
public static class NetworkCars
{
    public static void Register(RCVehiclesList list)
    {
        foreach (VehiclesList category in list.m_VehiclesList)
        {
            foreach (RCVechicleType vehicle in category.Vechicles)
            {
                Resources.Register(vehicle.Prefab.name, EngineHost.BuildAsset(() => AddParts(vehicle.Prefab)));
            }
        }
    }

    static GameObject AddParts(GameObject car)
    {
        PhotonView view = car.AddComponent<PhotonView>();
        NetworkPlayerController player = car.AddComponent<NetworkPlayerController>();
        view.ObservedComponents.Add(player);
        player.m_PlayerNameText = SceneKit.Label("PlayerName", car.transform);
        player.m_CarWheel_LeftForward = car.transform.Find("FrontLeft").GetComponent<WheelCollider>();
        player.m_CarWheel_RightForward = car.transform.Find("FrontRight").GetComponent<WheelCollider>();
        player.m_CarWheel_LeftBack = car.transform.Find("RearLeft").GetComponent<WheelCollider>();
        player.m_CarWheel_RightsBack = car.transform.Find("RearRight").GetComponent<WheelCollider>();
        car.AddComponent<NetworkCarColorRpc>();
        car.AddComponent<NetworkCompDisabler>();
        car.AddComponent<RCC_CameraConfig>();
        RCVehicleMapHandler map = car.GetComponent<RCVehicleMapHandler>();
        map.m_LocalPlayerRepresentPrefab = map.m_MapReprentPrefab;
        map.m_RemotePlayerRepresentPrefab = EngineHost.BuildAsset(() => new GameObject("RemoteMapMarker"));
        return car;
    }
}

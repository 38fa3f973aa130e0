using System.Collections.Generic;
using GamePlay;
using UnityEngine;

/// <summary>
/// The "RCVehicle List" asset of the Resources folder, in its plainest working form: three cars in
/// the Cars category (the first free, the others cost coins and race points) and one truck. Each
/// vehicle's prefab is the player's car; its AI prefabs are AI versions of the cars of its category.
/// </summary>
public static class VehicleData
{
    // What sets one car apart: its name, prices and the controller's spec fields.
    public class Spec
    {
        public int Id;
        public string Name;
        public VechicleType Type;
        public int Coins;
        public int RacePoints;
        public Color Color;
        public float MaxSpeed;
        public float Torque;
        public float MaxRpm;
        public float Threshold;
        public RCC_CarControllerV3.WheelType Drive;
    }

    public static readonly Spec[] Specs =
    {
        new Spec { Id = 0, Name = "Falcon", Type = VechicleType.Cars, Coins = 0, RacePoints = 0, Color = Color.red,
            MaxSpeed = 180f, Torque = 1400f, MaxRpm = 6500f, Threshold = 0.35f, Drive = RCC_CarControllerV3.WheelType.RWD },
        new Spec { Id = 1, Name = "Viper", Type = VechicleType.Cars, Coins = 2000, RacePoints = 50, Color = Color.green,
            MaxSpeed = 210f, Torque = 1700f, MaxRpm = 7000f, Threshold = 0.45f, Drive = RCC_CarControllerV3.WheelType.RWD },
        new Spec { Id = 2, Name = "Thunder", Type = VechicleType.Cars, Coins = 5000, RacePoints = 150, Color = Color.blue,
            MaxSpeed = 240f, Torque = 2000f, MaxRpm = 7500f, Threshold = 0.55f, Drive = RCC_CarControllerV3.WheelType.AWD },
        new Spec { Id = 3, Name = "Hauler", Type = VechicleType.Trucks, Coins = 3000, RacePoints = 80, Color = Color.yellow,
            MaxSpeed = 160f, Torque = 2200f, MaxRpm = 5000f, Threshold = 0.3f, Drive = RCC_CarControllerV3.WheelType.AWD }
    };

    public static RCVehiclesList Build()
    {
        RCVehiclesList list = ScriptableObject.CreateInstance<RCVehiclesList>();
        list.name = "RCVehicle List";
        list.m_VehiclesList = new List<VehiclesList>();
        foreach (VechicleType type in new[] { VechicleType.Cars, VechicleType.Trucks })
        {
            List<Spec> specs = new List<Spec>();
            foreach (Spec spec in Specs)
            {
                if (spec.Type == type)
                {
                    specs.Add(spec);
                }
            }
            List<GameObject> aiPrefabs = new List<GameObject>();
            foreach (Spec spec in specs)
            {
                aiPrefabs.Add(EngineHost.BuildAsset(() => AiCar(spec)));
            }
            List<RCVechicleType> vehicles = new List<RCVechicleType>();
            foreach (Spec spec in specs)
            {
                vehicles.Add(Vehicle(spec, aiPrefabs.ToArray()));
            }
            list.m_VehiclesList.Add(new VehiclesList(type, vehicles));
        }
        return list;
    }

    static RCVechicleType Vehicle(Spec spec, GameObject[] aiPrefabs)
    {
        RCVechicleType vehicle = ScriptableObject.CreateInstance<RCVechicleType>();
        vehicle.name = spec.Name;
        vehicle.Name = spec.Name;
        vehicle.CarID = spec.Id;
        vehicle.Type = spec.Type;
        vehicle.UnlockCredits = spec.Coins;
        vehicle.UnlockRacePoints = spec.RacePoints;
        vehicle.m_Color = spec.Color;
        vehicle.AIPrefabs = aiPrefabs;
        vehicle.Prefab = EngineHost.BuildAsset(() => PlayerCar(spec, vehicle));
        return vehicle;
    }

    // The player's car: what the race reads (controller, body, checkpoints, ranks, reset, audio).
    static GameObject PlayerCar(Spec spec, RCVechicleType vehicle)
    {
        GameObject car = Car(spec.Name, spec, "Player");
        car.AddComponent<RCVehicle>().VechicleType = vehicle;
        car.AddComponent<CarReseter>();
        car.AddComponent<OneCarAudioDisabler>();
        car.AddComponent<RCRankDistanceLabel>();
        // Garage parts (start screen: paint shop, workshop, stickers) are added here.
        GarageCarParts.Add(car, vehicle);
        return car;
    }

    // An AI racer: the same body driven by RCC_AICarController toward the waypoints.
    static GameObject AiCar(Spec spec)
    {
        GameObject car = Car(spec.Name + "_AI", spec, "AI");
        car.AddComponent<RCC_AICarController>();
        car.AddComponent<RCRelativeToPlayer>();
        car.AddComponent<RCRankDistanceLabel>();
        return car;
    }

    static GameObject Car(string name, Spec spec, string tag)
    {
        GameObject car = new GameObject(name);
        car.tag = tag;
        RCC_CarControllerV3 controller = car.AddComponent<RCC_CarControllerV3>();
        controller.maxspeed = spec.MaxSpeed;
        controller.engineTorque = spec.Torque;
        controller.maxEngineRPM = spec.MaxRpm;
        controller.ABSThreshold = spec.Threshold;
        controller.TCSThreshold = spec.Threshold;
        controller.ESPThreshold = spec.Threshold;
        controller._wheelTypeChoise = spec.Drive;
        car.AddComponent<Rigidbody>().mass = 1200f;
        car.AddComponent<BoxCollider>().size = new Vector3(2f, 1.4f, 4.4f);
        car.AddComponent<RCCheckPointCounter>();
        car.AddComponent<RCVehicleManager>();
        GameObject body = new GameObject("Body");
        body.transform.SetParent(car.transform, false);
        body.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Standard")) { color = spec.Color };
        controller.FrontLeftWheelTransform = Wheel(car, "FrontLeft", -0.8f, 1.3f);
        controller.FrontRightWheelTransform = Wheel(car, "FrontRight", 0.8f, 1.3f);
        controller.RearLeftWheelTransform = Wheel(car, "RearLeft", -0.8f, -1.3f);
        controller.RearRightWheelTransform = Wheel(car, "RearRight", 0.8f, -1.3f);
        return car;
    }

    static Transform Wheel(GameObject car, string name, float x, float z)
    {
        GameObject wheel = new GameObject(name);
        wheel.transform.SetParent(car.transform, false);
        wheel.transform.localPosition = new Vector3(x, 0.4f, z);
        wheel.AddComponent<WheelCollider>().radius = 0.35f;
        return wheel.transform;
    }
}

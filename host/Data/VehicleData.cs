/*
 * Builds the vehicle list asset from the Specs table. Build groups the specs into Cars and then
 * Trucks, makes one AI prefab per spec of a category, then one RCVechicleType per spec, and each
 * of these holds that whole category's AI prefabs. Player and AI prefabs both start from Car,
 * which sets the controller from the spec and adds the body, wheels and NOS mounts. PlayerCar then
 * adds the race and garage parts, and AiCar adds the AI driver. The traffic car, the NOS flame and
 * the map marker are each built once on first read and shared by every car that uses them.
 */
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
        /// <summary>
        /// One value sets the controller's ABS, TCS and ESP thresholds alike.
        /// </summary>
        public float Threshold;
        public RCC_CarControllerV3.WheelType Drive;
    }

    /// <summary>
    /// Id becomes CarID, and the table order is the order of the cars within each category.
    /// Falcon's Coins and RacePoints of 0 put 0 into both unlock fields.
    /// </summary>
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
        // Only these two categories are built, so a spec of any other type would end up in no
        // category.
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
            // The AI prefabs are made before the vehicles so that each vehicle of a category gets
            // the same set: the Cars share Falcon_AI, Viper_AI and Thunder_AI, while Hauler's list
            // holds only Hauler_AI.
            List<GameObject> aiPrefabs = new List<GameObject>();
            foreach (Spec spec in specs)
            {
                // The foreach variable is a new one on each pass, so each lambda builds the AI car
                // of its own spec.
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
        // The lambda captures vehicle, so the player car's RCVehicle refers back to this same
        // RCVechicleType.
        vehicle.Prefab = EngineHost.BuildAsset(() => PlayerCar(spec, vehicle));
        return vehicle;
    }

    // The player's car: what the race reads (controller, body, checkpoints, ranks, reset, audio).
    static GameObject PlayerCar(Spec spec, RCVechicleType vehicle)
    {
        // The player car keeps the plain spec name and the tag "Player"; its AI copy gets the
        // "_AI" suffix and the tag "AI".
        GameObject car = Car(spec.Name, spec, "Player");
        car.AddComponent<RCVehicle>().VechicleType = vehicle;
        car.AddComponent<CarReseter>();
        car.AddComponent<OneCarAudioDisabler>();
        car.AddComponent<RCRankDistanceLabel>();
        car.AddComponent<RCNotifyWrongDirection>();
        // Body is the child that Car creates; GarageCarParts.Add also finds it by this name for
        // the paint shop, so renaming it breaks both lookups.
        car.transform.Find("Body").gameObject.AddComponent<RCVehicleBody>();
        NosCtrl nos = car.AddComponent<NosCtrl>();
        nos.NosPrefab = NosFlame;
        nos.NosInstanceLeftPos = car.transform.Find("NosLeft");
        nos.NosInstanceRightPos = car.transform.Find("NosRight");
        nos.NosAirPrefab = EngineHost.BuildAsset(() => new GameObject("NosAir").AddComponent<ParticleSystem>().gameObject);
        nos.NosAirInstancePos = car.transform;
        nos.NosGetedCarEffectrefab = EngineHost.BuildAsset(() => new GameObject("NosGot"));
        nos.NosGetedPos = car.transform;
        car.AddComponent<PerfectDriveCounter>();
        car.AddComponent<OffroadBrackes>();
        car.AddComponent<OnAirCounter>();
        car.AddComponent<CarOpponentCollisionCounter>();
        car.AddComponent<RCReplayHandler>();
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
        car.AddComponent<CarReseter>();
        // The AI car uses NosAiCtrl with the same flame prefab and mounts, but gets no air, pickup
        // or garage parts.
        NosAiCtrl nos = car.AddComponent<NosAiCtrl>();
        nos.NosPrefab = NosFlame;
        nos.NosInstanceLeftPos = car.transform.Find("NosLeft");
        nos.NosInstanceRightPos = car.transform.Find("NosRight");
        car.AddComponent<AiCarDependValues>();
        return car;
    }

    // The traffic car the levels name as their non-racer vehicle: it drives the route by itself.
    static GameObject s_Traffic;

    /// <summary>
    /// Built on the first read and returned as is afterwards. SeasonData's levels read it, so it
    /// exists once the season list is built.
    /// </summary>
    public static GameObject Traffic
    {
        get
        {
            if (s_Traffic == null)
            {
                s_Traffic = EngineHost.BuildAsset(() =>
                {
                    GameObject car = new GameObject("TrafficCar");
                    RCC_CarControllerV3 controller = car.AddComponent<RCC_CarControllerV3>();
                    // Top speed is capped at 60 and the engine starts running. The traffic car
                    // carries none of the race components that player and AI cars get.
                    controller.maxspeed = 60f;
                    controller.engineRunning = true;
                    car.AddComponent<Rigidbody>();
                    BoxCollider box = car.AddComponent<BoxCollider>();
                    box.center = new Vector3(0f, 0.8f, 0f);
                    box.size = new Vector3(2f, 1.6f, 4.6f);
                    car.AddComponent<RCC_AICarController>();
                    car.AddComponent<TrafficVehicle>();
                    return car;
                });
            }
            return s_Traffic;
        }
    }

    // The exhaust flame of a boost: its glow shows while the NOS burns.
    static GameObject s_NosFlame;

    /// <summary>
    /// Built lazily like Traffic: a text-labelled glow child plus a ParticleSystem on the flame
    /// object itself, shared by every player and AI car.
    /// </summary>
    static GameObject NosFlame
    {
        get
        {
            if (s_NosFlame == null)
            {
                s_NosFlame = EngineHost.BuildAsset(() =>
                {
                    OneNosMainCarEffect flame = new GameObject("NosFlame").AddComponent<OneNosMainCarEffect>();
                    flame.NosPivotGlowObj = new GameObject("Glow");
                    flame.NosPivotGlowObj.transform.SetParent(flame.transform, false);
                    flame.NosPivotGlowObj.AddComponent<UnityEngine.UI.Text>().text = "NOS flame";
                    flame.NosParticleBlue = flame.gameObject.AddComponent<ParticleSystem>();
                    return flame.gameObject;
                });
            }
            return s_NosFlame;
        }
    }

    /// <summary>
    /// The minimap marker that each car's map handler points at, built once. NetworkCars reuses it
    /// as the local player's marker.
    /// </summary>
    static GameObject s_MapMarker;

    static GameObject MapMarker
    {
        get
        {
            if (s_MapMarker == null)
            {
                s_MapMarker = EngineHost.BuildAsset(() => new GameObject("MapMarker"));
            }
            return s_MapMarker;
        }
    }

    /// <summary>
    /// The shared base of player and AI cars. PlayerCar, AiCar, GarageCarParts and NetworkCars look
    /// up the children Body, FrontLeft, FrontRight, RearLeft, RearRight, NosLeft and NosRight by
    /// name.
    /// </summary>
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
        // Every car weighs 1200. The box is 2 wide, 1.2 high and 4.4 long, centred at 0.7, so it
        // spans 0.1 to 1.3 above the origin.
        car.AddComponent<Rigidbody>().mass = 1200f;
        BoxCollider box = car.AddComponent<BoxCollider>();
        box.center = new Vector3(0f, 0.7f, 0f);
        box.size = new Vector3(2f, 1.2f, 4.4f);
        car.AddComponent<RCCheckPointCounter>();
        car.AddComponent<RCVehicleManager>();
        car.AddComponent<RCVehicleMapHandler>().m_MapReprentPrefab = MapMarker;
        GameObject body = new GameObject("Body");
        body.transform.SetParent(car.transform, false);
        // Each car gets its own material instance with the Standard shader, coloured from its spec
        // (red for Falcon).
        body.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Standard")) { color = spec.Color };
        // Wheels sit 0.8 to each side and 1.3 ahead of or behind the centre, a 1.6 by 2.6 layout;
        // NetworkCars later reads their WheelColliders by these names.
        controller.FrontLeftWheelTransform = Wheel(car, "FrontLeft", -0.8f, 1.3f);
        controller.FrontRightWheelTransform = Wheel(car, "FrontRight", 0.8f, 1.3f);
        controller.RearLeftWheelTransform = Wheel(car, "RearLeft", -0.8f, -1.3f);
        controller.RearRightWheelTransform = Wheel(car, "RearRight", 0.8f, -1.3f);
        new GameObject("NosLeft").transform.SetParent(car.transform, false);
        new GameObject("NosRight").transform.SetParent(car.transform, false);
        return car;
    }

    static Transform Wheel(GameObject car, string name, float x, float z)
    {
        GameObject wheel = new GameObject(name);
        wheel.transform.SetParent(car.transform, false);
        // Places the wheel just below the origin with a collider of radius 0.35 and hands its
        // transform to the controller.
        wheel.transform.localPosition = new Vector3(x, -0.1f, z);
        wheel.AddComponent<WheelCollider>().radius = 0.35f;
        return wheel.transform;
    }
}

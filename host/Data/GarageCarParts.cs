using System.Collections.Generic;
using Garage;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The garage side of the car prefabs and assets: the parts the start screen reads on a car
/// (paint shop body, workshop, stickers), the "ColorPalette" asset, the paint colours by name and
/// each car's engine and wheel packs.
/// </summary>
public static class GarageCarParts
{
    public static readonly string[] ColorNames = { "Red", "Blue", "Green", "Yellow", "Black", "White" };
    public static readonly Color[] Colors = { Color.red, Color.blue, Color.green, Color.yellow, Color.black, Color.white };

    /// <summary>
    /// Adds to a player car prefab what the garage reads: the paint shop body (the car's body
    /// renderer), the workshop car and the stickers, saved under the car's name.
    /// </summary>
    public static void Add(GameObject car, RCVechicleType vehicle)
    {
        PaintShopOneCar paint = car.AddComponent<PaintShopOneCar>();
        paint.MeshRendererColoriseObjects = new List<MeshRenderer> { car.transform.Find("Body").GetComponent<MeshRenderer>() };
        paint.m_AdvanceMeshRendererColoriseObjects = new List<ColorizeMeshAdvanced>();
        car.AddComponent<WorkShopCar>();
        CarSticker stickers = car.AddComponent<CarSticker>();
        stickers.m_SavePrefCarName = vehicle.Name;
        stickers.m_Fwd0 = Sticker(car, 0);
        stickers.m_Fwd1 = Sticker(car, 1);
        stickers.m_Fwd2 = Sticker(car, 2);
    }

    static GameObject Sticker(GameObject car, int number)
    {
        GameObject sticker = new GameObject("Sticker" + number);
        sticker.transform.SetParent(car.transform, false);
        sticker.AddComponent<Text>().text = "Sticker " + number;
        sticker.SetActive(false);
        return sticker;
    }

    public static ColorPalette Palette()
    {
        ColorPalette palette = ScriptableObject.CreateInstance<ColorPalette>();
        palette.name = "ColorPalette";
        palette.colors = Colors;
        return palette;
    }

    /// <summary>
    /// Per car of the vehicle list: four engine packs (each a larger share of the way to the
    /// maximum specs) and two wheel packs with their wheel models.
    /// </summary>
    public static CarSetsAll CarSets(RCVehiclesList vehicles)
    {
        CarSetsAll all = ScriptableObject.CreateInstance<CarSetsAll>();
        all.m_CarsSetsList = new List<CarSet>();
        foreach (VehiclesList category in vehicles.m_VehiclesList)
        {
            foreach (RCVechicleType vehicle in category.Vechicles)
            {
                CarSet set = ScriptableObject.CreateInstance<CarSet>();
                set.m_CarName = vehicle.Name;
                set.m_EngineUpgrades = new List<CarEngineUpgrade>();
                for (int i = 1; i <= 4; i++)
                {
                    set.m_EngineUpgrades.Add(Engine(i, vehicle.CarController));
                }
                set.m_WheelUpgrades = new List<CarWheelUpgrade> { Wheels(1, "Sport"), Wheels(2, "Racing") };
                all.m_CarsSetsList.Add(set);
            }
        }
        return all;
    }

    static CarEngineUpgrade Engine(int number, RCC_CarControllerV3 stock)
    {
        CarEngineUpgrade pack = ScriptableObject.CreateInstance<CarEngineUpgrade>();
        pack.m_PackID = "Engine" + number;
        pack.m_UiName = "Engine stage " + number;
        pack.m_UiPackNum = number.ToString();
        pack.m_Price = 500 * number;
        float percents = 25f * number;
        pack.m_TopSpeedPercents = percents;
        pack.m_MaxEngineRpmPercens = percents;
        pack.m_EngineTorquePercents = percents;
        pack.m_ESPThresholdPercents = percents;
        pack.m_ABSThresholdPercents = percents;
        pack.m_TCSThresholdPercents = percents;
        pack.m_steerHelperStrengthPercents = percents;
        pack.m_TopSpeedMax = stock.maxspeed + 60f;
        pack.m_MaxEngineRpmMax = stock.maxEngineRPM + 1500f;
        pack.m_EngineTorqueMax = stock.engineTorque + 800f;
        pack.m_ESPThresholdMax = 1f;
        pack.m_ABSThresholdMax = 1f;
        pack.m_TCSThresholdMax = 1f;
        pack.m_steerHelperStrengthMax = 1f;
        return pack;
    }

    static CarWheelUpgrade Wheels(int number, string name)
    {
        CarWheelUpgrade pack = ScriptableObject.CreateInstance<CarWheelUpgrade>();
        pack.m_PackID = "Wheels" + number;
        pack.m_UiName = name + " wheels";
        pack.m_UiPackNum = number.ToString();
        pack.m_Price = 300 * number;
        pack.m_WheelPrefab = EngineHost.BuildAsset(() =>
        {
            GameObject wheel = new GameObject(name + "Wheel");
            wheel.AddComponent<Text>().text = name + " wheel";
            return wheel;
        });
        return pack;
    }
}

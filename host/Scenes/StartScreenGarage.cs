/*
 * Builds the garage side of the start screen at runtime and hands each window's root object to
 * StartScreenRootUiCtrl. Build first creates the car platform and car manager, then the
 * paint-shop, workshop and purchaser data objects, then each window through
 * StartScreenScene.Window, which returns an inactive window with separate 2D and 3D pivots. Most
 * labels and buttons are made twice, once per pivot, and both copies call the same handler. The
 * colour tables are filled by index from GarageCarParts, so Colors must be at least as long as
 * ColorNames. The car sets read from the vehicle list resource are kept in a static field and
 * reused on later builds.
 */
using System.Collections.Generic;
using Garage;
using StartScreen;
using Storage;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The garage part of the start screen: the car zone with one instance of each car per category,
/// the paint shop, workshop and store managers, and the windows car select, garage, paint shop,
/// engine, wheels, stickers and coin store.
/// </summary>
public static class StartScreenGarage
{
    /// <summary>
    /// Spec rows in the order Specs builds them; each name becomes the row's caption and its
    /// OneSpecUi.Name, and with spaces removed it forms the node name, so "Top Speed" gives
    /// "SpecTopSpeed".
    /// </summary>
    static readonly string[] SpecNames = { "Acceleration", "Handling", "Power", "Top Speed" };

    /// <summary>
    /// Set on the first Build call and never cleared, so every later Build in the same run hands
    /// the workshop this same object instead of building the sets again.
    /// </summary>
    static CarSetsAll s_CarSets;

    /// <summary>
    /// root must already exist on the canvas: its transform parents every window built here, and
    /// each window's object is written back into the matching root field.
    /// </summary>
    public static void Build(StartScreenRootUiCtrl root)
    {
        CarZone();
        // Parent null puts the data object at the scene root, not under the canvas.
        PaintShopData paint = SceneKit.Add<PaintShopData>("PaintShopData", null);
        paint.ColorsData = new PaintShopData.ColorAssociation[GarageCarParts.ColorNames.Length];
        // One name/colour pair per colour name: with four names, entries 0 to 3 pair ColorNames[i]
        // with Colors[i].
        for (int i = 0; i < GarageCarParts.ColorNames.Length; i++)
        {
            paint.ColorsData[i] = new PaintShopData.ColorAssociation { name = GarageCarParts.ColorNames[i], color = GarageCarParts.Colors[i] };
        }
        WorkShopData workshop = SceneKit.Add<WorkShopData>("WorkShopData", null);
        // Only the first build loads the vehicle list; the cast throws InvalidCastException if the
        // loaded asset is of another type.
        if (s_CarSets == null)
        {
            s_CarSets = GarageCarParts.CarSets((RCVehiclesList)Resources.Load("RCVehicle List"));
        }
        workshop.m_AllCarsSets = s_CarSets;
        // Both purchase handlers sit on the workshop's own object and start with empty upgrade
        // lists rather than null ones.
        workshop.m_EnginePurchaseHandler = workshop.gameObject.AddComponent<HandlerApplyedEngineUpgrade>();
        workshop.m_EnginePurchaseHandler.m_CurrentEngUpgrades = new List<CarEngineUpgrade>();
        workshop.m_WheelPurchaseHandler = workshop.gameObject.AddComponent<HandlerApplyedWheelUpgrade>();
        workshop.m_WheelPurchaseHandler.m_CurrentWheelUpgrades = new List<CarWheelUpgrade>();
        // The coin store's catalogue: each item holds a product id, the coin amount shown, and a
        // price string used only for display.
        Purchaser purchaser = SceneKit.Add<Purchaser>("Purchaser", null);
        purchaser.m_Items.Add(new PurchaseItem { m_ProductId = "coins_1000", m_UiValue = 1000, m_UiValueReals = "0.99 $" });
        purchaser.m_Items.Add(new PurchaseItem { m_ProductId = "coins_5000", m_UiValue = 5000, m_UiValueReals = "3.99 $" });

        // Windows are parented to root in this order, which is also their sibling order under the
        // canvas.
        Transform canvas = root.transform;
        root.StartCarSelectObj = CarSelect(canvas);
        root.StartScreen_Garage = Garage(canvas);
        root.StartScreen_PaintShop = PaintShop(canvas);
        root.StartScreen_Engine = Engine(canvas);
        root.StartScreen_Wheels = Wheels(canvas);
        root.StartScreen_Stickers = Stickers(canvas);
        root.StartScreenPurchaseObj = Purchase(canvas);
    }

    /// <summary>
    /// The turning platform: its colour sprite and particles, and under the pivot the paint shop
    /// car manager shows, one inactive instance of each car of the category.
    /// </summary>
    static void CarZone()
    {
        // The two zone position markers are created with no parent and a default transform, so
        // both start at the world origin.
        PaintShopCarZone zone = SceneKit.Add<PaintShopCarZone>("CarZone", null);
        zone.ZonePosWhen_CARS = SceneKit.Node("ZonePosCars", null).transform;
        zone.ZonePosWhen_TRUCKS = SceneKit.Node("ZonePosTrucks", null).transform;
        zone.CarZoneParticle = SceneKit.Add<ParticleSystem>("ZoneParticle", zone.transform);
        zone.PivotPlatformColor = SceneKit.Node("PlatformColor", zone.transform);
        SceneKit.Add<SpriteRenderer>("PlatformSprite", zone.PivotPlatformColor.transform);
        // Both colour tables are sized by ColorNames; the particle table takes each entry from the
        // sprite table, so the two list the same names and colours in the same order.
        zone.ColorsVisualsSprite = new PaintShopCarZone.ColorAssociation[GarageCarParts.ColorNames.Length];
        zone.ColorsParticles = new PaintShopCarZone.ColorAssociation[GarageCarParts.ColorNames.Length];
        for (int i = 0; i < GarageCarParts.ColorNames.Length; i++)
        {
            zone.ColorsVisualsSprite[i] = new PaintShopCarZone.ColorAssociation { name = GarageCarParts.ColorNames[i], color = GarageCarParts.Colors[i] };
            zone.ColorsParticles[i] = zone.ColorsVisualsSprite[i];
        }
        // The three category pivots below are children of this node, so its active state governs
        // every car instance at once.
        zone.PivotForHideAll = SceneKit.Node("Platform", zone.transform).transform;

        // The manager's structure list starts empty; its cars come only from the three pivots that
        // CarPivot fills.
        PaintShopCarManager cars = SceneKit.Add<PaintShopCarManager>("PaintShopCarManager", null);
        cars.PaintShopStructure = new List<PaintshopStruct>();
        cars.ZoneTypePivot_CARS = CarPivot("Cars", zone.PivotForHideAll, VechicleType.Cars);
        cars.ZoneTypePivot_TRUCKS = CarPivot("Trucks", zone.PivotForHideAll, VechicleType.Trucks);
        cars.ZoneTypePivot_ELECTRIC = CarPivot("Electric", zone.PivotForHideAll, VechicleType.ElectricVehicles);
    }

    /// <summary>
    /// Loads the vehicle list resource on every call, walks all its categories and, for each whose
    /// type matches, instantiates every vehicle prefab under a new pivot. Two matching categories
    /// add both categories' cars; no match leaves an empty pivot.
    /// </summary>
    static GameObject CarPivot(string name, Transform parent, VechicleType type)
    {
        GameObject pivot = SceneKit.Node(name, parent);
        foreach (VehiclesList category in ((RCVehiclesList)Resources.Load("RCVehicle List")).m_VehiclesList)
        {
            if (category.type == type)
            {
                foreach (RCVechicleType vehicle in category.Vechicles)
                {
                    GameObject car = Object.Instantiate(vehicle.Prefab, pivot.transform);
                    // The instance is renamed to the vehicle's Name, dropping the "(Clone)" suffix
                    // Instantiate adds.
                    car.name = vehicle.Name;
                    // Every instance starts inactive; nothing in this builder switches one on.
                    car.SetActive(false);
                }
            }
        }
        return pivot;
    }

    /// <summary>
    /// Builds one StartScreenOneSpec row per SpecNames entry under parent, each with a caption, an
    /// empty value label and an Image used as its fill, and returns the OneSpecUi list in the same
    /// order. Each call makes new components, so the 2D and 3D lists never share a row.
    /// </summary>
    static List<OneSpecUi> Specs(Transform parent)
    {
        List<OneSpecUi> specs = new List<OneSpecUi>();
        foreach (string name in SpecNames)
        {
            StartScreenOneSpec spec = SceneKit.Add<StartScreenOneSpec>("Spec" + name.Replace(" ", ""), parent);
            spec.TextName = SceneKit.Label("SpecName", spec.transform, name);
            spec.m_TextValue = SceneKit.Label("SpecValue", spec.transform);
            spec.RootFillSprite = spec.gameObject.AddComponent<Image>();
            specs.Add(new OneSpecUi { Name = name, SpecComponent = spec });
        }
        return specs;
    }

    /// <summary>
    /// Fills the car select window: name, coin and race-point labels, spec rows, a locked pivot
    /// holding the needed amounts and the unlock button, and navigation, menu and debug buttons,
    /// repeated on the 3D pivot.
    /// </summary>
    static GameObject CarSelect(Transform parent)
    {
        Transform ui, ui3d;
        WndStartScreenCarSelect select = StartScreenScene.Window<WndStartScreenCarSelect>("CarSelect", parent, out ui, out ui3d);
        select.m_TextCarName_2d = SceneKit.Label("CarName", ui);
        select.m_TextCarName_3d = SceneKit.Label("CarName3d", ui3d);
        select.SpecsUi2d_Cars = Specs(ui);
        select.m_TextCredits_2d = SceneKit.Label("Coins", ui);
        select.m_TextRacePoints_2d = SceneKit.Label("RacePoints", ui);
        // The need labels and unlock button are children of this pivot, so switching it off hides
        // all of them together.
        select.m_PivotCarLocked_2d = StartScreenScene.Pivot("CarLocked", ui, "Locked, it needs:");
        select.m_TextCreditsNeed_2d = SceneKit.Label("NeedCoins", select.m_PivotCarLocked_2d.transform);
        select.m_TextRacePointsNeed_2d = SceneKit.Label("NeedRacePoints", select.m_PivotCarLocked_2d.transform);
        SceneKit.Button("ButtonPrevCar", ui, select.OnClickPrevCar);
        SceneKit.Button("ButtonNextCar", ui, select.OnClickNextCar);
        // Only the play and unlock buttons are kept as fields; the other buttons are reachable
        // only through their listeners.
        select.m_ButtonPlay_2d = SceneKit.Button("ButtonPlay", ui, select.OnClickPlay).gameObject;
        select.m_ButtonUnlockCar_2d = SceneKit.Button("ButtonUnlockCar", select.m_PivotCarLocked_2d.transform, select.OnClick_UnlockCar).gameObject;
        SceneKit.Button("ButtonGarage", ui, select.OnClick_Garage);
        SceneKit.Button("ButtonPaintShop", ui, select.OnClickPaintShop);
        SceneKit.Button("ButtonStickers", ui, select.OnClickStickers);
        SceneKit.Button("ButtonBack", ui, select.OnClickback);
        SceneKit.Button("DebugAddCoins", ui, select.OnClick_AddFakeCredits);
        SceneKit.Button("DebugAddRacePoints", ui, select.OnClick_AddFakeRcPoints);
        select.SpecsUi3d_Cars = Specs(ui3d);
        select.m_TextCredits_3d = SceneKit.Label("Coins3d", ui3d);
        select.m_TextRacePoints_3d = SceneKit.Label("RacePoints3d", ui3d);
        select.m_PivotCarLocked_3d = StartScreenScene.Pivot("CarLocked3d", ui3d, "Locked, it needs:");
        select.m_TextCreditsNeed_3d = SceneKit.Label("NeedCoins3d", select.m_PivotCarLocked_3d.transform);
        select.m_TextRacePointsNeed_3d = SceneKit.Label("NeedRacePoints3d", select.m_PivotCarLocked_3d.transform);
        select.m_ButtonUnlockCar_3d = SceneKit.Button("ButtonUnlockCar3d", select.m_PivotCarLocked_3d.transform, select.OnClick_UnlockCar).gameObject;
        SceneKit.Button("ButtonPrevCar3d", ui3d, select.OnClickPrevCar);
        SceneKit.Button("ButtonNextCar3d", ui3d, select.OnClickNextCar);
        select.m_ButtonPlay_3d = SceneKit.Button("ButtonPlay3d", ui3d, select.OnClickPlay).gameObject;
        SceneKit.Button("ButtonGarage3d", ui3d, select.OnClick_Garage);
        SceneKit.Button("ButtonPaintShop3d", ui3d, select.OnClickPaintShop);
        SceneKit.Button("ButtonStickers3d", ui3d, select.OnClickStickers);
        SceneKit.Button("ButtonBack3d", ui3d, select.OnClickback);
        SceneKit.Button("DebugAddCoins3d", ui3d, select.OnClick_AddFakeCredits);
        SceneKit.Button("DebugAddRacePoints3d", ui3d, select.OnClick_AddFakeRcPoints);
        return select.gameObject;
    }

    /// <summary>
    /// The garage window holds only navigation: five buttons per pivot, each pair calling the same
    /// WndStartScreenGarage handler.
    /// </summary>
    static GameObject Garage(Transform parent)
    {
        Transform ui, ui3d;
        WndStartScreenGarage garage = StartScreenScene.Window<WndStartScreenGarage>("Garage", parent, out ui, out ui3d);
        SceneKit.Button("ButtonPaint", ui, garage.OnClick_Paint);
        SceneKit.Button("ButtonWheels", ui, garage.OnClick_Wheels);
        SceneKit.Button("ButtonEngine", ui, garage.OnClick_Engine);
        SceneKit.Button("ButtonStickers", ui, garage.OnClick_Stickers);
        SceneKit.Button("ButtonBack", ui, garage.OnClick_Back);
        SceneKit.Button("ButtonPaint3d", ui3d, garage.OnClick_Paint);
        SceneKit.Button("ButtonWheels3d", ui3d, garage.OnClick_Wheels);
        SceneKit.Button("ButtonEngine3d", ui3d, garage.OnClick_Engine);
        SceneKit.Button("ButtonStickers3d", ui3d, garage.OnClick_Stickers);
        SceneKit.Button("ButtonBack3d", ui3d, garage.OnClick_Back);
        return garage.gameObject;
    }

    /// <summary>
    /// Each pivot gets its own palette and button list; the lists are created before Palette fills
    /// them, so each ends with one entry per paint colour.
    /// </summary>
    static GameObject PaintShop(Transform parent)
    {
        Transform ui, ui3d;
        WndStartScreenPaintShop shop = StartScreenScene.Window<WndStartScreenPaintShop>("PaintShop", parent, out ui, out ui3d);
        SceneKit.Button("ButtonColors", ui, shop.OnClick_ShowColorButton);
        SceneKit.Button("ButtonBack", ui, shop.OnClick_Back);
        shop.ColorButtons2d = new List<StartScreenColorSelectButton>();
        shop.ColorPalette2d = Palette("ColorPalette", ui, shop.ColorButtons2d);
        SceneKit.Button("ButtonColors3d", ui3d, shop.OnClick_ShowColorButton);
        SceneKit.Button("ButtonBack3d", ui3d, shop.OnClick_Back);
        shop.ColorButtons3d = new List<StartScreenColorSelectButton>();
        shop.ColorPalette3d = Palette("ColorPalette3d", ui3d, shop.ColorButtons3d);
        return shop.gameObject;
    }

    /// <summary>
    /// The hidden colour palette: one button per paint colour, each added to the window's list.
    /// </summary>
    static GameObject Palette(string name, Transform parent, List<StartScreenColorSelectButton> buttons)
    {
        // Each colour button keeps its colour name in CurrentColorName, and its Button calls that
        // button's own OnClick; a name "Red" gives a child "ColorRed" with a caption "Red".
        GameObject palette = SceneKit.Node(name, parent);
        foreach (string colorName in GarageCarParts.ColorNames)
        {
            StartScreenColorSelectButton color = SceneKit.Add<StartScreenColorSelectButton>("Color" + colorName, palette.transform);
            color.CurrentColorName = colorName;
            color.gameObject.AddComponent<Image>();
            color.gameObject.AddComponent<Button>().onClick.AddListener(color.OnClick);
            SceneKit.Label("ColorName", color.transform, colorName);
            buttons.Add(color);
        }
        // The palette starts inactive, with all its buttons inside it.
        palette.SetActive(false);
        return palette;
    }

    /// <summary>
    /// The parts of a pack button of the engine or wheel window: name, number, price and state
    /// pivots; the button itself selects the pack (and applies it when bought), its Buy buys it.
    /// </summary>
    class PackParts
    {
        public Text Name, Num, Price;
        public GameObject PricePivot, Selected, Applied, Purchased, CantBuy;

        /// <summary>
        /// Adds an Image and a Button to the given object, then builds the labels and state pivots
        /// as its children. The Button gets no listener here, so the caller wires the click. The
        /// price value sits under PricePivot, so switching that pivot off hides the value too.
        /// </summary>
        public PackParts(GameObject button)
        {
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            Transform pack = button.transform;
            Name = SceneKit.Label("PackName", pack);
            Num = SceneKit.Label("PackNum", pack);
            PricePivot = SceneKit.Node("Price", pack);
            Price = SceneKit.Label("PriceValue", PricePivot.transform);
            Selected = StartScreenScene.Pivot("Selected", pack, "(selected)");
            Applied = StartScreenScene.Pivot("Applied", pack, "Applied");
            Purchased = StartScreenScene.Pivot("Purchased", pack, "Bought");
            CantBuy = StartScreenScene.Pivot("CantBuy", pack, "Too few coins");
        }
    }

    /// <summary>
    /// Four engine packs and one car spec list per pivot; the truck spec lists are set to empty
    /// lists rather than left null.
    /// </summary>
    static GameObject Engine(Transform parent)
    {
        Transform ui, ui3d;
        WndStartScreenEngine engine = StartScreenScene.Window<WndStartScreenEngine>("Engine", parent, out ui, out ui3d);
        engine.m_CurrentMudraText_2d = SceneKit.Label("Coins", ui);
        engine.m_LockedMessagePivot_2D = StartScreenScene.Pivot("CantBuyMessage", ui, "Not enough coins, it needs:");
        engine.m_LockedMessageMudra_2D = SceneKit.Label("NeedCoins", engine.m_LockedMessagePivot_2D.transform);
        engine.m_EngUpgrade_1 = EnginePack("EngUpgrade_1", ui);
        engine.m_EngUpgrade_2 = EnginePack("EngUpgrade_2", ui);
        engine.m_EngUpgrade_3 = EnginePack("EngUpgrade_3", ui);
        engine.m_EngUpgrade_4 = EnginePack("EngUpgrade_4", ui);
        engine.SpecsUi2d_Cars = Specs(ui);
        engine.SpecsUi2d_Trucks = new List<OneSpecUi>();
        SceneKit.Button("ButtonBack", ui, engine.OnClick_Back);
        engine.m_CurrentMudraText_3d = SceneKit.Label("Coins3d", ui3d);
        engine.m_LockedMessagePivot_3D = StartScreenScene.Pivot("CantBuyMessage3d", ui3d, "Not enough coins, it needs:");
        engine.m_LockedMessageMudra_3D = SceneKit.Label("NeedCoins3d", engine.m_LockedMessagePivot_3D.transform);
        engine.m_EngUpgrade_1_3D = EnginePack("EngUpgrade_1_3d", ui3d);
        engine.m_EngUpgrade_2_3D = EnginePack("EngUpgrade_2_3d", ui3d);
        engine.m_EngUpgrade_3_3D = EnginePack("EngUpgrade_3_3d", ui3d);
        engine.m_EngUpgrade_4_3D = EnginePack("EngUpgrade_4_3d", ui3d);
        engine.SpecsUi3d_Cars = Specs(ui3d);
        engine.SpecsUi3d_Trucks = new List<OneSpecUi>();
        SceneKit.Button("ButtonBack3d", ui3d, engine.OnClick_Back);
        return engine.gameObject;
    }

    /// <summary>
    /// Copies each PackParts reference into the pack's fields, then wires the pack's own Button to
    /// OnClick_Item. That GetComponent call finds the Button only because PackParts has already
    /// added it. A child Buy button calls OnClickBuy.
    /// </summary>
    static OneEngineUpgradeButton EnginePack(string name, Transform parent)
    {
        OneEngineUpgradeButton pack = SceneKit.Add<OneEngineUpgradeButton>(name, parent);
        PackParts parts = new PackParts(pack.gameObject);
        pack.m_TextName = parts.Name;
        pack.m_PackNum = parts.Num;
        pack.m_PivotPrice = parts.PricePivot;
        pack.m_TextPriceVal = parts.Price;
        pack.m_PivotSelected = parts.Selected;
        pack.m_PivotApplyed = parts.Applied;
        pack.m_PivotPurchased = parts.Purchased;
        pack.m_PivotCantBuy = parts.CantBuy;
        pack.GetComponent<Button>().onClick.AddListener(pack.OnClick_Item);
        pack.m_PivotButtonBuy = SceneKit.Button("ButtonBuy", pack.transform, pack.OnClickBuy).gameObject;
        return pack;
    }

    /// <summary>
    /// Two wheel packs per pivot; unlike the engine window, no spec rows.
    /// </summary>
    static GameObject Wheels(Transform parent)
    {
        Transform ui, ui3d;
        WndStartScreenWheels wheels = StartScreenScene.Window<WndStartScreenWheels>("Wheels", parent, out ui, out ui3d);
        wheels.m_CurrentMudraText_2d = SceneKit.Label("Coins", ui);
        wheels.m_LockedMessagePivot_2D = StartScreenScene.Pivot("CantBuyMessage", ui, "Not enough coins, it needs:");
        wheels.m_LockedMessageMudra_2D = SceneKit.Label("NeedCoins", wheels.m_LockedMessagePivot_2D.transform);
        wheels.m_WheelUpgrade_1 = WheelPack("WheelUpgrade_1", ui);
        wheels.m_WheelUpgrade_2 = WheelPack("WheelUpgrade_2", ui);
        SceneKit.Button("ButtonBack", ui, wheels.OnClick_Back);
        wheels.m_CurrentMudraText_3d = SceneKit.Label("Coins3d", ui3d);
        wheels.m_LockedMessagePivot_3D = StartScreenScene.Pivot("CantBuyMessage3d", ui3d, "Not enough coins, it needs:");
        wheels.m_LockedMessageMudra_3D = SceneKit.Label("NeedCoins3d", wheels.m_LockedMessagePivot_3D.transform);
        wheels.m_WheelUpgrade_1_3D = WheelPack("WheelUpgrade_1_3d", ui3d);
        wheels.m_WheelUpgrade_2_3D = WheelPack("WheelUpgrade_2_3d", ui3d);
        SceneKit.Button("ButtonBack3d", ui3d, wheels.OnClick_Back);
        return wheels.gameObject;
    }

    /// <summary>
    /// Same wiring as EnginePack, plus a RawImage child used as the pack's preview.
    /// </summary>
    static OneWheelUpgradeButton WheelPack(string name, Transform parent)
    {
        OneWheelUpgradeButton pack = SceneKit.Add<OneWheelUpgradeButton>(name, parent);
        PackParts parts = new PackParts(pack.gameObject);
        pack.m_TextName = parts.Name;
        pack.m_PackNum = parts.Num;
        pack.m_PivotPrice = parts.PricePivot;
        pack.m_TextPriceVal = parts.Price;
        pack.m_PivotSelected = parts.Selected;
        pack.m_PivotApplyed = parts.Applied;
        pack.m_PivotPurchased = parts.Purchased;
        pack.m_PivotCantBuy = parts.CantBuy;
        pack.GetComponent<Button>().onClick.AddListener(pack.OnClick_Item);
        pack.m_PivotButtonBuy = SceneKit.Button("ButtonBuy", pack.transform, pack.OnClickBuy).gameObject;
        pack.m_Image = SceneKit.Add<RawImage>("Preview", pack.transform);
        return pack;
    }

    /// <summary>
    /// Three sticker buttons per pivot pass the indices 0, 1 and 2 to OnClick_Sticker.
    /// </summary>
    static GameObject Stickers(Transform parent)
    {
        Transform ui, ui3d;
        WndStartScreenStickers stickers = StartScreenScene.Window<WndStartScreenStickers>("Stickers", parent, out ui, out ui3d);
        for (int i = 0; i < 3; i++)
        {
            // A fresh copy of i per pass gives each lambda its own index. Capturing i directly
            // would leave every button passing 3, the value i holds when the loop ends.
            int number = i;
            SceneKit.Button("ButtonSticker" + i, ui, () => stickers.OnClick_Sticker(number));
        }
        SceneKit.Button("ButtonDelete", ui, stickers.OnClick_StickersDelete);
        SceneKit.Button("ButtonBack", ui, stickers.OnClickedBack);
        for (int i = 0; i < 3; i++)
        {
            int number = i;
            SceneKit.Button("ButtonSticker" + i + "3d", ui3d, () => stickers.OnClick_Sticker(number));
        }
        SceneKit.Button("ButtonDelete3d", ui3d, stickers.OnClick_StickersDelete);
        SceneKit.Button("ButtonBack3d", ui3d, stickers.OnClickedBack);
        return stickers.gameObject;
    }

    /// <summary>
    /// The coin store gets a row prefab, one empty scroll content node per pivot, a buy button, a
    /// result popup with its text and a close button per side; its button list starts empty.
    /// </summary>
    static GameObject Purchase(Transform parent)
    {
        Transform ui, ui3d;
        WndStartScreenPurchase store = StartScreenScene.Window<WndStartScreenPurchase>("CoinStore", parent, out ui, out ui3d);
        store.m_ListOfButtons = new List<OneUiItem_Purchase>();
        // The builder makes a standalone CoinPack object whose Button calls the item's own
        // OnClicked and whose VR child starts inactive.
        store.m_OneUiItem_PurchasePrefab = EngineHost.BuildAsset(() =>
        {
            OneUiItem_Purchase item = new GameObject("CoinPack").AddComponent<OneUiItem_Purchase>();
            item.gameObject.AddComponent<Image>();
            item.gameObject.AddComponent<Button>().onClick.AddListener(item.OnClicked);
            item.m_TextValue = SceneKit.Label("Coins", item.transform);
            item.m_TextValueReals = SceneKit.Label("Price", item.transform);
            item.m_PivotSelected = StartScreenScene.Pivot("Selected", item.transform, "(selected)");
            item.m_VrStuffPivot = SceneKit.Node("Vr", item.transform);
            item.m_VrButtonComponent = item.m_VrStuffPivot.AddComponent<StartScreenVrButton>();
            item.m_VrStuffPivot.SetActive(false);
            return item.gameObject;
        });
        store.m_ScrollContent_2D = SceneKit.Node("Packs", ui).transform;
        store.m_ScrollContent_3D = SceneKit.Node("Packs3d", ui3d).transform;
        store.m_ButtonBuy_2D = SceneKit.Button("ButtonBuy", ui, store.OnClick_BuySelectedItem).gameObject;
        // The result text is a child of this popup, so it shows and hides with it.
        store.m_TransactionResultPopup_2D = SceneKit.Node("TransactionResult", ui);
        store.m_TextTransactionResult2D = SceneKit.Label("ResultText", store.m_TransactionResultPopup_2D.transform);
        SceneKit.Button("ButtonClose", ui, store.OnClick_Close);
        store.m_ButtonBuy_3D = SceneKit.Button("ButtonBuy3d", ui3d, store.OnClick_BuySelectedItem).gameObject;
        store.m_TransactionResultPopup_3D = SceneKit.Node("TransactionResult3d", ui3d);
        store.m_TextTransactionResult3D = SceneKit.Label("ResultText3d", store.m_TransactionResultPopup_3D.transform);
        SceneKit.Button("ButtonClose3d", ui3d, store.OnClick_Close);
        return store.gameObject;
    }
}

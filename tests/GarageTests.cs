using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class GarageTests
{
    /// <summary>
    /// Opening shared by every Typed script: the commands that take the game from the splash screen
    /// through the main menu and race select to the car select screen, where the garage tests
    /// begin.
    /// </summary>
    static readonly string[] ToCarSelect = { "wait 3", "click SplashScreenImage.OnClickedNonVr", "wait 1",
        "click WndStartScreenMainMenu.OnClickPlay", "click WndStartScreenRaceSelect.OnClickPlay", "wait 1" };

    /// <summary>
    /// The result holds the 6 opening commands followed by the test's own in order; for example,
    /// Typed("show", "prefs") gives 8 commands, with "show" at index 6.
    /// </summary>
    static string[] Typed(params string[] commands)
    {
        string[] all = new string[ToCarSelect.Length + commands.Length];
        ToCarSelect.CopyTo(all, 0);
        commands.CopyTo(all, ToCarSelect.Length);
        return all;
    }

    /// <summary>
    /// Starts at the last "&gt; command" echo, so a command typed more than once is read from its
    /// final use; if the echo is missing, LastIndexOf gives -1 and Substring throws, which fails
    /// the test.
    /// </summary>
    static string After(string output, string command)
    {
        return output.Substring(output.LastIndexOf("> " + command));
    }

    [Fact]
    public void CarSelectShowsTheSpecsBrowsesTheCarsAndKeepsTheChoice()
    {
        using (HostRun run = new HostRun())
        {
            // shows[0] is the opening, shows[1] is the first car (Falcon) with its specs, and
            // shows[2] also takes in the prefs dump that follows, which is why CurrentCar_Cars = 1
            // is looked for there.
            string[] shows = run.Type(Typed("show", "click WndStartScreenCarSelect.OnClickNextCar", "show", "prefs")).Split("> show");
            Assert.Contains("CarName: \"Falcon\"", shows[1]);
            Assert.Contains("SpecName: \"Top Speed\"\n    SpecValue: \"180\"", shows[1]);
            Assert.Contains("SpecName: \"Power\"\n    SpecValue: \"144\"", shows[1]);
            Assert.Contains("CarName: \"Viper\"", shows[2]);
            Assert.Contains("SpecName: \"Top Speed\"\n    SpecValue: \"210\"", shows[2]);
            Assert.Contains("CurrentCar_Cars = 1", shows[2]);
            // A second script on the same run starts again from the splash screen, yet it must
            // land on Viper, so the browsed choice is kept.
            Assert.Contains("CarName: \"Viper\"", After(run.Type(Typed("show")), "show"));
        }
    }

    [Fact]
    public void CarUnlockNeedsCoinsAndRacePointsAndTakesTheCoins()
    {
        using (HostRun run = new HostRun())
        {
            string output = run.Type(Typed("click WndStartScreenCarSelect.OnClickNextCar",
                "click WndStartScreenCarSelect.OnClick_AddFakeCredits", "click WndStartScreenCarSelect.OnClick_AddFakeCredits",
                "click WndStartScreenCarSelect.OnClick_UnlockCar", "show", "prefs",
                "click WndStartScreenCarSelect.OnClick_AddFakeRcPoints", "click WndStartScreenCarSelect.OnClick_UnlockCar", "prefs"));
            // The single show sits after the refused unlock, so refused is the text from there on.
            string refused = After(output, "show");
            // The host refuses the first unlock click even though two fake-credit clicks have been
            // made.
            Assert.Contains("refused: hidden or not interactable: StartScreenCanvas/CarSelect/Ui2d/CarLocked/ButtonUnlockCar", output);
            Assert.Contains("CarLockedText", refused.Substring(0, refused.IndexOf("> prefs")));
            // Cutting at the next "> click" keeps the show and the first prefs dump: the two
            // fake-credit clicks left 2000 coins, and the refused unlock took none.
            Assert.Contains("RCGameCoinsCollected = 2000", refused.Substring(0, refused.IndexOf("> click")));
            // After race points are added, the unlock goes through: the last prefs shows 0 coins
            // while the 100 race points stay, so only coins are spent.
            Assert.Contains("RCGameCoinsCollected = 0", After(output, "prefs"));
            Assert.Contains("RCGameTotalRacePoints = 100", After(output, "prefs"));
            // A new script must open on Viper with no lock text, so the unlock was saved.
            string again = After(run.Type(Typed("show")), "show");
            Assert.Contains("CarName: \"Viper\"", again);
            Assert.DoesNotContain("CarLockedText", again);
        }
    }

    [Fact]
    public void PaintShopColourIsSavedForTheCarAndPaintedAgainAfterARestart()
    {
        using (HostRun run = new HostRun())
        {
            string output = run.Type(Typed("click WndStartScreenCarSelect.OnClickPaintShop", "click WndStartScreenPaintShop.OnClick_ShowColorButton",
                "show", "click StartScreenColorSelectButton@ColorBlue.OnClick", "wait 1", "prefs"));
            Assert.Contains("ColorName: \"Blue\"", output);
            // The blue paint is applied only after the wait that follows the colour click, so the
            // check reads from "> wait 1" onward.
            Assert.Contains("PaintShopOneCar : SetColorRaw : RGBA(0.000, 0.000, 1.000, 1.000)", After(output, "wait 1"));
            // The colour is saved per car and per channel: blue gives Falcon_B = 1 and Falcon_R =
            // 0.
            Assert.Contains("Falcon_B = 1", output);
            Assert.Contains("Falcon_R = 0", output);
            // With no extra commands, the script stops at car select; the saved blue must be
            // painted again once the race-select play click has led there.
            string again = run.Type(Typed());
            Assert.Contains("PaintShopOneCar : SetColorRaw : RGBA(0.000, 0.000, 1.000, 1.000)", After(again, "click WndStartScreenRaceSelect.OnClickPlay"));
        }
    }

    [Fact]
    public void EnginePacksAreBoughtAppliedOneAtATimeAndRefusedWithoutCoins()
    {
        using (HostRun run = new HostRun())
        {
            // Two fake-credit clicks give 2000 coins; the two engine packs then leave 500, so
            // together they cost 1500.
            string output = run.Type(Typed("click WndStartScreenCarSelect.OnClick_AddFakeCredits", "click WndStartScreenCarSelect.OnClick_AddFakeCredits",
                "click WndStartScreenCarSelect.OnClick_Garage", "click WndStartScreenGarage.OnClick_Engine",
                "click OneEngineUpgradeButton@EngUpgrade_1.OnClick_Item", "click OneEngineUpgradeButton@EngUpgrade_1.OnClickBuy",
                "click OneEngineUpgradeButton@EngUpgrade_2.OnClick_Item", "click OneEngineUpgradeButton@EngUpgrade_2.OnClickBuy", "show", "prefs",
                "click OneEngineUpgradeButton@EngUpgrade_3.OnClick_Item", "click OneEngineUpgradeButton@EngUpgrade_3.OnClickBuy",
                "click OneEngineUpgradeButton@EngUpgrade_1.OnClick_Item", "show", "prefs"));
            string[] shows = output.Split("> show");
            // With pack 2 applied, Top Speed reads 210, against 180 with no pack in the first
            // test, and only one pack is marked as applied.
            Assert.Contains("SpecName: \"Top Speed\"\n    SpecValue: \"210\"", shows[1]);
            Assert.Contains("RCGameCoinsCollected = 500", shows[1]);
            Assert.Contains("FalconEngine1 = 1", shows[1]);
            Assert.Contains("ApplyedEgine_FalconEngine1 = 0", shows[1]);
            Assert.Contains("ApplyedEgine_FalconEngine2 = 1", shows[1]);
            // Pack 3 needs 1500 coins against the 500 held, so its buy click changes nothing: the
            // coins stay 500 and FalconEngine3 is not saved.
            Assert.Contains("NeedCoins: \"1500\"", shows[2]);
            // Choosing the owned pack 1 again applies it without a charge: Top Speed drops to 195
            // and the applied flags swap.
            Assert.Contains("SpecName: \"Top Speed\"\n    SpecValue: \"195\"", shows[2]);
            Assert.Contains("RCGameCoinsCollected = 500", shows[2]);
            Assert.DoesNotContain("FalconEngine3 = 1", shows[2]);
            Assert.Contains("ApplyedEgine_FalconEngine1 = 1", shows[2]);
            Assert.Contains("ApplyedEgine_FalconEngine2 = 0", shows[2]);
        }
    }

    [Fact]
    public void WheelPacksAreBoughtAppliedToTheCarOneAtATimeAndRefusedWithoutCoins()
    {
        using (HostRun run = new HostRun())
        {
            // The first buy is tried with no fake credits and is refused; one fake-credit click
            // later, both wheel packs are bought.
            string output = run.Type(Typed("click WndStartScreenCarSelect.OnClick_Garage", "click WndStartScreenGarage.OnClick_Wheels",
                "click OneWheelUpgradeButton@WheelUpgrade_1.OnClick_Item", "click OneWheelUpgradeButton@WheelUpgrade_1.OnClickBuy", "show", "prefs",
                "click WndStartScreenWheels.OnClick_Back", "click WndStartScreenGarage.OnClick_Back", "click WndStartScreenCarSelect.OnClick_AddFakeCredits",
                "click WndStartScreenCarSelect.OnClick_Garage", "click WndStartScreenGarage.OnClick_Wheels",
                "click OneWheelUpgradeButton@WheelUpgrade_1.OnClick_Item", "click OneWheelUpgradeButton@WheelUpgrade_1.OnClickBuy",
                "click OneWheelUpgradeButton@WheelUpgrade_2.OnClick_Item", "click OneWheelUpgradeButton@WheelUpgrade_2.OnClickBuy", "show", "prefs",
                "click OneWheelUpgradeButton@WheelUpgrade_1.OnClick_Item", "show", "prefs"));
            string[] shows = output.Split("> show");
            // The refused buy shows its 300-coin price, saves no FalconWheels1 key and puts no
            // wheel object on the car.
            Assert.Contains("NeedCoins: \"300\"", shows[1]);
            Assert.DoesNotContain("FalconWheels1 = 1", shows[1]);
            Assert.DoesNotContain("SportWheel(Clone)", shows[1]);
            // Pack 2 puts its racing wheel on the car; 1000 coins fall to 100, so packs 1 and 2
            // cost 900 together (300 + 600).
            Assert.Contains("RacingWheel(Clone): \"Racing wheel\"", shows[2]);
            Assert.Contains("RCGameCoinsCollected = 100", shows[2]);
            Assert.Contains("ApplyedWheel_FalconWheels1 = 0", shows[2]);
            Assert.Contains("ApplyedWheel_FalconWheels2 = 1", shows[2]);
            // Choosing owned pack 1 swaps the wheel objects back and moves the applied flag, with
            // no charge.
            Assert.Contains("SportWheel(Clone): \"Sport wheel\"", shows[3]);
            Assert.DoesNotContain("RacingWheel(Clone)", shows[3]);
            Assert.Contains("ApplyedWheel_FalconWheels1 = 1", shows[3]);
        }
    }

    [Fact]
    public void StickerShowsOnTheCarIsSavedForItAndDeleteRemovesIt()
    {
        using (HostRun run = new HostRun())
        {
            // "OnClick_Sticker 2" passes 2 as the click's argument; the sticker is saved under a
            // key that ends with the car's name.
            string output = run.Type(Typed("click WndStartScreenCarSelect.OnClickStickers", "click WndStartScreenStickers.OnClick_Sticker 2", "show", "prefs",
                "click WndStartScreenStickers.OnClick_StickersDelete", "show", "prefs"));
            string[] shows = output.Split("> show");
            Assert.Contains("Sticker2: \"Sticker 2\"", shows[1]);
            Assert.Contains("STICKER_KEYFalcon = 2", shows[1]);
            // After the delete, both the shown sticker and every STICKER_KEY preference are gone.
            Assert.DoesNotContain("Sticker 2", shows[2]);
            Assert.DoesNotContain("STICKER_KEY", shows[2]);
        }
    }

    [Fact]
    public void CoinStoreListsThePacksAndTheDeclinedPurchaseKeepsTheCoins()
    {
        using (HostRun run = new HostRun())
        {
            // Not built with Typed: it leaves race select for the coin store instead of going on
            // to car select.
            string output = run.Type("wait 3", "click SplashScreenImage.OnClickedNonVr", "wait 1", "click WndStartScreenMainMenu.OnClickPlay",
                "click WndStartScreenRaceSelect.OnClick_ShowIAP", "show", "click OneUiItem_Purchase.OnClicked",
                "click WndStartScreenPurchase.OnClick_BuySelectedItem", "show", "prefs");
            string[] shows = output.Split("> show");
            Assert.Contains("Coins: \"1000\"\n    Price: \"0.99 $\"", shows[1]);
            Assert.Contains("Coins: \"5000\"\n    Price: \"3.99 $\"", shows[1]);
            // The failure log follows the buy click, which comes before the second show, so it is
            // found in shows[1].
            Assert.Contains("Purchaser : OnPurchaseFailed : coins_1000 : PaymentDeclined", shows[1]);
            Assert.Contains("ResultText: \"PaymentDeclined\"", shows[2]);
            // A declined purchase leaves no coin key in the saved preferences at all.
            Assert.DoesNotContain("RCGameCoinsCollected", shows[2]);
        }
    }

    /// <summary>
    /// The only paid purchase: run in this process, so that the test itself tells the store
    /// stand-in to pay the next purchase.
    /// </summary>
    [Fact]
    public void CoinStorePurchasePaidByTheTestAddsThePackValue()
    {
        // A fresh, uniquely named folder given through GAME_DATA_DIR makes the test start with no
        // saved preferences; the finally block clears the variable and deletes the folder even
        // when an assertion fails.
        string dir = Path.Combine(Path.GetTempPath(), "racegame-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        try
        {
            StringWriter output = new StringWriter();
            Shell shell = new Shell(output);
            GameSetup.Register();
            SceneManager.LoadScene(0);
            EngineHost.Frame();
            shell.Run(new StringReader("wait 3\nclick SplashScreenImage.OnClickedNonVr\nwait 1\nclick WndStartScreenMainMenu.OnClickPlay\n"
                + "click WndStartScreenRaceSelect.OnClick_ShowIAP\nclick OneUiItem_Purchase.OnClicked\n"));
            // The flag is set only after the store item is chosen, so it applies to the buy click
            // in the second script; one writer gathers the output of both scripts.
            StandardPurchasingModule.TestPaysNextPurchase = true;
            shell.Run(new StringReader("click WndStartScreenPurchase.OnClick_BuySelectedItem\nshow\nprefs\n"));
            Assert.Contains("ResultText: \"Succes!\"", output.ToString());
            // Starting with no coins, the paid coins_1000 pack leaves exactly 1000.
            Assert.Contains("RCGameCoinsCollected = 1000", output.ToString());
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            Directory.Delete(dir, true);
        }
    }
}

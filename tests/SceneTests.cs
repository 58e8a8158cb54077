/*
 * Drives the game through a text Host, whose Command sends one control and returns the resulting
 * screen line, and checks both that line and the shared GlobalGameManager singleton. Most tests
 * start from Home, the street reached by pressing Play, and use Walk to move along it one unit per
 * command. Helpers like Hotel create a fresh Host each call, so one test can repeat a visit from
 * the street's starting state.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class SceneTests {
    /// <summary>
    /// Read on every access rather than cached, so it follows the current instance after scenes
    /// reload.
    /// </summary>
    static GlobalGameManager Global => GlobalGameManager.instance;

    static Host Home () {
        Host host = new Host ();
        host.Command ("Play");
        return host;
    }

    /// <summary>
    /// Returns only the last screen, or null when steps is 0.
    /// </summary>
    static string Walk (Host host, string control, int steps) {
        string screen = null;
        for (int i = 0; i < steps; i++)
            screen = host.Command (control);
        return screen;
    }

    [Fact]
    public void TheMenuMakesOneGlobalManager () {
        Host host = new Host ();
        Assert.Single (UnityEngine.Object.FindObjectsOfType<GlobalGameManager> ());
        host.Command ("Play");
        host.Command ("Back");
        // Going to the street and back to the menu must not add a second manager.
        Assert.Single (UnityEngine.Object.FindObjectsOfType<GlobalGameManager> ());
    }

    [Fact]
    public void PlayLoadsTheHomeStreetInGame () {
        Host host = new Host ();
        Assert.False (Global.InGame);
        Assert.StartsWith ("Level0 | Energy 70/100 | Weight 5/10 | Money $100", host.Command ("Play"));
        Assert.True (Global.InGame);
    }

    [Fact]
    public void SoundSwitchesTheMusicAndTheMenuKeepsIt () {
        Host host = new Host ();
        Assert.EndsWith ("Sound off | PlayMusic False", host.Command ("Sound"));
        Assert.True (Global.GetComponent<AudioSource> ().mute);
        host.Command ("Play");
        Assert.EndsWith ("Sound off | PlayMusic False", host.Command ("Back"));
        Assert.False (Global.InGame);
        Assert.EndsWith ("Sound on | PlayMusic True", host.Command ("Sound"));
    }

    [Fact]
    public void WalkingStepsOneUnitWithinTheStreet () {
        Host host = Home ();
        Assert.EndsWith ("x 1 | Down disabled", host.Command ("Right"));
        // From x 1 seven more steps would reach 8, but the screen shows 7, so Right stops at the
        // street's end.
        Assert.EndsWith ("x 7 | Down disabled", Walk (host, "Right", 7));
        string enabledAt = "";
        // Fourteen single steps left from x 7, recording each x where Down becomes enabled: Store
        // at 6, CoinHouse at 3, dig site at 0, Hotel at -6.
        for (int x = 6; x >= -7; x--)
            if (Walk (host, "Left", 1).EndsWith ($"x {x} | Down enabled"))
                enabledAt += x + " ";
        Assert.Equal ("6 3 0 -6 ", enabledAt);
        Assert.Contains ("Down is disabled", host.Command ("Down"));
    }

    [Fact]
    public void TheCoinHouseSellsTheCoinsCarried () {
        Host host = Home ();
        Walk (host, "Right", 3);
        // Selling raises money from $100 to $125 and empties coins and inventory.
        Assert.EndsWith ("Money $125 | x 3 | Down enabled | CoinHouse $25", host.Command ("Down"));
        Assert.Equal (0, Global.playerCoin);
        Assert.Equal (0, Global.playerCurrentInventory);

        Global.playerCoin = 5;
        host.Command ("Close");
        Assert.DoesNotContain ("CoinHouse", host.Screen ());
        // Coins set after the first sale are not sold by a second Down on the same street: money
        // stays $125 and coins stay 5.
        Assert.EndsWith ("Money $125 | x 3 | Down enabled | CoinHouse $25", host.Command ("Down"));
        Assert.Equal (5, Global.playerCoin);
    }

    static Host Hotel (Action<GlobalGameManager> inspector, string expected) {
        Host host = Home ();
        // Runs before walking, so changed money or energy shapes the price the Hotel shows at x
        // -6.
        inspector (Global);
        Walk (host, "Left", 6);
        Assert.EndsWith ("Hotel " + expected, host.Command ("Down"));
        return host;
    }

    [Fact]
    public void TheHotelSellsTheMissingEnergy () {
        Host host = Hotel (g => { }, "-$60");
        // Starting at 70/100, the 30 missing energy cost $60, so money falls from $100 to $40.
        Assert.Equal ((100, 40), (Global.playerCurrentEnergy, Global.playerMoney));
        host.Command ("Close");
        Assert.DoesNotContain ("Hotel", host.Screen ());
        Assert.EndsWith ("Hotel Opens at 6pm", host.Command ("Down"));
        host.Command ("Close");
        Walk (host, "Right", 6);
        host.Command ("Down");
        host.Command ("Back");
        host.Command ("Play");
        Walk (host, "Left", 6);
        // After leaving through the dig site and the menu, a new street visit gives a third
        // message.
        Assert.EndsWith ("Hotel Get back to work you lazy bum", host.Command ("Down"));

        // The finally block puts the ad result back to Finished so later Hotel calls and tests see
        // a finished ad.
        Advertisement.result = ShowResult.Skipped;
        try {
            Hotel (g => { }, "-$60");
        } finally {
            Advertisement.result = ShowResult.Finished;
        }
        // With the ad skipped, the same $60 is charged but energy only reaches 85.
        Assert.Equal ((85, 40), (Global.playerCurrentEnergy, Global.playerMoney));

        // $30 buys 15 points, 70 to 85, at $2 each, leaving $0.
        Hotel (g => g.playerMoney = 30, "-$30");
        Assert.Equal ((85, 0), (Global.playerCurrentEnergy, Global.playerMoney));
        Hotel (g => g.playerMoney = 1, "Pauper's Rates");
        // With $1, money is kept and energy rises by one, 70 to 71.
        Assert.Equal ((71, 1), (Global.playerCurrentEnergy, Global.playerMoney));
    }

    [Fact]
    public void DownAtTheDigSiteAndTheStore () {
        Host host = Home ();
        Assert.StartsWith ("Level1", host.Command ("Down"));
        host = Home ();
        Walk (host, "Right", 6);
        Assert.EndsWith ("x 6 | Down enabled | Store shows", host.Command ("Down"));
        Assert.StartsWith ("MainMenu", host.Command ("Back"));
    }

    [Fact]
    public void ALevelShowsThePlayerAndKeepsItsTiles () {
        Host host = Home ();
        Global.hasKeyLevel1 = true;
        Assert.Equal ("Level1 | Energy 70/100 | Weight 5/10 | Money 25 | NextLevel RGBA(1.000, 1.000, 1.000, 1.000) | Tiles kept 0", host.Command ("Down"));
        GameManager level = UnityEngine.Object.FindObjectOfType<GameManager> ();
        GroundController[] tiles = UnityEngine.Object.FindObjectsOfType<GroundController> ();
        foreach (GroundController tile in tiles)
            Assert.Same (tile.gameObject, level.gridInfo[(int)tile.transform.position.x * 30 + (int)tile.transform.position.y]);

        Assert.EndsWith ("Tiles kept 9", host.Command ("Save"));
        GroundController[] kept = Global.levelTiles[1];
        // Saved tiles must match the level's tiles in the same order and keep the same position
        // and bonus type.
        for (int i = 0; i < kept.Length; i++)
            Assert.Equal ((tiles[i].posX, tiles[i].posY, tiles[i].currentBonusType), (kept[i].posX, kept[i].posY, kept[i].currentBonusType));
        Assert.StartsWith ("MainMenu", host.Command ("Back"));

        Global.hasKeyLevel1 = false;
        host.Command ("Play");
        // Without the key, the NextLevel color changes from opaque white to a half-transparent
        // grey.
        Assert.Contains ("NextLevel RGBA(0.500, 0.500, 0.500, 0.600)", host.Command ("Down"));
    }
}

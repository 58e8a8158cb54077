/*
 * Plays the game's scenes without the Unity editor. SceneManager.sceneBuilder points at Build,
 * which empties the control table and then creates the menu, home or level objects by hand for the
 * scene being loaded, tying each named control to a lambda over those objects. Command looks a
 * name up in that table and runs its action, then advances thirty frames so that Start, Update,
 * coroutines and any pending scene load settle before Screen reports. Screen reads everything back
 * by object name through GameObject.Find, so the names given in MainMenu, Hud, Home and Level must
 * match the ones it looks up.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: puts each scene's objects in place as the Unity scenes would, runs the
/// frames, and delivers a control's name as Unity's UI would.
/// </summary>
public class Host {
    /// <summary>
    /// One frame lasts a thirtieth of a second, so Run (1) rounds 1 / (1/30f) to 30 frames and Run
    /// (2) to 60.
    /// </summary>
    public const float frameTime = 1f / 30;
    /// <summary>
    /// Build fills this table again on every scene load, so its keys are exactly the names Command
    /// accepts in the current scene.
    /// </summary>
    Dictionary<string, Action> controls = new Dictionary<string, Action> ();
    /// <summary>
    /// Command empties this before each action, and its text is put ahead of the screen line in the
    /// reply.
    /// </summary>
    string note;

    public Host () {
        // Clears objects and coroutines left by an earlier Host or test, so each Host starts from
        // an empty world.
        Engine.Reset ();
        SceneManager.buildOrder = new[] { "MainMenu", "Level0", "Level1", "Level2", "Level3", "Level4", "Level5" };
        // Build runs inside Engine.Load while its loading flag is set, so no Awake fires until
        // every object of the scene is in place.
        SceneManager.sceneBuilder = Build;
        // This call comes before any frame, so the menu loads at once instead of waiting as a
        // pending scene.
        SceneManager.LoadScene (0);
        // The first frame runs Start on each behaviour of the menu before Screen is read.
        Run (1);
    }

    public static void Run (float seconds) {
        // For example, seconds = 0.5 gives Math.Round (15) = 15 frames; a duration shorter than
        // half a frame runs none.
        for (int i = 0; i < Math.Round (seconds / frameTime); i++)
            Engine.Frame (frameTime);
    }

    /// <summary>Delivers the control, lets a second pass and tells what the screen shows.</summary>
    public string Command (string control) {
        // An unknown name runs no frame and lists the current scene's controls instead.
        if (!controls.TryGetValue (control, out Action action))
            return "Controls: " + string.Join (", ", controls.Keys);
        note = "";
        action ();
        // An action that starts a coroutine, or whose load request arrives during a frame, only
        // takes effect over these frames.
        Run (1);
        return note + Screen ();
    }

    public string Screen () {
        Scene scene = SceneManager.GetActiveScene ();
        StringBuilder s = new StringBuilder (scene.name);
        // Hud makes both sliders only in Home and Level, so in the menu energy is null and the HUD
        // part is skipped.
        GameObject energy = GameObject.Find ("Energy"), weight = GameObject.Find ("Weight");
        if (energy)
            s.Append ($" | Energy {Value (energy)} | Weight {Value (weight)} | Money {Find<Text> ("Money").text}");
        // Build index 0 is the main menu, 1 is home, and every higher index is a level.
        if (scene.buildIndex == 0) {
            s.Append ($" | Sound {(Find<Toggle> ("Sound").isOn ? "on" : "off")} | PlayMusic {GlobalGameManager.instance.PlayMusic}");
        } else if (scene.buildIndex == 1) {
            s.Append ($" | x {Find<HomePlayerController> ("Player").transform.position.x} | Down {(Find<Button> ("Down").interactable ? "enabled" : "disabled")}");
            if (Shows ("CoinHouseUI"))
                s.Append (" | CoinHouse " + Find<Text> ("CoinHouseText").text);
            if (Shows ("HotelUI"))
                s.Append (" | Hotel " + Find<Text> ("HotelText").text);
            if (Shows ("StoreUI"))
                s.Append (" | Store shows");
        } else {
            // Level0 has build index 2 and so reads levelTiles[1]; Level5 reads levelTiles[5], the
            // last of the six slots.
            GroundController[] kept = GlobalGameManager.instance.levelTiles[scene.buildIndex - 1];
            // A slot stays null until ReloadGameObjects stores that level's tiles, and a null slot
            // is reported as 0 tiles kept.
            s.Append ($" | NextLevel {Find<SpriteRenderer> ("NextLevelIndexSprite").color} | Tiles kept {(kept == null ? 0 : kept.Length)}");
        }
        return s.ToString ();
    }

    /// <summary>
    /// Throws a NullReferenceException when no active object has that name.
    /// </summary>
    static T Find<T> (string name) => GameObject.Find (name).GetComponent<T> ();
    static string Value (GameObject slider) => slider.GetComponent<Slider> ().value + "/" + slider.GetComponent<Slider> ().maxValue;
    /// <summary>
    /// Only an alpha of exactly 1 counts as shown; Home starts every panel at 0.
    /// </summary>
    static bool Shows (string canvasGroup) => Find<CanvasGroup> (canvasGroup).alpha == 1;
    static T Make<T> (string name) where T : Component => new GameObject (name).AddComponent<T> ();

    void Build (Scene scene) {
        // Stops the previous scene's controls from answering once their objects have been
        // destroyed.
        controls.Clear ();
        if (scene.buildIndex == 0)
            MainMenu ();
        else if (scene.buildIndex == 1)
            Home ();
        else
            Level ();
    }

    void MainMenu () {
        // The prefab: nothing finds or wakes it until Loader instantiates it.
        GameObject prefab = new GameObject ("GlobalGameManager");
        prefab.SetActive (false);
        prefab.AddComponent<AudioSource> ();
        GlobalGameManager global = prefab.AddComponent<GlobalGameManager> ();
        // A game under way, as the prefab's Inspector holds it.
        global.playerCurrentEnergy = 70;
        global.playerMoney = 100;
        global.playerCoin = 25;
        global.playerCurrentInventory = 5;
        Make<Loader> ("Loader").global = global;

        MainMenuManager menu = Make<MainMenuManager> ("MainMenuManager");
        menu.gameObject.AddComponent<AudioSource> ();
        Toggle sound = Make<Toggle> ("Sound");
        // The lambda ignores the new value and calls ChangeSound with no argument.
        sound.onValueChanged.AddListener (on => menu.ChangeSound ());
        controls["Play"] = menu.PlayTheGame;
        controls["Sound"] = () => sound.isOn = !sound.isOn;
        controls["RemoveAd"] = menu.RemoveAd;
    }

    void Hud () {
        Make<Slider> ("Energy");
        Make<Slider> ("Weight");
        Make<Text> ("Money");
    }

    void Home () {
        HomeManager home = Make<HomeManager> ("HomeManager");
        home.gameObject.AddComponent<AudioSource> ();
        // Every panel starts hidden, non-interactive and not blocking raycasts, so Screen reports
        // none of them until game code changes it.
        foreach (string name in new[] { "CoinHouseUI", "HotelUI", "SleepUI", "StoreUI" }) {
            CanvasGroup group = Make<CanvasGroup> (name);
            group.alpha = 0;
            group.interactable = group.blocksRaycasts = false;
        }
        Hud ();
        Make<Text> ("CoinHouseText");
        Make<Text> ("HotelText");
        Button down = Make<Button> ("Down");
        HomePlayerController player = Make<HomePlayerController> ("Player");
        player.gameObject.AddComponent<SpriteRenderer> ();
        player.gameObject.AddComponent<AudioSource> ();

        controls["Left"] = () => Press (player.OnLeftButtonDown, player.OnLeftButtonUp);
        controls["Right"] = () => Press (player.OnRightButtonDown, player.OnRightButtonUp);
        // A disabled Down presses nothing, and the note explains why in this Command's reply.
        controls["Down"] = () => {
            if (down.interactable)
                Press (player.OnDownButtonDown, player.OnDownButtonUp);
            else
                note = "Down is disabled here\n";
        };
        controls["Close"] = home.DisappearAllHouse;
        controls["Back"] = home.BackToMainMenu;
    }

    /// <summary>Held for one frame, then released.</summary>
    static void Press (Action down, Action up) {
        // The player's Update sees the button held for exactly one frame before it is released;
        // Command then runs its own thirty frames.
        down ();
        Engine.Frame (frameTime);
        up ();
    }

    void Level () {
        GameManager game = Make<GameManager> ("GameManager");
        Make<PlayerController> ("Player");
        Hud ();
        Make<SpriteRenderer> ("NextLevelIndexSprite");
        // Makes nine tiles at the whole-number positions 0 to 2 on each axis.
        for (int x = 0; x < 3; x++)
            for (int y = 0; y < 3; y++)
                Tile (x, y);
        controls["Save"] = game.SaveLevelState;
        controls["Back"] = game.BackToMainMenu;
    }

    static void Tile (int x, int y) {
        GroundController tile = Make<GroundController> ("Tile");
        tile.transform.position = new Vector3 (x, y);
        tile.posX = x;
        tile.posY = y;
        // The modulo spreads the first five values of each enum over the grid; tile (1, 2) gets
        // ground 3, bonus (3 + 2) % 5 = 0 and non-visibility (1 + 4) % 5 = 0.
        tile.currentGroundType = (GroundController.GroundType)((x + y) % 5);
        tile.currentBonusType = (GroundController.BonusType)((x * 3 + y) % 5);
        tile.currentNonVisibilityType = (GroundController.NonVisibilityType)((x + 2 * y) % 5);
        // Reflection gives every public Sprite field of the tile its own blank sprite, so none of
        // them is left null.
        foreach (FieldInfo field in typeof (GroundController).GetFields ())
            if (field.FieldType == typeof (Sprite))
                field.SetValue (tile, new Sprite ());
        // The children are added in this order, so GetComponentsInChildren on the tile returns the
        // Overlay, Ground and Bonus renderers in that order.
        foreach (string part in new[] { "Overlay", "Ground", "Bonus" })
            Make<SpriteRenderer> (part).transform.parent = tile.transform;
    }
}
